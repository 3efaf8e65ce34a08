using System;
using System.Text;
using FlatRedBall;
using FlatRedBall.Graphics;
using FlatRedBall.Math.Geometry;
using FlatRedBall.Input;
using mm.Entities;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using mm.Data;
using mm.Generators;
using mm.Input;
using FlatRedBall.Instructions;


namespace mm.Screens
{
	public partial class GameScreen
	{
        /// <summary>
        /// These fields are static, so they are shared by every GameScreen instance and survive
        /// Destroy. Gravity of -150 is reapplied on jumps, landings, climbs and resets. A hang sets
        /// the player's YAcceleration to 0.
        /// </summary>
        public static float Gravity = -150;
        /// <summary>
        /// Only ResetScreen sets GameStarted back to false.
        /// </summary>
        public static bool GameStarted = false;

        // results of this frames gamepad input check
        
        public float LastButtonDownCheck;
        public float MonkSpeed = 20f;
        public float ButtonDownCheckInterval = 0.07f;

        public int MaxJumpBoosts = 4;
        public int NumJumpBoosted = 0;

        // for camera speed adjustment later
        public float GameSpeed;
    
        // for dash and slide.
        // We record the previous speed, then turn off the sppeed manager and manually control x movement for easy velocity storage
        public float PreDashSpeed;
        public float DashTime;
        public float DefaultDashTime = .2f;


        //for climbing and slide
        public bool IsInAir;

        public float PreClimbSpeed;
        public float DefaultHangTime = 2;
        public float HangTime;
        public bool AcceptInput = true;


        // for end game timing
        public double TimeDied;
        public float TimeToFadeSound = 3f;

        // Start game title
        public bool PlayerReady;
        public float InitialCameraPosition;

        // for slide
        public float SlideTime;
        public float DefaultSlideTime = .2f;
        public float PreSlideSpeed;

        // For instructions popup
        public bool InstructionsShowing;

        // Trial mode stuff
        public float TrialTimeMax = 30f;
        public float TrialTimePlayed;

        /// <summary>
        /// The modifier is chosen when the player leaves a hang with B or X. UpdateClimbing applies
        /// it when the climb animation reaches frame 3 and then sets it back to None.
        /// </summary>
        public enum ClimbingModifier
        {
            None, 
            ClimbDash,
            ClimbSlide,
        }
		
        private PlatformManager mPlatformManager;
        private EnemyManager mEnemyManager;
        private SpeedManager mSpeedManager;
        private ScoreManager mScoreManager;
        private BackgroundManager mBackgroundManager;
        private InputHandler mInputHandler;

        StringBuilder stringBuilder;
        GlobalData mGlobalData;
        MusicManager mMusicManager;

        ClimbingModifier mClimbingModifier;
    
        /// <summary>
        /// Called before Content for this screen is loaded.
        /// </summary>
        public void CustomInitialize()
        {
            // The order here matters. PlatformManager is set up before EnemyManager, which
            // receives PlatformList. Fonts load before InitializeScreenStart reads ArielSmall.
            mGlobalData = GlobalData.Instance;
            mGlobalData.VisibleScreen = GlobalData.VisibleScreenState.GameScreen;
            // A Z of 200 replaces the Z of 40 that was used while AddToManagersBottomUp placed
            // objects.
            SpriteManager.Camera.Z = 200;

            // KeepTrackOfReal set to true already in XNA games, sets screen items to real coordinates to avoid disoriention
            SpriteManager.Camera.KeepTrackOfReal = true;

            // Initialize the camera at a safe location above the platforms, and anchor it to the player
            SpriteManager.Camera.X = PlayerEntity.X + 75;
          
            // in new version, we can currently only initialize each manager once, but we can handle everything from one place
            // this assures we have the latest collision values to work off of
            mSpeedManager = SpeedManager.Instance;

            // Singleton Initialization
            mPlatformManager = PlatformManager.Instance;
            // The player stays 75 units left of the screen centre. The same offset is used at
            // reset and on every game frame.
            mPlatformManager.Initialize();

            mEnemyManager = EnemyManager.Instance;
            mEnemyManager.Initialize(PlatformList);

            mScoreManager = ScoreManager.Instance;
            mScoreManager.Initialize(ScoreSignList);

            mBackgroundManager = BackgroundManager.Instance;
            mBackgroundManager.Initialize(ContentManagerName);

            mInputHandler = InputHandler.Instance;
            mInputHandler.Initialize();

            mMusicManager = MusicManager.Instance;
            mMusicManager.Initialize();

            mGlobalData.LoadFonts(ContentManagerName);

            FlatRedBall.Gui.GuiManager.DrawCursorEvenIfThereIsNoUI = true;

            InitializeScreenStart();

            // stringBuilder must exist before InitializeGameDisplays appends to it.
            stringBuilder = new StringBuilder();

            InitializeGameDisplays();

            PlayerEntity.LoadAnimations();
            PlayerEntity.VisibleRepresentation.Animate = true;
            
            mMusicManager.PlayMusic("Content/Sound/Music/runningmusic.ogg");

            TrialTimePlayed = 0;

            PlayerEntity.YAcceleration = Gravity;

            //Now the default score after first run.
            GlobalData.Instance.PlayerScore = 0;
        }
		

        /// <summary>
        /// Only one branch runs per frame: a reset, a trial kill, or normal play. Platform
        /// collisions, input, game over, music and the HUD run afterwards on every unpaused frame,
        /// including before GameStarted, so the player already lands on platforms behind the title.
        /// </summary>
        public void CustomActivity(bool firstTimeCalled)
        {
            // if the engine is paused, like by a pop up or something, we don't want to update anything
            if (InstructionManager.IsEnginePaused == false)
            {
                if (GlobalData.Instance.ResetGameScreen)
                {
                    // Reset
                    GlobalData.Instance.ResetGameScreen = false;

                    mGlobalData.VisibleScreen = GlobalData.VisibleScreenState.GameScreen;
                    ResetScreen();

                    // This is recomputed after ResetScreen because the start sequence scales the
                    // camera's acceleration from it.
                    InitialCameraPosition = SpriteManager.Camera.AbsoluteTopYEdgeAt(0) + 200;
                    SpriteManager.Camera.Y = InitialCameraPosition;
                    SpriteManager.Camera.X = PlayerEntity.X + 75;
                    // Input stays off until ScreenStartupChecks has brought the camera down, so
                    // the title's A, B and X presses never also jump, dash or slide.
                    AcceptInput = false;
                }
                else if (mGlobalData.KillTrialPlayer)
                {
                    mGlobalData.KillTrialPlayer = false;
                    KillPlayer();
                }
                else if (mGlobalData.VisibleScreen == GlobalData.VisibleScreenState.GameScreen)
                {                    
                    ScreenStartupChecks();
           
                    if (GameStarted)
                    {
                        // Trial time only counts while a run is under way.
                        if (Guide.IsTrialMode)
                        {
                            UpdateTrialMode();
                        }
                        
                        mPlatformManager.Activity();
                        mEnemyManager.Activity();
                        mScoreManager.Activity();
                        mBackgroundManager.Activity();
                        // in the new XNA framework, I need to maintain the dash speed and slide velocities myself, regaining control from SpeedManager and setting the position manually
                        // there are not time constraints or game progression constraints on these events until after those things are complete, so it's fairly safe to take full control of position
                        UpdateDashAndSlide();
                        UpdateClimbing();
                        // after all updating and such, we want the camera to follow the player
                        SpriteManager.Camera.X = PlayerEntity.X + 75;
                        // Enemy collisions are checked only after GameStarted, and after the
                        // camera has followed the player.
                        CheckEnemyCollisions();
                    }
                    // PurchaseThanksScreen is shown once after a purchase made from the times-up
                    // popup. LastVisibleScreen is reset so it does not fire again next frame.
                    bool returnFromPrevTrial = mGlobalData.LastVisibleScreen == GlobalData.VisibleScreenState.TimesUpPleaseBuyScreen && !Guide.IsTrialMode;

                    if (returnFromPrevTrial)
                    {
                        mGlobalData.LastVisibleScreen = GlobalData.VisibleScreenState.GameScreen;
                        this.LoadPopup(typeof(PurchaseThanksScreen).FullName, false);
                    }
                    
                }

                CheckPlatformCollisions();
                CheckPlayerInput();

                CheckForGameOver();
                mMusicManager.Activity();

                // The score is redrawn only when it has grown by more than 1 since the last
                // published value. For example, after publishing 10.4 the next redraw happens once
                // it passes 11.4.
                if (mScoreManager.CurrentPlayerScore - Math.Abs(mScoreManager.LastPlayerScorePublished) > 1)
                {
                    UpdateScoreDisplay();
                }

                if (mScoreManager.GetMultiplier != mScoreManager.LastMultiplierPublished)
                {
                    UpdateMultiplierDisplay();
                }

                // Music is stopped only if it is still playing.
                if (PlayerEntity.ActionStatus == Monk.MonkActionStatus.Dead && mMusicManager.RunningMusic.IsPlaying)
                {
                    mMusicManager.StopMusic();
                }
            }
        }

