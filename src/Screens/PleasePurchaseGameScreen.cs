/*
 * A screen that asks the player to buy the game, with a Buy button on A and a Quit button on B.
 * Initialize loads the scene and creates both buttons without adding them. AddToManagers adds the
 * scene and buttons to the screen's layer, then CustomInitialize marks this screen as visible in
 * GlobalData, centres the artwork on the camera and lays out the buttons. Each frame
 * CustomActivity handles input, flashes the Buy label and, once Guide reports the game is no
 * longer in trial mode, finishes the screen with PurchaseThanksScreen as the next one.
 */
using System;
using FlatRedBall;
using FlatRedBall.Input;
using FlatRedBall.Graphics;
using FlatRedBall.Instructions;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.GamerServices;

using mm.Entities;
using mm.Factories;
using mm.Data;

namespace mm.Screens
{
	public class PleasePurchaseGameScreen : Screen
    {
			#region GlobalData
			/// <summary>
			/// Set from GlobalData.Instance in CustomInitialize. CustomActivity and UserInput read
			/// it, so they depend on AddToManagers having run.
			/// </summary>
			private GlobalData mGlobalData;
			#endregion
			
			#region GameScreen Files
			private FlatRedBall.Scene SceneFile;
            private FlatRedBall.Sprite SceneVisual;
			#endregion
			
			#region Buttons
			private Button BuyButton;
			private Button QuitButton;
			#endregion

        public PleasePurchaseGameScreen()
            : base("PleasePurchaseGameScreen")
        {
        }

