/*
 * Shows a screen saying sign-in is needed. It loads a scene and centres the scene's "mustsignin1"
 * sprite on the camera. It then attaches a Continue button to that sprite, plus a half-transparent
 * black filter, except when the previous screen was the times-up screen. Initialize builds
 * everything without adding it, then AddToManagers adds the scene and entities and runs
 * CustomInitialize, which records this screen in GlobalData and lays out the displays. Pressing B
 * on the active controller finishes the screen, and Destroy removes everything and sets
 * GlobalData's visible screen back to the last one.
 */
#region Using Statements


using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;
using Keys = Microsoft.Xna.Framework.Input.Keys;

using FlatRedBall;
using FlatRedBall.Input;
using FlatRedBall.Instructions;
using FlatRedBall.Graphics;
using FlatRedBall.Audio;
using FlatRedBall.Math.Geometry;
using mm.Entities;
using mm.Data;
using mm.Performance;

#endregion

namespace mm.Screens
{
    public class SignIntoLiveScreen : Screen
    {
        #region Fields
		
		private mm.Data.GlobalData mGlobalData;

		private Scene SceneFile;
		private FlatRedBall.Sprite SceneVisual;
		private mm.Entities.Button BackButton;
		private mm.Entities.BlackoutFilter BlackFilter;

        #endregion

        
        
        #region Methods

        public SignIntoLiveScreen()
            : base("SignIntoLiveScreen")
        {
        }

        public override void Initialize(bool addToManagers)
        {
            // Static content for Button and BlackoutFilter is loaded before either entity is
            // constructed below.
            LoadStaticContent(ContentManagerName);
            FlatRedBallServices.IsLoaded<Scene>(@"content/screens/signintolivescreen/scenefile.scnx", ContentManagerName);
            SceneFile = FlatRedBallServices.Load<Scene>(@"content/screens/signintolivescreen/scenefile.scnx", ContentManagerName);
            SceneVisual = SceneFile.Sprites.FindByName("mustsignin1");
            // Built with false, so these are added to the managers only in AddToManagersBottomUp,
            // on the screen's layer.
            BackButton = new mm.Entities.Button(ContentManagerName, false);
            BackButton.Name = "BackButton";
            BlackFilter = new mm.Entities.BlackoutFilter(ContentManagerName, false);
            BlackFilter.Name = "BlackFilter";

            PostInitialize();
            base.Initialize(addToManagers);
            if (addToManagers)
            {
                AddToManagers();
            }
        }

        public override void AddToManagers()
        {
            AddToManagersBottomUp();
            CustomInitialize();
        }

        public override void Activity(bool firstTimeCalled)
        {
            // Entities are skipped while the screen is paused, but the scene is still managed
            // every frame below.
            if (!IsPaused)
            {
                BackButton.Activity();
                BlackFilter.Activity();
            }

            base.Activity(firstTimeCalled);
            // Once UserInput sets IsActivityFinished, CustomActivity stops running, so the B push
            // is acted on only once.
            if (!IsActivityFinished)
            {
                CustomActivity(firstTimeCalled);
            }
            SceneFile.ManageAll();
        }

        public override void Destroy()
        {
            SceneFile.RemoveFromManagers(ContentManagerName != "Global");
            if (SceneVisual != null)
            {
                SpriteManager.RemoveSprite(SceneVisual);
            }
            if (BackButton != null)
            {
                BackButton.Destroy();
            }
            if (BlackFilter != null)
            {
                BlackFilter.Destroy();
            }

            base.Destroy();
            // Reads mGlobalData, which is set in CustomInitialize, so the screen must have been
            // added to the managers before it is destroyed.
            CustomDestroy();
        }

        public virtual void PostInitialize()
        {
        }

        public virtual void AddToManagersBottomUp()
        {
            SceneFile.AddToManagers(mLayer);
            BackButton.AddToManagers(mLayer);
            BlackFilter.AddToManagers(mLayer);
        }

        public virtual void ConvertToManuallyUpdated()
        {
            SceneFile.ConvertToManuallyUpdated();
            SpriteManager.ConvertToManuallyUpdated(SceneVisual);
            BackButton.ConvertToManuallyUpdated();
            BlackFilter.ConvertToManuallyUpdated();
        }