        //Destroying all singelton-objects so they don't appear in subsequent runs
		public void CustomDestroy()
		{
            // SpeedManager is a singleton, so its velocity and acceleration are zeroed here too,
            // or they would carry into the next GameScreen.
            mScoreManager.Destroy();
            mBackgroundManager.Destroy();
            mSpeedManager.SetCurrentAcceleration(0);
            mSpeedManager.SetCurrentVelocity(0);
            mPlatformManager.Destroy();
            // MmTitle belongs to the TitleImage scene and is taken out of its lists here.
            MmTitle.RemoveSelfFromListsBelongingTo();
            // In trial mode the music manager is not destroyed.
            if (!Guide.IsTrialMode)
            {
                mMusicManager.Destroy();
            }
		}

        /// <summary>
        /// This also loads content for entities the managers create, not only those declared on
        /// this screen.
        /// </summary>
        private static void CustomLoadStaticContent(string contentManagerName)
        {
            Monk.LoadStaticContent(contentManagerName);
            BirdEnemy.LoadStaticContent(contentManagerName);
            Button.LoadStaticContent(contentManagerName);
            DashEnemy.LoadStaticContent(contentManagerName);
            DiveEnemy.LoadStaticContent(contentManagerName);
            HillsPiece.LoadStaticContent(contentManagerName);
            Platform.LoadStaticContent(contentManagerName);
            SmokeJumpPiece.LoadStaticContent(contentManagerName);
            TreePiece.LoadStaticContent(contentManagerName);
            TutorialArrow.LoadStaticContent(contentManagerName);
            CloudPiece.LoadStaticContent(contentManagerName);
            StaticArtPiece.LoadStaticContent(contentManagerName);
        }

        /// <summary>
        /// Hanging and Dead are left as they are, and every other status becomes Jogging. Dash and
        /// double jump are re-armed in every case. This runs on landing, on grabbing a ledge and on
        /// defeating an enemy, so a kill in mid-air grants another dash and double jump.
        /// </summary>
        private void ResetAbilities()
        {
            // Reset useful state flags to their default
            // if we're hanging or climbing, don't want to do anything that would change our fundamental action status
            if (PlayerEntity.ActionStatus != Monk.MonkActionStatus.Hanging && PlayerEntity.ActionStatus != Monk.MonkActionStatus.Dead)
            {
                PlayerEntity.ActionStatus = Monk.MonkActionStatus.Jogging;
            }
            PlayerEntity.IsDoubleJumping = false;
            PlayerEntity.HasUsedDash = false;
        }

        public static void BreakCheck()
        {
            InputManager.Keyboard.KeyDown(Keys.Q);
        }

        /// <summary>
        /// The base speed is saved, then a boosted speed with acceleration 0 is set for
        /// DefaultDashTime. The speed grows more negative by DashVelocity: with a base of -30 and
        /// DashVelocity 20, the speed is -50 during the dash.
        /// </summary>
        private void StartDash()
        {
            // Basic management of state variables, start dash timer
            PlayerEntity.IsDashing = true;
            PlayerEntity.HasUsedDash = true;

            // this section guarantees we can dash out of slide while in the air without weirdness
            if (PlayerEntity.IsSliding)
            {
                // While sliding, PreSlideSpeed holds the unboosted speed. Reading CurrentVelocity
                // instead would save the slide boost, and StopDash would then keep it.
                PreDashSpeed = PreSlideSpeed;
            }
            else
            {
                PreDashSpeed = SpeedManager.Instance.CurrentVelocity;
            }
            DashTime = DefaultDashTime;

            // now we must manage the velocity ourselves
            SpeedManager.Instance.SetCurrentAcceleration(0);
            SpeedManager.Instance.SetCurrentVelocity(PreDashSpeed - Monk.DashVelocity);
        }

        /// <summary>
        /// This restores the speed saved by StartDash, with the normal -Monk.Acceleration.
        /// KillPlayer calls it even when no dash is running, which restores the last PreDashSpeed,
        /// so KillPlayer zeroes the speed afterwards.
        /// </summary>
        private void StopDash()
        {
            // basic state value management
            PlayerEntity.IsDashing = false;

            // Since we no longer need full control, shift velocity and acceleration back to the speed manager
            SpeedManager.Instance.SetCurrentAcceleration( - Monk.Acceleration);
            SpeedManager.Instance.SetCurrentVelocity(PreDashSpeed);
        }

        /// <summary>
        /// This mirrors StartDash: the same DashVelocity boost and acceleration 0, lasting
        /// DefaultSlideTime (0.2 s).
        /// </summary>
        private void StartSlide()
        {
            // The same type of code as StartDash, but for Sliding. REAL comments in dash
            PlayerEntity.IsSliding = true; 

            // this section guarantees we can slide out of dash while in the air without weirdness
            if (PlayerEntity.IsDashing)
            {
                // While dashing, PreDashSpeed holds the base speed and CurrentVelocity holds the
                // dash boost.
                PreSlideSpeed = PreDashSpeed;
            }
            else
            {
                PreSlideSpeed = SpeedManager.Instance.CurrentVelocity;
            }
            SlideTime = DefaultSlideTime;

            SpeedManager.Instance.SetCurrentAcceleration(0);
            SpeedManager.Instance.SetCurrentVelocity(PreSlideSpeed - Monk.DashVelocity);
        }

        private void StopSlide()
        {
            // the same type of code as StopDash, but for Slide. REAL comments in dash
            PlayerEntity.IsSliding = false;
            SpeedManager.Instance.SetCurrentAcceleration( - Monk.Acceleration);
            SpeedManager.Instance.SetCurrentVelocity(PreSlideSpeed);
        }