        public override void Initialize(bool addToManagers)
        {
            // Button static content is loaded before the buttons are constructed. The buttons are
            // created with addToManagers set to false and are added later in
            // AddToManagersBottomUp.
            LoadStaticContent(ContentManagerName);
            SceneFile = FlatRedBallServices.Load<FlatRedBall.Scene>(@"content/screens/pleasepurchasegamescreen/scenefile.scnx", ContentManagerName);
            SceneVisual = SceneFile.Sprites.FindByName("buythisgame1");
            BuyButton = new Button(ContentManagerName, false);
            BuyButton.Name = "BuyButton";
            QuitButton = new Button(ContentManagerName, false);
            QuitButton.Name = "QuitButton";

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
            // Buttons update only while the screen is not paused. The custom logic is skipped once
            // IsActivityFinished is set, but the scene is managed every frame regardless.
            if (!IsPaused)
            {
                BuyButton.Activity();
                QuitButton.Activity();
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
            // Tears down the scene, the artwork sprite, the buttons and then the base screen. The
            // bool passed to RemoveFromManagers is whether the content manager name differs from
            // "Global".
            SceneFile.RemoveFromManagers(ContentManagerName != "Global");

            if (SceneVisual != null)
            {
                SpriteManager.RemoveSprite(SceneVisual);
            }
            if (BuyButton != null)
            {
                BuyButton.Destroy();
            }
            if (QuitButton != null)
            {
                QuitButton.Destroy();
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
            BuyButton.AddToManagers(mLayer);
            QuitButton.AddToManagers(mLayer);
        }

        public virtual void ConvertToManuallyUpdated()
        {
            SceneFile.ConvertToManuallyUpdated();
            SpriteManager.ConvertToManuallyUpdated(SceneVisual);
            BuyButton.ConvertToManuallyUpdated();
            QuitButton.ConvertToManuallyUpdated();
        }

        public static void LoadStaticContent(string contentManagerName)
        {
            // Button.LoadStaticContent is what makes Button.SceneFile available to
            // InitializeDisplays.
            Button.LoadStaticContent(contentManagerName);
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
			
		private void CustomInitialize()
		{
            mGlobalData = GlobalData.Instance;
            mGlobalData.VisibleScreen = GlobalData.VisibleScreenState.PleasePurchaseGameScreen;
			
			// Centres the artwork on the camera's current position, and the buttons are placed
			// relative to the same point.
			SceneVisual.X = SpriteManager.Camera.X;
			SceneVisual.Y = SpriteManager.Camera.Y;
			
			InitializeDisplays();
		}
		
		private void CustomActivity(bool firstTimeCalled)
		{
            // Input handling and the trial check run only while GlobalData still reports this
            // screen as the visible one.
            if(mGlobalData.VisibleScreen == GlobalData.VisibleScreenState.PleasePurchaseGameScreen)
            {
                UserInput();
                FlashDisplay(BuyButton);
				// Checked every frame, so once the game leaves trial mode the screen moves on to
				// PurchaseThanksScreen on the next frame the visibility check passes.
				if(!Guide.IsTrialMode)
				{
                    mGlobalData.LastVisibleScreen = GlobalData.VisibleScreenState.PleasePurchaseGameScreen;
					
                    NextScreen = typeof(PurchaseThanksScreen).FullName;
					IsActivityFinished = true;
				}
			}
		}

		private void CustomDestroy()
		{
		}

        private static void CustomLoadStaticContent(string contentManagerName)
        {


        }
			
		private void UserInput()
		{
            // User wants to buy the game
            if(InputManager.Xbox360GamePads[mGlobalData.ActiveControllerIndex].ButtonPushed(Xbox360GamePad.Button.A))
            {
                PlayerIndex mPlayerIndex;
                // Maps controller index 0 to 3 onto PlayerIndex One to Four. Any other index
                // throws before a profile lookup is attempted.
                switch (mGlobalData.ActiveControllerIndex)
                {
                    case 0:
                        mPlayerIndex = PlayerIndex.One;
                        break;
                    case 1:
                        mPlayerIndex = PlayerIndex.Two;
                        break;
                    case 2:
                        mPlayerIndex = PlayerIndex.Three;
                        break;
                    case 3:
                        mPlayerIndex = PlayerIndex.Four;
                        break;
                    default:
                        throw new Exception("Case is out of bounds.");
                }
				
                mGlobalData.GamerProfile = Gamer.SignedInGamers[mPlayerIndex];
				
				// Make user sign in if they're not signed in
                if(mGlobalData.GamerProfile == null)
                {
                    Guide.ShowSignIn(1, false);
                }
				else if (mGlobalData.GamerProfile != null && mGlobalData.GamerProfile.IsSignedInToLive)
                {
                    Guide.ShowMarketplace(mPlayerIndex);
                }
				else 
				{
                    mGlobalData.LastVisibleScreen = GlobalData.VisibleScreenState.PleasePurchaseGameScreen;
					this.LoadPopup(typeof(SignIntoLiveScreen).FullName, true);
				}
            }
            // User wants to quit
            else if(InputManager.Xbox360GamePads[mGlobalData.ActiveControllerIndex].ButtonPushed(Xbox360GamePad.Button.B))
            {
                // Only sets the flag. Acting on it is left to whatever reads GlobalData.
                mGlobalData.PlayerWantsToQuit = true;
            }
		}
			
		private void InitializeDisplays()
		{
            // Fonts are loaded before ArielSmall is assigned to the button texts.
            mGlobalData.LoadFonts(ContentManagerName);
			
			#region BuyButton
			BuyButton.Text.DisplayText = "Be Awesome and Buy the Game";
            BuyButton.Text.Font = mGlobalData.ArielSmall;
			BuyButton.Text.ColorOperation = ColorOperation.ColorTextureAlpha;
			BuyButton.Text.SetColor(0, 0, 0);
			BuyButton.Text.HorizontalAlignment = HorizontalAlignment.Center;
			BuyButton.VisualRepresentation.ScaleX = 50;
			// Both buttons sit 20 units left of the camera centre, with Buy 20 units below it and
			// Quit 30 below, so Buy is 10 units above Quit.
			BuyButton.Y = SpriteManager.Camera.Y - 20;
			BuyButton.X = SpriteManager.Camera.X - 20;
			BuyButton.Z = 0.01f;
			BuyButton.Text.SetPixelPerfectScale(SpriteManager.Camera);
			BuyButton.Text.AdjustPositionForPixelPerfectDrawing = true;
			
			BuyButton.XBoxButtonVisual.Visible = true;
			// The icon textures come from Button's shared scene, which LoadStaticContent has
			// loaded.
			BuyButton.XBoxButtonVisual.Texture = Button.SceneFile.Sprites.FindByName("AButton").Texture;
			BuyButton.SetXBoxButtonLocation();
			#endregion
			#region QuitButton
			QuitButton.Text.DisplayText = "Quit";
            QuitButton.Text.Font = mGlobalData.ArielSmall;
			QuitButton.Text.ColorOperation = ColorOperation.ColorTextureAlpha;
			QuitButton.Text.SetColor(0, 0, 0);
			QuitButton.Text.HorizontalAlignment = HorizontalAlignment.Center;
			QuitButton.VisualRepresentation.ScaleX = 50;
			QuitButton.Y = SpriteManager.Camera.Y - 30;
			QuitButton.X = SpriteManager.Camera.X - 20;
			QuitButton.Z = 0.01f;
			QuitButton.Text.SetPixelPerfectScale(SpriteManager.Camera);
			QuitButton.Text.AdjustPositionForPixelPerfectDrawing = true;
			
			QuitButton.XBoxButtonVisual.Visible = true;
			QuitButton.XBoxButtonVisual.Texture = Button.SceneFile.Sprites.FindByName("BButton").Texture;
			QuitButton.SetXBoxButtonLocation();
			#endregion
		}

        private void FlashDisplay(Entities.Button button)
        {
			// Reverses the fade only when alpha is exactly 0 or exactly 1. At any value in
			// between, the last rate set keeps running.
			if(button.Text.Alpha == 0)
				button.Text.AlphaRate = 1.0f;
			else if (button.Text.Alpha == 1)
				button.Text.AlphaRate = -1.0f;
        }
    }
}