        public static void LoadStaticContent(string contentManagerName)
        {
            mm.Entities.Button.LoadStaticContent(contentManagerName);
            mm.Entities.BlackoutFilter.LoadStaticContent(contentManagerName);
            CustomLoadStaticContent(contentManagerName);
        }

        private object GetMember(string memberName)
        {
            switch (memberName)
            {
                case "SceneFile":
                    return SceneFile;
            }
            return null;
        }

        void CustomInitialize()
        {
			// Must run before InitializeDisplays, which reads the small font from mGlobalData.
			mGlobalData = mm.Data.GlobalData.Instance;
			mGlobalData.VisibleScreen = GlobalData.VisibleScreenState.SignInLiveScreen;
			InitializeDisplays();
			
        }
        void CustomActivity(bool firstTimeCalled)
        {
			UserInput();
			
        }

        void CustomDestroy()
        {
			// Clears input state before leaving, so the B push that ended this screen is not also
			// read by whatever runs next. Then the previous visible screen is restored.
			InputManager.ClearAllInput();
			mGlobalData.VisibleScreen = mGlobalData.LastVisibleScreen;
			
        }

        static void CustomLoadStaticContent(string contentManagerName)
        {
			
        }

        /// <summary>
        /// Initializes the Gui.
        /// </summary>
        private void InitializeDisplays()
        {
            // The sign is centred on the camera's position at the time the screen starts.
            SceneVisual.X = SpriteManager.Camera.X;
            SceneVisual.Y = SpriteManager.Camera.Y;
            SceneVisual.Z = 6;
			
			// Attached with false, so the relative values set below place the button 40 units
			// under the sign's centre and 0.01 from it along Z.
			BackButton.AttachTo(SceneVisual, false);
			BackButton.Text.DisplayText = "Continue";
			BackButton.Text.Font = mGlobalData.ArielSmall;
			BackButton.Text.ColorOperation = ColorOperation.ColorTextureAlpha;
			BackButton.Text.SetColor(0, 0, 0);
			BackButton.Text.HorizontalAlignment = HorizontalAlignment.Center;
			BackButton.VisualRepresentation.ScaleX = 40;
			BackButton.RelativeY = -40;
			BackButton.RelativeZ = .01f;
			BackButton.Text.SetPixelPerfectScale(SpriteManager.Camera);
			BackButton.Text.AdjustPositionForPixelPerfectDrawing = true;
			BackButton.XBoxButtonVisual.Visible = true;
			// The B button texture comes from Button's shared scene, and SetXBoxButtonLocation
			// then positions that icon.
			BackButton.XBoxButtonVisual.Texture = Entities.Button.SceneFile.Sprites.FindByName("BButton").Texture;
			BackButton.SetXBoxButtonLocation();

			// After the times-up screen, the filter is only hidden and never attached. Otherwise
			// it sits 0.01 on the other Z side of the sign, is drawn at half alpha, and its ScaleX
			// is set to the camera's visible half-width at its own Z so it spans the screen
			// horizontally.
			if (GlobalData.Instance.LastVisibleScreen == mm.Data.GlobalData.VisibleScreenState.TimesUpPleaseBuyScreen)
			{
				BlackFilter.EntireScene.Visible = false;
			}

			else
			{
				
				BlackFilter.EntireScene.Visible = true; 
				BlackFilter.AttachTo(SceneVisual, false);
				BlackFilter.RelativeZ = -.01f;
				BlackFilter.EntireScene.Alpha = .5f;
				BlackFilter.EntireScene.ScaleX = SpriteManager.Camera.RelativeXEdgeAt(BlackFilter.Z) / 1;
			}

        }

		private void UserInput()
		{
			// ButtonPushed reports only the frame the button goes down, so holding B finishes the
			// screen once.
			if (InputManager.Xbox360GamePads[mGlobalData.ActiveControllerIndex].ButtonPushed(Xbox360GamePad.Button.B))
			{
				IsActivityFinished = true;
			}
		}

        #endregion
    }
}