        //We need to do all initialization stuff first since it is required for starting the game.
        //After everything has been initialized, we can then start the ScreenStartupChecks().
        private void InitializeScreenStart()
        {
            //Camera setup and binding it to player entity.
            InitialCameraPosition = SpriteManager.Camera.AbsoluteTopYEdgeAt(0) + 200;

            // InitialCameraPosition is 200 units above the view's top edge at Z 0. The title and
            // buttons below are placed relative to the camera at that height, and the start
            // sequence later lowers the camera to the level.
            SpriteManager.Camera.Y = InitialCameraPosition;
            SpriteManager.Camera.X = PlayerEntity.X + 75;
            AcceptInput = false;

            //We need to bind the title to the player for proper placement over the player's head at start, and also change it's transparency gradually.
            MmTitle.Z = 1;
            // The title sits 10 units above the camera centre at Z 1.
            MmTitle.Y = SpriteManager.Camera.Y + 10;
            MmTitle.X = SpriteManager.Camera.X;

            //Went a bit large on the title so that the player definitely sees it.
            MmTitle.PixelSize = 0.15f;

            //------------------------------------------------------------
            //              Force Game Start Button Stuff
            //------------------------------------------------------------
            //Text Stuff
            StartButton.Text.DisplayText = "Press ANY KEY to Start";
            // ArielSmall must already be loaded; CustomInitialize calls LoadFonts before this
            // method.
            StartButton.Text.Font = mGlobalData.ArielSmall;
            StartButton.Text.ColorOperation = ColorOperation.ColorTextureAlpha;
            StartButton.Text.SetColor(0f, 0f, 0f);

            //Box stuff
            StartButton.Collision.ScaleX = 50;
            StartButton.Collision.ScaleY = 4.5f;

            //Text gets centered
            StartButton.Text.HorizontalAlignment = HorizontalAlignment.Center;

            StartButton.Text.Alpha = 1f;
            StartButton.Text.RelativeZ = .01f;
            //Z needs to be 0, else the text cannot be seen.
            StartButton.Z = 0;

            // The buttons are stacked below the camera centre. Start is at -20, and Instructions,
            // Credits and Exit sit lower by 2, 4 and 6 times a button's ScaleY.
            StartButton.Y = SpriteManager.Camera.Y - 20;
            StartButton.X = SpriteManager.Camera.X;

            StartButton.VisualRepresentation.ScaleX = 50;

            // Try to keep text in focus
            StartButton.Text.SetPixelPerfectScale(SpriteManager.Camera);
            StartButton.Text.AdjustPositionForPixelPerfectDrawing = true;

            //------------------------------------------------
            // Instructions Button
            //------------------------------------------------

            //Text Stuff
            InstructionsButton.Text.DisplayText = "Click Here to Learn How To Play";
            InstructionsButton.Text.Font = mGlobalData.ArielSmall;
            InstructionsButton.Text.ColorOperation = ColorOperation.ColorTextureAlpha;
            InstructionsButton.Text.SetColor(0f, 0f, 0f);

            //Collision
            InstructionsButton.Collision.ScaleX = 50;
            InstructionsButton.Collision.ScaleY = 4.5f;

            //Center the text over the collision field
            InstructionsButton.Text.HorizontalAlignment = HorizontalAlignment.Center;

            InstructionsButton.Text.Alpha = 1f;
            InstructionsButton.Text.RelativeZ = .01f;
            //z needs to be 0, else the text cannot be seen
            InstructionsButton.Z = 0;
            //in relation to StartButton
            InstructionsButton.Y = SpriteManager.Camera.Y - 20 - (InstructionsButton.VisualRepresentation.ScaleY * 2);

            InstructionsButton.X = SpriteManager.Camera.X;

            InstructionsButton.VisualRepresentation.ScaleX = 50;

            // Try to keep text in focus
            InstructionsButton.Text.SetPixelPerfectScale(SpriteManager.Camera);
            InstructionsButton.Text.AdjustPositionForPixelPerfectDrawing = true;

            //------------------------------------------------
            // CreditsButton
            //------------------------------------------------

            //Text Stuff
            CreditsButton.Text.DisplayText = "Click Here for the Credits";
            CreditsButton.Text.Font = mGlobalData.ArielSmall;
            CreditsButton.Text.ColorOperation = ColorOperation.ColorTextureAlpha;
            CreditsButton.Text.SetColor(0f, 0f, 0f);

            //Collision
            CreditsButton.Collision.ScaleX = 50;
            CreditsButton.Collision.ScaleY = 4.5f;

            //Center the text over the collision field
            CreditsButton.Text.HorizontalAlignment = HorizontalAlignment.Center;

            CreditsButton.Text.Alpha = 1f;
            CreditsButton.Text.RelativeZ = .01f;
            //z needs to be 0, else the text cannot be seen
            CreditsButton.Z = 0;
            //in relation to StartButton
            CreditsButton.Y = SpriteManager.Camera.Y - 20 - (ExitButton.VisualRepresentation.ScaleY * 4);

            CreditsButton.X = SpriteManager.Camera.X;

            CreditsButton.VisualRepresentation.ScaleX = 50;

            // Try to keep text in focus
            CreditsButton.Text.SetPixelPerfectScale(SpriteManager.Camera);
            CreditsButton.Text.AdjustPositionForPixelPerfectDrawing = true;
            
            //------------------------------------------------
            // Exit Game
            //------------------------------------------------

            //Text Stuff
            ExitButton.Text.DisplayText = "Click Here to Exit Game";
            ExitButton.Text.Font = mGlobalData.ArielSmall;
            ExitButton.Text.ColorOperation = ColorOperation.ColorTextureAlpha;
            ExitButton.Text.SetColor(0f, 0f, 0f);

            //Collision
            ExitButton.Collision.ScaleX = 50;
            ExitButton.Collision.ScaleY = 4.5f;

            //Center the text over the collision field
            ExitButton.Text.HorizontalAlignment = HorizontalAlignment.Center;

            ExitButton.Text.Alpha = 1f;
            ExitButton.Text.RelativeZ = .01f;

            //z needs to be 0, else the text cannot be seen
            ExitButton.Z = 0;
            //in relation to StartButton
            ExitButton.Y = SpriteManager.Camera.Y - 20 - (ExitButton.VisualRepresentation.ScaleY * 6);

            ExitButton.X = SpriteManager.Camera.X;

            ExitButton.VisualRepresentation.ScaleX = 50;

            // Try to keep text in focus
            ExitButton.Text.SetPixelPerfectScale(SpriteManager.Camera);
            ExitButton.Text.AdjustPositionForPixelPerfectDrawing = true;

            //------------------------------------------------
            // Fixing text in case you're playing on XBox
            //------------------------------------------------
            // I noticed the text wasn't correct if we were showing the xbox controller button icons
            StartButton.Text.DisplayText = "Press Start to Begin";
            // These strings replace the texts set above, so only these are shown.
            InstructionsButton.Text.DisplayText = "Press X to Learn How to Play";
            CreditsButton.Text.DisplayText = "Press Y for Credits";

            ExitButton.Text.DisplayText = "Press B to Quit";


            //------------------------------------
            StartButton.XBoxButtonVisual.Texture = Button.SceneFile.Sprites.FindByName("StartButton").Texture;
            // Each sprite name must exist in Button.SceneFile, because .Texture is read without a
            // null check.
            InstructionsButton.XBoxButtonVisual.Texture = Button.SceneFile.Sprites.FindByName("XButton").Texture;
            CreditsButton.XBoxButtonVisual.Texture = Button.SceneFile.Sprites.FindByName("YButton").Texture;
            ExitButton.XBoxButtonVisual.Texture = Button.SceneFile.Sprites.FindByName("BButton").Texture;


            StartButton.XBoxButtonVisual.Visible = true;
            InstructionsButton.XBoxButtonVisual.Visible = true;
            CreditsButton.XBoxButtonVisual.Visible = true;
            ExitButton.XBoxButtonVisual.Visible = true;

            StartButton.SetXBoxButtonLocation();
            // The nudge is applied after SetXBoxButtonLocation, so the 1-unit offset adds to the
            // position it chose.
            StartButton.XBoxButtonVisual.RelativeX += 1;
            StartButton.XBoxButtonVisual.RelativeY += 1;

            InstructionsButton.SetXBoxButtonLocation();
            CreditsButton.SetXBoxButtonLocation();
            ExitButton.SetXBoxButtonLocation();


        }

