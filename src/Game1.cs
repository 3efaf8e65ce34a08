using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace mm
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public class Game1 : Microsoft.Xna.Framework.Game
    {
        GraphicsDeviceManager graphics;
        SpriteBatch spriteBatch;

        // GamerServices
        GamerServicesComponent GSC;
        mm.Data.GlobalData mGlobalData;
        public Game1()
        {
            graphics = new GraphicsDeviceManager(this);
            // Content paths are resolved relative to this folder.
            Content.RootDirectory = "Content";
        }
        
        /// <summary>
        /// Allows the game to perform any initialization it needs to before starting to run.
        /// This is where it can query for any required services and load any non-graphic
        /// related content.  Calling base.Initialize will enumerate through any components
        /// and initialize them as well.
        /// </summary>
        protected override void Initialize()
        {
            // Shared state that pausing, sign-in and screen checks below read and write.
            mGlobalData = mm.Data.GlobalData.Instance;
            FlatRedBall.FlatRedBallServices.InitializeFlatRedBall(this, graphics);
            GlobalContent.Initialize();

            // GamerServices
            GSC = new GamerServicesComponent(this);
            this.Components.Add(GSC);
            mGlobalData.GSC = GSC;
            mGlobalData.Content = this.Content;    
            // Renders at a fixed 1280x720.
            FlatRedBall.FlatRedBallServices.GraphicsOptions.SetResolution(1280, 720);
            mm.Screens.ScreenManager.Start(typeof(mm.Screens.FRBSplashScreen).FullName);
            base.Initialize();
        }

        /// <summary>
        /// Allows the game to run logic such as updating the world,
        /// checking for collisions, gathering input, and playing audio.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Update(GameTime gameTime)
        {
            FlatRedBall.FlatRedBallServices.Update(gameTime);
            mm.Screens.ScreenManager.Activity();
            // Exit is requested, but the rest of this Update still runs this frame.
            if(mGlobalData.PlayerWantsToQuit)
            {
                Exit();
            }
            // The engine pauses when the Guide is open, the selected controller is disconnected,
            // the selected profile has signed out, or a purchase or sign-in screen is showing.
            // Once none of these holds, the else branch unpauses it.
            if (Guide.IsVisible || 
                (mGlobalData.ControllerSelected && 
                !FlatRedBall.Input.InputManager.Xbox360GamePads[mGlobalData.ActiveControllerIndex].IsConnected) ||
                (mGlobalData.ControllerSelected && 
                !Gamer.SignedInGamers.Contains(mGlobalData.GamerProfile)) ||
                mGlobalData.VisibleScreen == mm.Data.GlobalData.VisibleScreenState.TimesUpPleaseBuyScreen ||
                mGlobalData.VisibleScreen == mm.Data.GlobalData.VisibleScreenState.PleasePurchaseGameScreen ||
                mGlobalData.VisibleScreen == mm.Data.GlobalData.VisibleScreenState.SignInLiveScreen ||
                mGlobalData.VisibleScreen == mm.Data.GlobalData.VisibleScreenState.PurchaseThanksScreen)
            {
                // Guarded so the pause is applied once, not on every frame the condition holds.
                if(!FlatRedBall.Instructions.InstructionManager.IsEnginePaused)
                {
                    FlatRedBall.Instructions.InstructionManager.PauseEngine();
                }

                // The stored profile is no longer signed in, so the code tries to take whoever is
                // signed in on the active controller.
                if (mGlobalData.ControllerSelected && 
                   !Gamer.SignedInGamers.Contains(mGlobalData.GamerProfile))
                {
                    PlayerIndex pi;
                    // Only controller indices 0 to 3 map to a PlayerIndex. Any other value throws.
                    switch (mGlobalData.ActiveControllerIndex)
			        {
			            case(0):
				            pi = PlayerIndex.One;
				            break;
			            case(1):
				            pi = PlayerIndex.Two;
				            break;
			            case(2):
				            pi = PlayerIndex.Three;
				            break;
			            case(3):
				            pi = PlayerIndex.Four;
				            break;
			            default:
				            throw new Exception("index out of range.");
                    }
                    // This is null when nobody is signed in on that controller.
                    mGlobalData.GamerProfile = Gamer.SignedInGamers[pi];

                    if(mGlobalData.GamerProfile != null)
                    {
                        mGlobalData.LastNameInput = mGlobalData.GamerProfile.Gamertag;
                        mGlobalData.ControllerSelected = true;
                        mGlobalData.IsPaused = false;
                    }
                    else if (!Guide.IsVisible)
                    {
                        // One sign-in pane, not limited to online profiles.
                        Guide.ShowSignIn(1, false);
                        mGlobalData.IsPaused = true;
                    }


                }
            }
            else if (FlatRedBall.Instructions.InstructionManager.IsEnginePaused)
            {
                FlatRedBall.Instructions.InstructionManager.UnpauseEngine();
            }
            
            base.Update(gameTime);
        }

        /// <summary>
        /// This is called when the game should draw itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Draw(GameTime gameTime)
        {
            FlatRedBall.FlatRedBallServices.Draw();
            base.Draw(gameTime);
        }
    }
}
