/*
 * Shows a modal screen over the game when trial play time runs out, with the message, an
 * A-to-purchase button, a B-to-restart button and a half-transparent black filter. Initialize
 * loads the entity types' static content, pulls the background sprite from the screen's scene, and
 * builds the text and entities without adding them to managers. AddToManagers then puts everything
 * on the screen layer, and CustomInitialize marks the screen visible in GlobalData and lays the
 * pieces out relative to a camera-attached background. Each frame, Activity updates the entities
 * and reads gamepad input. A opens sign-in, the Marketplace or a sign-into-Live popup. B ends the
 * screen. Destroy hands control back to the game screen.
 */
using System;
using mm.Entities;
using mm.Data;
using FlatRedBall;
using FlatRedBall.Input;
using FlatRedBall.Graphics;
using FlatRedBall.Math.Geometry;
using BitmapFont = FlatRedBall.Graphics.BitmapFont;

using mm.Entities;

using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework;
using mm.Screens;
namespace mm.Screens
{
	public class TimesUpPleaseBuyScreen : Screen
	{
        #region Fields
        
        /// <summary>
        /// Null until CustomInitialize runs from AddToManagers. CustomActivity and CustomDestroy
        /// dereference it, so AddToManagers must run before them.
        /// </summary>
        GlobalData mGlobalData;

        private FlatRedBall.Scene SceneFile;
        private FlatRedBall.Sprite Background;
        private FlatRedBall.Graphics.Text PleaseBuyMessage;
        private mm.Entities.Button MarketplaceButton;
        private mm.Entities.Button MainMenuButton;
        private mm.Entities.BlackoutFilter BlackFIlter;
        
        #endregion

        public TimesUpPleaseBuyScreen() : base("TimesUpPleaseBuyScreen")
        {
        }

        public override void Initialize(bool addToManagers)
        {
            // Static content for both entity types is loaded first, so it is in place before the
            // entities below are built.
            LoadStaticContent(ContentManagerName);
            FlatRedBallServices.IsLoaded<FlatRedBall.Scene>(@"content/screens/timesuppleasebuyscreen/scenefile.scnx", ContentManagerName);
            SceneFile = FlatRedBallServices.Load<FlatRedBall.Scene>(@"content/screens/timesuppleasebuyscreen/scenefile.scnx", ContentManagerName);
            Background = SceneFile.Sprites.FindByName("timesupbuynow1");
            PleaseBuyMessage = new FlatRedBall.Graphics.Text();
            // Entities are created with addToManagers false; they join mLayer later in
            // AddToManagersBottomUp.
            MarketplaceButton = new mm.Entities.Button(ContentManagerName, false);
            MarketplaceButton.Name = "MarketplaceButton";
            MainMenuButton = new mm.Entities.Button(ContentManagerName, false);
            MainMenuButton.Name = "MainMenuButton";
            BlackFIlter = new mm.Entities.BlackoutFilter(ContentManagerName, false);
            BlackFIlter.Name = "BlackFIlter";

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
            // Entities stop updating while paused, but base activity and the scene's ManageAll
            // below still run.
            if (!IsPaused)
            {
                MarketplaceButton.Activity();
                MainMenuButton.Activity();
                BlackFIlter.Activity();
            }

            base.Activity(firstTimeCalled);
            // Custom logic, including input, is skipped once the screen has been marked finished.
            if (!IsActivityFinished)
            {
                CustomActivity(firstTimeCalled);
            }

            SceneFile.ManageAll();
        }

        public override void Destroy()
        {
            // The scene is removed first, then each member is removed individually with a null
            // check, then base cleanup runs.
            SceneFile.RemoveFromManagers(ContentManagerName != FlatRedBallServices.GlobalContentManager);

            if (Background != null)
            {
                SpriteManager.RemoveSprite(Background);
            }
            if (PleaseBuyMessage != null)
            {
                TextManager.RemoveText(PleaseBuyMessage);
            }
            if (MarketplaceButton != null)
            {
                MarketplaceButton.Destroy();
            }
            if (MainMenuButton != null)
            {
                MainMenuButton.Destroy();
            }
            if (BlackFIlter != null)
            {
                BlackFIlter.Destroy();
            }

            base.Destroy();

            // Runs last and switches the global visible-screen state back to the game screen.
            CustomDestroy();
        }

        public virtual void PostInitialize()
        {
        }