        //We initialize the texts, so lets check out that just to be sure.
        private void InitializeGameDisplays()
        {
            // The rectangle is placed at the camera and then attached, keeping that offset.
            TitleSafeArea.X = SpriteManager.Camera.X;
            TitleSafeArea.Y = SpriteManager.Camera.Y;
            TitleSafeArea.Z = 50;
            // If it's attached to the camera, when we resize the window or something the resolution will change, and it will adjust appropriately!
            TitleSafeArea.AttachTo(SpriteManager.Camera, true);
            // The rectangle covers 85% of the camera's half extents at Z 50. For example, an edge
            // at 40 gives ScaleX 34. It stays invisible.
            TitleSafeArea.ScaleX = SpriteManager.Camera.RelativeXEdgeAt(TitleSafeArea.Z) * .85f;
            TitleSafeArea.ScaleY = SpriteManager.Camera.RelativeYEdgeAt(TitleSafeArea.Z) * .85f;
            TitleSafeArea.Visible = false;

            //------------------------------------------------
            // In the new XNA framework this default value isn't used, so I set it to a clear color so it doesn't mess with anything
            ScoreDisplay.Alpha = 0;
            // The score starts transparent. ScreenStartupChecks sets AlphaRate to 1 at the start
            // of a run, so it fades in over one second.
            ScoreDisplay.Font = GlobalData.Instance.Ariel;
            ScoreDisplay.ColorOperation = ColorOperation.Modulate;
            ScoreDisplay.HorizontalAlignment = HorizontalAlignment.Center;

            // The score is placed 25 units below the top edge at Z 0, then attached to the camera
            // so it stays at that screen position.
            ScoreDisplay.Y = SpriteManager.Camera.AbsoluteTopYEdgeAt(0) - 25;

            ScoreDisplay.X = SpriteManager.Camera.X - ScoreDisplay.HorizontalCenter;

            //just in case
            ScoreDisplay.Z = -.01f; // slightly behind the camera

            ScoreDisplay.SetPixelPerfectScale(SpriteManager.Camera);
            // put pixel perfetc scale back on so the text is sharp
            ScoreDisplay.AdjustPositionForPixelPerfectDrawing = true;

          
            // stringBuilder clearing and adjustments
            stringBuilder.Length = 0;
            // Math.Round with 0 digits rounds halves to even, so 12.5 shows as 12 and 13.5 as 14.
            stringBuilder.Append("Score \n");
            // So that we don't have a superprecise number
            stringBuilder.Append(Math.Round(mScoreManager.CurrentPlayerScore, 0));

            // set the display
            ScoreDisplay.DisplayText = stringBuilder.ToString();

            // attach to camera so it's always there at the top of the screen
            ScoreDisplay.AttachTo(SpriteManager.Camera, true);

            //------------------------------------------------
            // In the new XNA framework this default value isn't used, so I set it to a clear color so it doesn't mess with anything
            MultiplierDisplay.Alpha = 0;
            MultiplierDisplay.Font = GlobalData.Instance.ArielSmall;
            MultiplierDisplay.ColorOperation = ColorOperation.ColorTextureAlpha;
            // This Font is Alpha Blend, so we set the correct shadow
            MultiplierDisplay.SetColor(0, 0, 0);
            MultiplierDisplay.HorizontalAlignment = HorizontalAlignment.Center;

            // Multiplier only has 2 lines at this time, so we make it a little larger
            MultiplierDisplay.Scale = 4;
            MultiplierDisplay.Spacing = 4;
            MultiplierDisplay.NewLineDistance = 7;

            // set location relative to screen corner, so it's basically a heads up display. This is from the earlier Piped version of FRB, so things have changed
            MultiplierDisplay.Y = SpriteManager.Camera.AbsoluteTopYEdgeAt(0) - 25;
            // The multiplier sits 30 units right of the camera centre, beside the score.
            MultiplierDisplay.X = SpriteManager.Camera.X + 30;

            //just in case
            MultiplierDisplay.Z = -.01f;// slightly behind the camera

            MultiplierDisplay.SetPixelPerfectScale(SpriteManager.Camera);
            // put pixel perfetc scale back on so the text is sharp
            MultiplierDisplay.AdjustPositionForPixelPerfectDrawing = true;

      
            // stringBuilder clearing and adjustments
            stringBuilder.Length = 0;
            stringBuilder.Append("Multiplier \n");
            stringBuilder.Append("X ");
        
            stringBuilder.Append(ScoreManager.Instance.GetMultiplier);

            // set the display
            MultiplierDisplay.DisplayText = stringBuilder.ToString();

            // attach to camera so it's always there at the top of the screen
            MultiplierDisplay.AttachTo(SpriteManager.Camera, true);


            // The background is attached without changing its relative values, then offset by 14
            // from the score text. It starts transparent and fades in with the score.
            ScoreBackground.AttachTo(ScoreDisplay, false);
            ScoreBackground.RelativeX = 14;
            ScoreBackground.ScaleX = 50;
            ScoreBackground.Alpha = 0;
        }

        //This all needs to be done in the specific order mentiond below.
        private void ResetScreen()
		{
            //Reset
			GlobalData.Instance.ControllerSelected = false;
            // Clearing ControllerSelected makes the next button press choose the controller and
            // check sign-in again. The flags below put the screen back in its title state.
            PlayerReady = false;
            GameStarted = false;
  
            // A TimeDied of 0 means no death is pending; CheckForGameOver only counts down once it
            // is non-zero.
            TimeDied = 0;
            TrialTimePlayed = 0f;

            // empty the platform list
            while (PlatformList.Count > 0)
            {
                // The loop ends only because each Destroy takes the platform out of PlatformList;
                // otherwise Count would never drop.
                PlatformList.Last.Destroy();
            }

            // Preparing speeds
            mPlatformManager.Destroy();
            // The managers are rebuilt only after the list is empty. EnemyManager receives the
            // emptied PlatformList.
            mPlatformManager.Initialize();

            mEnemyManager.Destroy();
            mEnemyManager.Initialize(PlatformList);

            mSpeedManager.SetCurrentAcceleration(0);
            mSpeedManager.SetCurrentVelocity(0);

            //fade isnt out right away
            StartPrompt.FadeOut = false;

            //Fading buttons
            StartButton.ResetFade();
            InstructionsButton.ResetFade();
            CreditsButton.ResetFade();
            ExitButton.ResetFade();

            // reset player's score to zero
            UpdateScoreDisplay();

            // reset muliplier display
            UpdateMultiplierDisplay();

            // set up player
            PlayerEntity.X = 0;
            // The player restarts at X 0, 50 units up, with no vertical speed, and falls onto the
            // first platforms under Gravity.
            PlayerEntity.Y = 50;
            PlayerEntity.YVelocity = 0;
            PlayerEntity.YAcceleration = Gravity;
            PlayerEntity.ActionStatus = Monk.MonkActionStatus.Jogging;

            // start music anew
            mMusicManager.PlayMusic("Content/Sound/Music/runningmusic.ogg");
		}

        private void UpdateScoreDisplay()
        {
            // The published value is stored first; CustomActivity compares against it to decide
            // the next redraw.
            mScoreManager.LastPlayerScorePublished = mScoreManager.CurrentPlayerScore;
            // stringBuilder clearing and adjustments
            stringBuilder.Length = 0;
            stringBuilder.Append("Score \n");
            stringBuilder.Append(Math.Round(mScoreManager.CurrentPlayerScore, 0));

            ScoreDisplay.DisplayText = stringBuilder.ToString();
        }

