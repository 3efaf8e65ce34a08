using FlatRedBall;
using FlatRedBall.Instructions;
using FlatRedBall.AI.Pathfinding;
using FlatRedBall.Graphics.Animation;
using FlatRedBall.Graphics.Particle;
using FlatRedBall.Graphics;
using mm.Performance;
using FlatRedBall.Input;
using Microsoft.Xna.Framework.Input;
using FlatRedBall.Math.Geometry;
using mm.Factories;
using mm.Entities;
using mm.Screens;
using mm.Data;

namespace mm.Screens
{
	public class CreditsScreen : Screen
	{
        GlobalData mGlobalData;

        private Scene SceneFile;
        private Sprite TextArea;
        private mm.Entities.Button CloseButton;
        private mm.Entities.BlackoutFilter BlackFilter;

        public CreditsScreen()
            : base("CreditsScreen")
        {
        }

        public override void Initialize(bool addToManagers)
        {
            LoadStaticContent(ContentManagerName);
            SceneFile = FlatRedBallServices.Load<Scene>(@"content/screens/creditsscreen/scenefile.scnx", ContentManagerName);
            TextArea = SceneFile.Sprites.FindByName("credits");
            CloseButton = new mm.Entities.Button(ContentManagerName, false);
            CloseButton.Name = "CloseButton";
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
            if (!IsPaused)
            {
                CloseButton.Activity();
                BlackFilter.Activity();
            }

            base.Activity(firstTimeCalled);
            if (!IsActivityFinished)
            {
                CustomActivity(firstTimeCalled);
            }

            SceneFile.ManageAll();
        }

        public override void Destroy()
        {
            SceneFile.RemoveFromManagers(ContentManagerName != "Global");

            if (CloseButton != null)
            {
                CloseButton.Destroy();
            }
            if (BlackFilter != null)
            {
                BlackFilter.Destroy();
            }

            base.Destroy();
            CustomDestroy();
        }

        public virtual void PostInitialize()
        {
        }

        public virtual void AddToManagersBottomUp()
        {
            SceneFile.AddToManagers(mLayer);
            CloseButton.AddToManagers(mLayer);
            BlackFilter.AddToManagers(mLayer);
        }

        public virtual void ConvertToManuallyUpdated()
        {
            SceneFile.ConvertToManuallyUpdated();
            CloseButton.ConvertToManuallyUpdated();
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
            mGlobalData = GlobalData.Instance;
            mGlobalData.VisibleScreen = GlobalData.VisibleScreenState.CreditsScreen;

            this.TextArea.Visible = true;
            TextArea.X = SpriteManager.Camera.X;
            TextArea.Y = SpriteManager.Camera.Y;
            TextArea.Z = 0;
            TextArea.PixelSize = .08f;

            TextArea.AttachTo(SpriteManager.Camera, true);


            CloseButton.AttachTo(TextArea, false);
            CloseButton.Text.DisplayText = "Prses Any Key When Done";
            CloseButton.Text.Font = mGlobalData.ArielSmall;
            CloseButton.Text.ColorOperation = ColorOperation.Subtract;
            CloseButton.Text.SetColor(0, 0, 0);
            CloseButton.Collision.ScaleX = 50f;
            CloseButton.Collision.ScaleY = 4.5f;
            CloseButton.Text.HorizontalAlignment = HorizontalAlignment.Center;
            CloseButton.Text.Alpha = 1;

            CloseButton.Text.RelativeZ = .01f;
            CloseButton.RelativeZ = .01f;

            CloseButton.RelativeY = -SpriteManager.Camera.RelativeYEdgeAt(CloseButton.Z) + 16;
            CloseButton.VisualRepresentation.ScaleX = 35;

            CloseButton.Text.SetPixelPerfectScale(SpriteManager.Camera);
            CloseButton.Text.AdjustPositionForPixelPerfectDrawing = true;


            this.BlackFilter.AttachTo(TextArea, false);
            this.BlackFilter.RelativeZ = -.01f;
            this.BlackFilter.EntireScene.ScaleX = SpriteManager.Camera.RelativeXEdgeAt(this.BlackFilter.Z);
            BlackFilter.EntireScene.Alpha = .5f;
#if WINDOWS_PHONE
            CloseButton.Text.DisplayText = "Press Start When Done";
#else
            CloseButton.Text.DisplayText = "Press B When Done";
            CloseButton.XBoxButtonVisual.Visible = true;
            CloseButton.XBoxButtonVisual.Texture = Entities.Button.SceneFile.Sprites.FindByName("BButton").Texture;
            CloseButton.SetXBoxButtonLocation();
#endif
		}

		void CustomActivity(bool firstTimeCalled)
		{
#if XBOX360
            if (mm.Input.InputHandler.Instance.AnyInput() || InputManager.Xbox360GamePads[mGlobalData.ActiveControllerIndex].ButtonPushed(Xbox360GamePad.Button.B))
            {
                this.IsActivityFinished = true;
            }
#endif
#if WINDOWS
            if(mm.Input.InputHandler.Instance.AnyInput())
            {
                IsActivityFinished = true;
            }
#endif
            FlashDisplay();
		}

		void CustomDestroy()
		{
            mGlobalData.VisibleScreen = GlobalData.VisibleScreenState.GameScreen;
            InputManager.ClearAllInput();
		}

        private static void CustomLoadStaticContent(string contentManagerName)
        {
           
        }

        private void FlashDisplay()
        {
            if(CloseButton.Text.Alpha == 0)
            {
                CloseButton.Text.AlphaRate = 1;
            }
            else if(CloseButton.Text.Alpha == 1)
            {
                CloseButton.Text.AlphaRate = -1;
            }
        
        }
	}
}