        public virtual void AddToManagersBottomUp()
        {
            // The scene, text and all three entities go on the same screen layer.
            SceneFile.AddToManagers(mLayer);
            TextManager.AddText(PleaseBuyMessage);
            MarketplaceButton.AddToManagers(mLayer);
            MainMenuButton.AddToManagers(mLayer);
            BlackFIlter.AddToManagers(mLayer);
        }

        public virtual void ConvertToManuallyUpdated()
        {
            SceneFile.ConvertToManuallyUpdated();
            SpriteManager.ConvertToManuallyUpdated(Background);
            TextManager.ConvertToManuallyUpdated(PleaseBuyMessage);
            MarketplaceButton.ConvertToManuallyUpdated();
            MainMenuButton.ConvertToManuallyUpdated();
            BlackFIlter.ConvertToManuallyUpdated();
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
        
        #region Events
		
		#region Event Functions

		void CustomInitialize()
        {
            mGlobalData = GlobalData.Instance;
            mGlobalData.VisibleScreen = GlobalData.VisibleScreenState.TimesUpPleaseBuyScreen;
            
            InitializeDisplay();
            
        }


		void CustomActivity(bool firstTimeCalled)
        {
            // Input is read only while GlobalData marks this screen as visible, so presses are
            // ignored while another screen is marked visible.
            if (mGlobalData.VisibleScreen == GlobalData.VisibleScreenState.TimesUpPleaseBuyScreen && mGlobalData.VisibleScreen == GlobalData.VisibleScreenState.TimesUpPleaseBuyScreen)
            {
                UserInput();                
                if (!Guide.IsTrialMode)
                {
                    IsActivityFinished = true;
                }
            }
            // Outside trial mode, for example after a purchase, the screen finishes on the next
            // frame regardless of which screen is marked visible.
            if (!Guide.IsTrialMode)
            {
                IsActivityFinished = true;
            }
        }

		void CustomDestroy()
        {
            mGlobalData.LastVisibleScreen = GlobalData.VisibleScreenState.TimesUpPleaseBuyScreen;
            mGlobalData.VisibleScreen = GlobalData.VisibleScreenState.GameScreen;

            // Clearing input keeps the A or B press that closed this screen from also registering
            // on the next screen.
            InputManager.ClearAllInput();
        }

        static void CustomLoadStaticContent(string contentManagerName)
        {
        }

        #endregion

        #region Methods

        #region User Input

        void UserInput()
        {
            // ActiveControllerIndex indexes the gamepad array directly here, so it must already be
            // 0 to 3 before the switch below checks it.
            if (InputManager.Xbox360GamePads[mGlobalData.ActiveControllerIndex].ButtonPushed(Xbox360GamePad.Button.A))
            {
                
                PlayerIndex playerIndex;
                // Maps the 0 to 3 controller index onto XNA's PlayerIndex; any other value throws.
                switch (mGlobalData.ActiveControllerIndex)
                {
                    case 0:
                        playerIndex = PlayerIndex.One;
                        break;
                    case 1:
                        playerIndex = PlayerIndex.Two;
                        break;
                    case 2:
                        playerIndex = PlayerIndex.Three;
                        break;
                    case 3:
                        playerIndex = PlayerIndex.Four;
                        break;
                    default:
                        throw new Exception("Case is out of bounds.");
                }



                // SignedInGamers yields null when no profile is signed in on that controller,
                // which selects the sign-in branch.
                mGlobalData.GamerProfile = Gamer.SignedInGamers[playerIndex];
                if (mGlobalData.GamerProfile == null)
                {
                    // Opens the sign-in guide with one pane and without requiring an online
                    // profile.
                    Guide.ShowSignIn(1, false);
                }
                else if (mGlobalData.GamerProfile != null && mGlobalData.GamerProfile.IsSignedInToLive)
                {
                    Guide.ShowMarketplace(playerIndex);
                }
                else
                {
                    // This screen is recorded as the last visible one before the sign-into-Live
                    // popup is loaded over it.
                    mGlobalData.LastVisibleScreen = GlobalData.VisibleScreenState.TimesUpPleaseBuyScreen;
                    this.LoadPopup(typeof(SignIntoLiveScreen).FullName, true); 
                }
            }
            else if (InputManager.Xbox360GamePads[mGlobalData.ActiveControllerIndex].ButtonPushed(Xbox360GamePad.Button.B))
            {
                // B flags the trial player for removal in GlobalData and ends this screen, which
                // returns control through CustomDestroy.
                mGlobalData.KillTrialPlayer = true;
                IsActivityFinished = true;
            }
        }

        

        #endregion

        /// <summary>
        /// Lays out every element relative to the background, so moving the background moves the
        /// whole screen.
        /// </summary>
        void InitializeDisplay()
        {
            Background.Visible = true;
            // The background is placed at the camera and attached with changeRelative true, so its
            // current zero X and Y offset is kept and it follows the camera.
            Background.X = SpriteManager.Camera.X;
            Background.Y = SpriteManager.Camera.Y;
            Background.Z = 5;
            Background.PixelSize = .08f;
            Background.AttachTo(SpriteManager.Camera, true);

            // Attached with false, the text keeps its existing relative position, so it sits at
            // the background's centre plus the RelativeZ set below.
            PleaseBuyMessage.AttachTo(Background, false);
            PleaseBuyMessage.DisplayText = "Trial Mode Warning: \n You've run out of time for this \n marathon! \n \n \n Until you purchse the game you'll \n only be able to run for \n 30 seconds each game.";
            PleaseBuyMessage.Font = mGlobalData.ArielSmall;
            PleaseBuyMessage.ColorOperation = ColorOperation.ColorTextureAlpha;
            PleaseBuyMessage.SetColor(0, 0, 0);
            PleaseBuyMessage.HorizontalAlignment = HorizontalAlignment.Center;
            // RelativeZ is +.01 here and on the buttons but -.01 on the filter, so the text and
            // buttons sit on the opposite side of the background from the filter.
            PleaseBuyMessage.RelativeZ = .01f;
            PleaseBuyMessage.SetPixelPerfectScale(SpriteManager.Camera);
            PleaseBuyMessage.AdjustPositionForPixelPerfectDrawing = true;      

            MarketplaceButton.AttachTo(Background, false);
            MarketplaceButton.Text.DisplayText = "Press A to Purchase Now";
            MarketplaceButton.Text.Font = mGlobalData.ArielSmall;
            MarketplaceButton.Text.ColorOperation = ColorOperation.ColorTextureAlpha;
            MarketplaceButton.Text.SetColor(0, 0, 0);
            MarketplaceButton.Text.HorizontalAlignment = HorizontalAlignment.Center;
            MarketplaceButton.VisualRepresentation.ScaleX = 42;
            // RelativeY values of -30 and -40 stack the two buttons below the message, 10 units
            // apart.
            MarketplaceButton.RelativeY = -30;
            MarketplaceButton.RelativeZ = .01f;
            MarketplaceButton.Text.SetPixelPerfectScale(SpriteManager.Camera);
            MarketplaceButton.Text.AdjustPositionForPixelPerfectDrawing = true;
            MarketplaceButton.XBoxButtonVisual.Visible = true;
            // The button icon texture comes from Button's static scene, which LoadStaticContent
            // loaded earlier.
            MarketplaceButton.XBoxButtonVisual.Texture = Button.SceneFile.Sprites.FindByName("AButton").Texture;
            MarketplaceButton.SetXBoxButtonLocation();

            MainMenuButton.AttachTo(Background, false);
            MainMenuButton.Text.DisplayText = "Press B to Restart";
            MainMenuButton.Text.Font = mGlobalData.ArielSmall;
            MainMenuButton.Text.ColorOperation = ColorOperation.ColorTextureAlpha;
            MainMenuButton.Text.SetColor(0, 0, 0);
            MainMenuButton.Text.HorizontalAlignment = HorizontalAlignment.Center;
            MainMenuButton.VisualRepresentation.ScaleX = 42;
            MainMenuButton.RelativeY = -40;
            MainMenuButton.RelativeZ = .01f;
            MainMenuButton.Text.SetPixelPerfectScale(SpriteManager.Camera);
            MainMenuButton.Text.AdjustPositionForPixelPerfectDrawing = true;
            MainMenuButton.XBoxButtonVisual.Visible = true;
            MainMenuButton.XBoxButtonVisual.Texture = Button.SceneFile.Sprites.FindByName("BButton").Texture;
            MainMenuButton.SetXBoxButtonLocation();

            
            BlackFIlter.AttachTo(Background, false);
            BlackFIlter.RelativeZ = -.01f;
            // Half alpha lets whatever lies beyond the filter show through, dimmed.
            BlackFIlter.EntireScene.Alpha = .5f;
            // RelativeXEdgeAt gives the distance from the view's centre to its edge at that depth,
            // and ScaleX is a half-width. The filter therefore spans the full visible width there.
            BlackFIlter.EntireScene.ScaleX = SpriteManager.Camera.RelativeXEdgeAt(BlackFIlter.Z);

        }                        
        #endregion

        #endregion
	}
}