        private void UpdateMultiplierDisplay()
        {
            mScoreManager.LastMultiplierPublished = mScoreManager.GetMultiplier;

            // stringBuilder clearing and adjustments
            stringBuilder.Length = 0;
            stringBuilder.Append("Multiplier \n");
            stringBuilder.Append("X ");
            stringBuilder.Append(mScoreManager.GetMultiplier);

            MultiplierDisplay.DisplayText = stringBuilder.ToString();
        }
		
        /// <summary>
        /// This runs every frame until GameStarted. Any input starts the run. The X, B, Y and Start
        /// buttons are read only from the selected controller, and only before the player is ready.
        /// </summary>
        private void ScreenStartupChecks()
        {
            bool startGame = false;

            if (!PlayerReady && InputHandler.Instance.AnyInput() == true)
            {
                startGame = true;
            }
            // The search for a controller continues until one with a signed-in profile is found.
            if (mGlobalData.ControllerSelected == false)
            {
                CheckActiveController();
            }
            if (PlayerReady == false && mGlobalData.ControllerSelected == true && mGlobalData.VisibleScreen == GlobalData.VisibleScreenState.GameScreen)
            {
                if (InputManager.Xbox360GamePads[mGlobalData.ActiveControllerIndex].ButtonPushed(Xbox360GamePad.Button.X))
                {
                    mGlobalData.VisibleScreen = GlobalData.VisibleScreenState.InstructionsScreen;
                    this.LoadPopup(typeof(InstructionsScreen).FullName, false);
                }
                else if (InputManager.Xbox360GamePads[mGlobalData.ActiveControllerIndex].ButtonPushed(Xbox360GamePad.Button.B))
                {
                    // In trial mode, B leaves for PleasePurchaseGameScreen, and IsActivityFinished
                    // stops CustomActivity from running on this screen afterwards.
                    if (Guide.IsTrialMode)
                    {
                        NextScreen = typeof(PleasePurchaseGameScreen).FullName;
                        this.IsActivityFinished = true;
                    }
                    else
                    {
                        mGlobalData.PlayerWantsToQuit = true;
                    }
                }
                else if (InputManager.Xbox360GamePads[mGlobalData.ActiveControllerIndex].ButtonPushed(Xbox360GamePad.Button.Y))
                {
                    this.LoadPopup(typeof(CreditsScreen).FullName, true);
                }
                //start click to start as well
                else if (InputManager.Xbox360GamePads[mGlobalData.ActiveControllerIndex].ButtonPushed(Xbox360GamePad.Button.Start))
                {
                    startGame = true;
                }


            }

            if (startGame == true)
            {
                // The camera accelerates downward at half of InitialCameraPosition per second
                // squared.
                PlayerReady = true;
                StartButton.FadeOut();
                InstructionsButton.FadeOut();
                CreditsButton.FadeOut();
                ExitButton.FadeOut();
                // pushes the camera quickly up, then slows it down once it's visible (see "Y=0" part)
                SpriteManager.Camera.YAcceleration = -InitialCameraPosition / 2;
            }


            // Take InitialCameraPosition as 300. The camera accelerates at -150 until Y drops
            // below 150, then at +150. Because the two phases are symmetric, its velocity returns
            // to zero at about Y 0. YVelocity then turns positive and the camera is stopped.
            if (PlayerReady == true && GameStarted == false)
            {
                // We have to wait until the camera is in a predetermined area before the velocity is set, else it looks to step down
                if (SpriteManager.Camera.Y < InitialCameraPosition / 2)
                {
                    // This block repeats every frame while the camera is below the halfway mark,
                    // so the run speed is held at -StartingVelocity until GameStarted.
                    AcceptInput = true;
                    SpriteManager.Camera.YAcceleration = InitialCameraPosition / 2;
                    ScoreBackground.AlphaRate = 1;
                    ScoreDisplay.AlphaRate = 1;
                    MultiplierDisplay.AlphaRate = 1;
                    SpeedManager.Instance.SetCurrentAcceleration(-Monk.Acceleration);
                    SpeedManager.Instance.SetCurrentVelocity(-Monk.StartingVelocity);
                }

                if (SpriteManager.Camera.YVelocity > 0)
                {
                    SpriteManager.Camera.YAcceleration = 0;
                    SpriteManager.Camera.YVelocity = 0;

                    // Done with start screen nonsense, now game really starts
                    GameStarted = true;
                }
            }
        }

        private void StartGame()
        {

        }

        private void CheckPlayerInput()
        {
            // Input is off until the camera has come down, and again after death or when a hang
            // runs out. Hanging has its own keys, and climbing reads none.
            if (AcceptInput)
            {
                // If we're not hanging or climbing, proceed with running jump and dives etc
                if (PlayerEntity.ActionStatus != Monk.MonkActionStatus.Hanging && PlayerEntity.ActionStatus != Monk.MonkActionStatus.Climbing)
                {
                    // Dash Check
                    if (InputManager.Keyboard.KeyPushed(Keys.D) || InputManager.Xbox360GamePads[mGlobalData.ActiveControllerIndex].ButtonPushed(Xbox360GamePad.Button.B))
                    {
                        // The dash check is outside the else-if chain below, so a dash and a jump
                        // can start in the same frame. HasUsedDash allows one dash until the next
                        // landing, ledge grab or enemy kill.
                        if (PlayerEntity.IsDashing == false && PlayerEntity.HasUsedDash == false)
                        {
                            StartDash();
                        }
                    }

                    // Jump Input Checking
                    if (InputManager.Keyboard.KeyPushed(Keys.W) || InputManager.Xbox360GamePads[mGlobalData.ActiveControllerIndex].ButtonPushed(Xbox360GamePad.Button.A))
                    {
                        // Very basic check - a jump is only allowed while the player hasn't double jumped yet
                        if (PlayerEntity.IsDoubleJumping == false)
                        {
                            // DiveEnemys force the player to perform a double jump - if they're not low enough there's no way to know reliably. I track
                            // where the player initiatesd jumps were taking off in GameScreenExtraCode since that's where it's easiest
                            PlayerEntity.YJumpedFrom = PlayerEntity.Y;
                            // YJumpedFrom is recorded only on jumps that actually launch.
                            PlayerEntity.YVelocity = Monk.MinJumpVelocity;

                            // Get gravity back if it was set to zero due to dash
                            PlayerEntity.YAcceleration = Gravity;

                            // Double jumping causes smoke, since smoke also appears when the player hits the ground it's implemented in one of the Generators
                            BackgroundManager.Instance.GenerateJumpSmoke(PlayerEntity.X, PlayerEntity.Y);

                        }

                        // Diving while jumping extends the Diveenemy safety time, I tried to simulate gliding and that]
                        // and that makes the player flap up and into the enemy, so I just made double jumping cripple
                        // diving instead, just to keep the mechanics constant and make it more dramatic
                        // If we're already jumping upwards, or have fallen off a platform, we're double jumping
                        if (PlayerEntity.ActionStatus == Monk.MonkActionStatus.Jumping || PlayerEntity.ActionStatus == Monk.MonkActionStatus.Diving || PlayerEntity.ActionStatus == Monk.MonkActionStatus.InAir)
                        {
                            PlayerEntity.IsDoubleJumping = true;
                        }

                        // now set actionstatus to jumping.
                        PlayerEntity.ActionStatus = Monk.MonkActionStatus.Jumping;
                    }

                    // Jump Input Release Checking
                    // Check for jump cancels, also, prevent several updates of acceleration slowing the player's velocity to negative before the player's velocity is negative
                    else if ((InputManager.Keyboard.KeyReleased(Keys.W) || InputManager.Xbox360GamePads[mGlobalData.ActiveControllerIndex].ButtonReleased(Xbox360GamePad.Button.A))
                        && PlayerEntity.YVelocity > 0 && PlayerEntity.ActionStatus == Monk.MonkActionStatus.Jumping)
                    {
                        // Releasing while rising halves the upward speed, for example from 80 to
                        // 40, and raises gravity to 1.5 × -150 = -225, so a short tap gives a low
                        // jump.
                        PlayerEntity.YVelocity = PlayerEntity.YVelocity / 2;
                        PlayerEntity.YAcceleration = Gravity * 1.5f;
                    }

                    // Release again if the player's jump is already cancelled. This is to get rid of the issue of the player wasting a jump by cancelling his jump mid-jump
                    else if ((InputManager.Keyboard.KeyReleased(Keys.W) || InputManager.Xbox360GamePads[mGlobalData.ActiveControllerIndex].ButtonReleased(Xbox360GamePad.Button.A))
                        && PlayerEntity.ActionStatus == Monk.MonkActionStatus.Jumping && PlayerEntity.YVelocity < 0)
                    {
                        // Releasing while already falling only raises gravity to -225.
                        PlayerEntity.YAcceleration = Gravity * 1.5f;
                    }

                    // Dive/Slide Input Checking
                    else if (InputManager.Keyboard.KeyPushed(Keys.S) || InputManager.Xbox360GamePads[mGlobalData.ActiveControllerIndex].ButtonPushed(Xbox360GamePad.Button.X))
                    {
                        // diving... Check if jumping or somewhere in the air
                        if ((PlayerEntity.ActionStatus == Monk.MonkActionStatus.Jumping || PlayerEntity.ActionStatus == Monk.MonkActionStatus.InAir))
                        {
                            // dive!
                            PlayerEntity.ActionStatus = Monk.MonkActionStatus.Diving;
                            // A dive starts only from Jumping or InAir. On the ground the same key
                            // starts a slide instead.
                            PlayerEntity.YVelocity = Monk.DiveVelocity;

                            // I spent WAY too much time trying to simulate slowing the player for height boosts when diving, to no avail. I think with more attempts it would work, but
                            // it made the player have to either do weird boosts into a double jump or double slow into a dive to get the full boost, which made the mechanics weird, so
                            // I got it from the platforms instead.
                        }

                        // check for sliding
                        else if (PlayerEntity.ActionStatus == Monk.MonkActionStatus.Jogging && PlayerEntity.IsSliding == false)
                        {
                            StartSlide();
                        }
                    }

                    // I allow the player to slide out of a dive after the dive ends, by holding slide
                    // as it goes from 0 to jogging there's no way to go directly from dive to slide except through this check
                    // and it allows the player to hold slide, and whilst holding Diveenemy dive to maintain it's momentum
                    else if (InputManager.Keyboard.KeyDown(Keys.S) || InputManager.Xbox360GamePads[mGlobalData.ActiveControllerIndex].ButtonDown(Xbox360GamePad.Button.X))
                    {
                        // This fires on the frame the status turns from Diving to Jogging, so
                        // holding S or X through a dive landing goes straight into a slide.
                        if (PlayerEntity.ActionStatus == Monk.MonkActionStatus.Jogging && PlayerEntity.LastActionStatus == Monk.MonkActionStatus.Diving)
                        {
                            StartSlide();
                        }
                    }
                }

                // If we're hanging
                else if (PlayerEntity.ActionStatus == Monk.MonkActionStatus.Hanging)
                {
                    // A climbs. B and X also climb, but queue a dash or a slide for when the climb
                    // finishes.
                    if (InputManager.Keyboard.KeyPushed(Keys.W) || InputManager.Xbox360GamePads[mGlobalData.ActiveControllerIndex].ButtonPushed(Xbox360GamePad.Button.A))
                    {
                        // Simple climb. Just the player moves up. In the old version, a lot of code updated the velocity once per frame when the player was hanging,
                        // now, I decided to keep the climb to a single animation, then just plop the player up and out of the climb. Why spend several runthroughs updating
                        // position when you can simply teleport? No sidescrolling platformer (seen) supports a player hanging over a platform's bottom before
                        PlayerEntity.ActionStatus = Monk.MonkActionStatus.Climbing;
                    }
                    else if (InputManager.Keyboard.KeyPushed(Keys.D) || InputManager.Xbox360GamePads[mGlobalData.ActiveControllerIndex].ButtonPushed(Xbox360GamePad.Button.B))
                    {
                        mClimbingModifier = ClimbingModifier.ClimbDash;
                        PlayerEntity.ActionStatus = Monk.MonkActionStatus.Climbing;
                    }
                    else if (InputManager.Keyboard.KeyPushed(Keys.S) || InputManager.Xbox360GamePads[mGlobalData.ActiveControllerIndex].ButtonPushed(Xbox360GamePad.Button.X))
                    {
                        mClimbingModifier = ClimbingModifier.ClimbSlide;
                        PlayerEntity.ActionStatus = Monk.MonkActionStatus.Climbing;
                    }
                }
            }
        }

        /// <summary>
        /// While hanging, only the hang timer runs, and while climbing nothing is checked, so a
        /// landing cannot cut a climb short. With masses 1 and 0 the platform stays put and only
        /// the player's rectangle is moved, which is why the player's LastMoveCollisionReposition
        /// is read. Only the first touching platform is handled each frame.
        /// </summary>
        private void CheckPlatformCollisions()
        {
            // used to prevent ways to let the player skip the climb state through momentum after the climb state is over (several collision events per runthrough)
            bool skipCheck = false;

            // If we're not hanging or climing
            if (PlayerEntity.ActionStatus != Monk.MonkActionStatus.Hanging && PlayerEntity.ActionStatus != Monk.MonkActionStatus.Climbing)
            {
                // for each platform in the list
                for (int i = 0; i < PlatformList.Count; i++)
                {
                    // make life easier later, don't dereference list twice
                    Platform item = PlatformList[i];
                    

                    // once movement is complete, check the player against the current platform. This step is important, because if we don't wait for both the player
                    // and platform to move, we'll see weird lag.
                    // using this function for the player seems destructive since the player is usually colliding against the platform, but because this platform list
                    // contains so many fast-moving platforms, it's neccessary so sections can't go under the player
                    if (item.Collision.CollideAgainstMove(PlayerEntity.Collision, 1, 0))
                    {
                        // if we're hitting the platform's side
                        if (PlayerEntity.Collision.LastMoveCollisionReposition.X < 0)
                        {
                            // A negative X push means the player ran into the platform's side
                            // instead of landing on it, and that becomes a ledge hang.
                            PlayerEntity.ActionStatus = Monk.MonkActionStatus.Hanging;
                            HangingPlatform = item;

                            // if we're dashing or sliding, 0 speeds
                            if (PlayerEntity.IsDashing)
                            {
                                PlayerEntity.IsDashing = false;
                                // dashing allows the player to cross over platforms without so much looping around trouble
                                PreClimbSpeed = PreDashSpeed;
                            }
                            else if (PlayerEntity.IsSliding)
                            {
                                PlayerEntity.IsSliding = false;
                                PreClimbSpeed = PreSlideSpeed;
                            }
                            else
                            {
                                PreClimbSpeed = mSpeedManager.CurrentVelocity;
                            }
                            // The hang lasts 2 s. The player is then snapped near the top edge:
                            // with platform Y 10 and ScaleY 5 (top at 15) and player ScaleY 4, the
                            // player's Y is 14.
                            HangTime = DefaultHangTime;

                            // can't hang at low at all
                            PlayerEntity.Y = item.Y + item.Collision.ScaleY - PlayerEntity.Collision.ScaleY + 3;

                            // just in case
                            PlayerEntity.YAcceleration = 0;
                            PlayerEntity.YVelocity = 0;

                            // set the platform the player is colliding with so it can get updated later
                            PlayerEntity.PlatformCollidedWith = item;

                            // The world stops scrolling while the player hangs.
                            SpeedManager.Instance.SetCurrentAcceleration(0);
                            SpeedManager.Instance.SetCurrentVelocity(0);

                        }
                        // just your regular platform collision
                        else
                        {
                            // A dead player who lands keeps the Dead status.
                            if (PlayerEntity.ActionStatus != Monk.MonkActionStatus.Dead)
                            {
                                PlayerEntity.ActionStatus = Monk.MonkActionStatus.Jogging;
                            }
                            //reset jump and acceleration, no vertical
                            PlayerEntity.IsDoubleJumping = false;
                            PlayerEntity.YAcceleration = Gravity;
                            PlayerEntity.YVelocity = 0;

                            // if the player is landing from something other than jogging and isn't dead
                            if (PlayerEntity.LastActionStatus != Monk.MonkActionStatus.Jogging && PlayerEntity.ActionStatus != Monk.MonkActionStatus.Dead)
                            {
                                // some smoke pour to signify the drop in platforms
                                BackgroundManager.Instance.GenerateJumpSmoke(PlayerEntity.X, PlayerEntity.Y);
                            }
                        }
                        // reset the player's abilities
                        ResetAbilities();

                        // we don't need more, and it stops weird player carryover
                        skipCheck = true;
                        break;
                    }

                }

                // if we're in the middle of a jump instad of on a platform then we want current action status to be inAir to remove jump from effect, switch status back to jogging
                // Two conditions achieved:
                // 1: Player doesn't leave air state upon passing over the max height to start falling later
                // 2: A player who has fallen and is in the air state can't also double jump. 
                if (skipCheck == false && PlayerEntity.ActionStatus != Monk.MonkActionStatus.Dead && PlayerEntity.ActionStatus != Monk.MonkActionStatus.Diving && PlayerEntity.ActionStatus != Monk.MonkActionStatus.Jumping)
                {
                    // With no platform touched this frame, any status other than Dead, Diving or
                    // Jumping becomes InAir, so walking off an edge counts as airborne and allows
                    // a dive.
                    PlayerEntity.ActionStatus = Monk.MonkActionStatus.InAir;
                }
            }
            else if (PlayerEntity.ActionStatus == Monk.MonkActionStatus.Hanging)
            {
                // After DefaultHangTime, input turns off and gravity returns, so the player drops.
                // CheckForGameOver then kills the player below the screen.
                HangTime -= TimeManager.LastSecondDifference;
                if (HangTime < 0)
                {
                    AcceptInput = false;
                    PlayerEntity.YAcceleration = Gravity;
                }
            }
        }

        // seperate for use in multiple collision events per frame - after stuff moves around, we need to make sure the player doesn't collide with anything else
        private void CheckEnemyCollisions()
        {
            // for each enemy
            for (int i = 0; i < EnemyList.Count; i++)
            {
                Enemy item = EnemyList[i];

                // The checks compare exact types, so any other Enemy type falls through to the
                // last branch and kills the player.
                if (PlayerEntity.Collision.CollideAgainst(item.Collision))
                {
                    // A DashEnemy falls only to a dash, a DiveEnemy to a dive or a slide, and a
                    // BirdEnemy to a dash. Each kill re-arms dash and double jump.
                    if (item.GetType() == typeof(Entities.DashEnemy) && PlayerEntity.IsDashing)
                    {
                        // basic multiplier boost addition
                        mScoreManager.AddMultiplier(DashEnemy.PointValue, item.X, item.Y);
                      
                        ResetAbilities();
                        item.Destroy();

                    }
                    else if (item.GetType() == typeof(Entities.DiveEnemy) && PlayerEntity.ActionStatus == Monk.MonkActionStatus.Diving)
                    {
                        // basic multiplier boost addition
                        mScoreManager.AddMultiplier(DiveEnemy.PointValue, item.X, item.Y);
                        ResetAbilities();
                        item.Destroy();
                    }
                    else if (item.GetType() == typeof(Entities.DiveEnemy) && PlayerEntity.IsSliding)
                    {
                        // basic multiplier boost addition
                        mScoreManager.AddMultiplier(DiveEnemy.PointValue, item.X, item.Y);
                        ResetAbilities();
                        item.Destroy();
                    }
                    else if (item.GetType() == typeof(Entities.BirdEnemy) && PlayerEntity.IsDashing)
                    {
                        // basic multiplier boost addition
                        mScoreManager.AddMultiplier(BirdEnemy.PointValue, item.X, item.Y);
                        ResetAbilities();
                        item.Destroy();
                    }
                    else if (item.GetType() == typeof(Entities.BirdEnemy))
                    {
                        // Try to cast as a BirdEnemy, so we can control special cases as a BirdEnemy not just as an Enemy
                        BirdEnemy kissingBee = (BirdEnemy)item;
                        // Birds never kill: without a dash or a jump press the player passes
                        // through them.
                        if (PlayerEntity.IsDashing)
                        {
                            ResetAbilities();
                            kissingBee.Destroy();
                        }
                        else if (InputManager.Keyboard.KeyPushed(Keys.W) || InputManager.Xbox360GamePads[mGlobalData.ActiveControllerIndex].ButtonPushed(Xbox360GamePad.Button.A))
                        {
                            // Birds have a special case where they're destroyed if the Diveenemy jumps into them. I'm sharing this effect with their kissing ability, no one will ever be the wiser
                            if (kissingBee.YVelocity == 0)
                            {
                                // Only a resting bird (YVelocity 0) can be pushed, so each push
                                // scores KissPoints once until the bird settles again.
                                mScoreManager.AddMultiplier(BirdEnemy.KissPoints, item.X, item.Y);

                                // give it a little actual height, or else it often falls through the platforms and has to suplex itself on
                                kissingBee.YBeforePush = kissingBee.Y;
                                // high enough to register as such, but not so high that it can reach the player's previous altitude and switch his jump cancel flag
                                kissingBee.YVelocity = -50;
                                // With YVelocity -50 and YAcceleration +150, the bird moves down
                                // for 1/3 s, about 8.3 units, and then rises.
                                kissingBee.YAcceleration = -Gravity;

                                ResetAbilities();
                            }
                        }
                    }
                    else if (PlayerEntity.ActionStatus != Monk.MonkActionStatus.Dead)
                    {
                        // Any other contact kills the player; a player who is already dead is not
                        // killed again.
                        item.VisibleRepresentation.Animate = true;

                        KillPlayer();
                    }
                }
            }
        }

        // In the old version of the monk game, the gameover condition was managed by a warnign manager. In singlethreadstandard it's not on
        // a separate thread, but the warning manager still runs 50 times with each call to it's activity. With the player on FRB engine 5.0
        // it's not sensible to invoke a warning manager for this entire repo just to get the gameover state (it really just starts a timer)
        // so we just get it ourselves.

        // Then also we get high score stuff
        private void CheckForGameOver()
        {
            // This is the where the player dies if the player falls off the map. Once it's happened, a timer is set in KillPlayer()
            // the timer is checked in the if statement below, and when it goes off we get the scores and go to gameover

            // only change the state once until all gameover stuff done to clean up
            if ( GameStarted == true && PlayerEntity.Y < SpriteManager.Camera.AbsoluteBottomYEdgeAt(PlayerEntity.Z) && PlayerEntity.ActionStatus != Monk.MonkActionStatus.Dead)
            {
                // A fall kills the player only after GameStarted, once Y is below the camera's
                // bottom edge at the player's Z. Any dash or slide is stopped first.
                if (PlayerEntity.IsDashing)
                {
                    StopDash();
                }
                if (PlayerEntity.IsSliding)
                {
                    StopSlide();
                }
                KillPlayer();
            }


            // game over countdown before shifting over to game over cutscene
            // GameoverScreen handles reading yet, so this just handles numbers, better to split up file io in GameoverScreen.
            if (TimeDied != 0 && TimeManager.SecondsSince(TimeDied) > TimeToFadeSound && !GlobalData.Instance.HighScoresShowing)
            {
                // The game over popup opens 3 s (TimeToFadeSound) after death. HighScoresShowing
                // keeps it from loading again on later frames. The score is copied to GlobalData
                // before the popup is loaded.
                ScoreDisplay.Alpha = 0;
                ScoreDisplay.AlphaRate = 0;

                ScoreBackground.Alpha = 0;
                ScoreBackground.AlphaRate = 0;

                MultiplierDisplay.Alpha = 0;
                MultiplierDisplay.AlphaRate = 0;

                mGlobalData.PlayerScore = mScoreManager.CurrentPlayerScore;

                this.LoadPopup(typeof(GameOverScreen).FullName, false);

                GlobalData.Instance.HighScoresShowing = true;
            }
        }

        /// <summary>
        /// A dash takes precedence, so when both flags are set only the dash timer runs.
        /// SpeedManager.Activity runs only when neither a dash nor a slide is active.
        /// </summary>
        private void UpdateDashAndSlide()
        {
            // if dashing, decrement the dash timer.
            if (PlayerEntity.IsDashing)
            {
                DashTime -= TimeManager.LastSecondDifference;
                // The test is "< 0", so a dash lasts at least DefaultDashTime and may overshoot by
                // up to one frame.
                if (DashTime < 0)
                {
                    StopDash();
                }
            }
            // if Slidinging, decrement the Slide timer.
            else if (PlayerEntity.IsSliding)
            {
                SlideTime -= TimeManager.LastSecondDifference;
                if (SlideTime < 0)
                {
                    StopSlide();
                }
            }
            // Original version seperated mGameMonk.CurrentAcceleration and a GameSpeed value. Didn't seem useful, so I made one acceleration that wasn't in toml and let SpeedManager
            // handle player position and camera position.
            else
            {
                mSpeedManager.Activity();
            }
        }

        private void UpdateClimbing()
        {
            //check for climbing - in the toml slide animation may be implemented such that it is used to climb, but I think this makes it more readable and is prob more forgiving.

            if (PlayerEntity.ActionStatus == Monk.MonkActionStatus.Climbing && PlayerEntity.VisibleRepresentation.CurrentFrameIndex == 3)
            {
                // The climb finishes when the animation reaches frame 3. The player's left edge is
                // put on the platform's left edge and its bottom on the platform's top. For
                // example, platform X 100 with ScaleX 20 and player ScaleX 2 gives X 82.
                PlayerEntity.X = (HangingPlatform.X - HangingPlatform.Collision.ScaleX) + PlayerEntity.Collision.ScaleX;
                PlayerEntity.Y = HangingPlatform.Y + HangingPlatform.Collision.ScaleY + PlayerEntity.Collision.ScaleY;

                PlayerEntity.YAcceleration = Gravity;
                PlayerEntity.YVelocity = 0;

                // Manually fix the player's speed back to normal once we climb up
                SpeedManager.Instance.SetCurrentAcceleration( - Monk.Acceleration);
                // The speed saved when the hang began is restored.
                SpeedManager.Instance.SetCurrentVelocity(PreClimbSpeed);

                // Because we climb in an animation that we want to complete before the player does anything again, we alow the climb to cancel into a dash or a slide
                PlayerEntity.ActionStatus = Monk.MonkActionStatus.Jogging;

                // The queued dash or slide starts after the speed is restored, so it saves
                // PreClimbSpeed as its base speed.
                if (mClimbingModifier == ClimbingModifier.ClimbDash)
                {
                    StartDash();
                }
                else if (mClimbingModifier == ClimbingModifier.ClimbSlide)
                {
                    StartSlide();
                }

                mClimbingModifier = ClimbingModifier.None;
            }
        }

        // done to get player input from another controller - detect which controller the player is using.
        private void CheckActiveController()
        {
            // Xbox360GamePads[i] in parentheses indexes 4 possible GamePads in FlatRedBall
            for (int i = 0; i <= 3; i++)
            {
                // if the next player to push a button is gamepad 1-4
                if (InputManager.Xbox360GamePads[i].AnyButtonPushed())
                {
                    // this will be where we send the controller index to check from
                    mGlobalData.ActiveControllerIndex = i;

                    // The first gamepad with a button pushed this frame wins, lowest index first,
                    // and the search stops there.
                    PlayerIndex pi;
                    if (i == 0)
                    {
                        pi = PlayerIndex.One;
                    }
                    else if (i == 1)
                    {
                        pi = PlayerIndex.Two;
                    }
                    else if (i == 2)
                    {
                        pi = PlayerIndex.Three;
                    }
                    else if (i == 3)
                    {
                        pi = PlayerIndex.Four;
                    }
                    else
                    {
                        throw new Exception("index out of range.");
                    }

                    // now create a gamer profile in globals, so other places can do things like pull up achievements and use stuff
                    mGlobalData.GamerProfile = Gamer.SignedInGamers[pi];

                    // SignedInGamers gives null when no profile is signed in on that controller.
                    if (mGlobalData.GamerProfile != null)
                    {
                        // apparently now it's gamercard, not screenname
                        mGlobalData.LastNameInput = mGlobalData.GamerProfile.Gamertag;
                        // good, high five us.
                        mGlobalData.ControllerSelected = true;

                        // Just incase game gesture controls are off
                        mGlobalData.IsPaused = false;
                    }
                    else
                    {
                        // This opens the sign-in guide with one pane, not limited to online
                        // profiles, and pauses the game. ControllerSelected stays false, so the
                        // next button press tries again.
                        Guide.ShowSignIn(1, false);
                        mGlobalData.IsPaused = true;
                    }

                    // we can just return after we check a player as being signed in
                    return;
                }
            }
        }
        
        /// Handles the updating logic if the game level is a trial. Locks the Title when
        /// the 30 second time target is up
        private void UpdateTrialMode()
        {
            // only check for the lock state as long as the player is in danger of losing
            // offers the player hope to see their death before the trial lockdown
            if (mGlobalData.VisibleScreen == GlobalData.VisibleScreenState.GameScreen && this.PlayerEntity.ActionStatus != Monk.MonkActionStatus.Dead)
            {
                
                // Time counts only while the game screen is showing and the player is alive. Once
                // more than TrialTimeMax (30 s) has been played, TimesUpPleaseBuyScreen is loaded.
                if (this.TrialTimePlayed > this.TrialTimeMax)
                {
                    LoadPopup(typeof(TimesUpPleaseBuyScreen).FullName, false);
                }  
                //incremental value!
                else
                {
                    this.TrialTimePlayed += TimeManager.LastSecondDifference;
                }
            }
        }

        /// <summary>
        /// Triggers the player Dead state, disables any player-only input, and sets up an expectation of a GameOver
        /// </summary>
        private void KillPlayer()
        {
            // KillPlayer turns off input, ends any dash or slide and starts the game over
            // countdown through TimeDied. FadeVolume then fades the music.
            this.AcceptInput = false;
            this.StopDash();
            this.StopSlide();
            this.TimeDied = TimeManager.CurrentTime;

            // StopDash and StopSlide above restore saved speeds, so the speed is zeroed only after
            // them.
            mSpeedManager.SetCurrentAcceleration(0);
            mSpeedManager.SetCurrentVelocity(0);

            PlayerEntity.ActionStatus = Monk.MonkActionStatus.Dead;
            mMusicManager.FadeVolume = true;
        }
    }
}
