/*
 * Runs the game screen's lifecycle. Initialize loads shared entity content and two scene files,
 * builds every entity, list, text and shape, applies default values through PostInitialize, and
 * then runs the base initialization. If asked, it then calls AddToManagers, which binds the spawn
 * factories to their lists, puts objects into the engine through AddToManagersBottomUp, and only
 * then runs CustomInitialize. Each frame, Activity ticks the entities unless the screen is paused,
 * runs the base screen and CustomActivity, and then manages the scenes. Destroy tears things down
 * in roughly the reverse order and finishes with CustomDestroy.
 */
using FlatRedBall;
using FlatRedBall.Graphics;
using FlatRedBall.ManagedSpriteGroups;
using FlatRedBall.Math;
using FlatRedBall.Math.Geometry;
using mm.Entities;
using mm.Factories;

namespace mm.Screens
{
    public partial class GameScreen : Screen
    {
        /// <summary>
        /// MmTitle and ScoreBackground have no constructor. In Initialize they are looked up by
        /// name inside these two scenes, so they exist only after the scenes have loaded.
        /// </summary>
        private Scene TitleImage;
        private Scene ScoreBackgroundFile;

        private Monk PlayerEntity;
        private PositionedObjectList<Platform> PlatformList;
        private PositionedObjectList<Enemy> EnemyList;
        /// <summary>
        /// This starts as its own Platform, but CheckPlatformCollisions replaces the reference with
        /// whichever platform the player grabs. UpdateClimbing then reads its position and
        /// collision scale to place the player on top.
        /// </summary>
        private Platform HangingPlatform;
        /// <summary>
        /// Both ScoreSign lists are given to ScoreSignFactory in AddToManagers. Only ScoreSignList
        /// is passed to ScoreManager in CustomInitialize.
        /// </summary>
        private PositionedObjectList<ScoreSign> ScoreSigns;
        private PositionedObjectList<ScoreSign> ScoreSignList;
        private Text ScoreDisplay;
        private PositionedObjectList<TutorialMonk> TutorialMonkList;
        private PositionedObjectList<TutorialSign> TutorialSignList;
        private Text VelocityDisplay;
        private StartPromptSign StartPrompt;
        private Sprite MmTitle;
        private Text MultiplierDisplay;
        private Button InstructionsButton;
        private PositionedObjectList<TutorialArrow> TutorialArrowList;
        private SpriteFrame ScoreBackground;
        /// <summary>
        /// InitializeGameDisplays hides this rectangle, attaches it to the camera and scales it to
        /// 85% of the camera's visible edges at Z 50.
        /// </summary>
        private AxisAlignedRectangle TitleSafeArea;
        private Button ExitButton;
        private Button StartButton;
        private Button CreditsButton;

        public GameScreen()
            : base("GameScreen")
        {
        }

        public override void Initialize(bool addToManagers)
        {
            // Static content for Monk, Platform, StartPromptSign and Button is loaded before any
            // of those constructors run below.
            LoadStaticContent(ContentManagerName);

            FlatRedBallServices.IsLoaded<Scene>("content/screens/gamescreen/titleimage.scnx", ContentManagerName);
            TitleImage = FlatRedBallServices.Load<Scene>("content/screens/gamescreen/titleimage.scnx", ContentManagerName);
            FlatRedBallServices.IsLoaded<Scene>("content/screens/gamescreen/scorebackgroundfile.scnx", ContentManagerName);
            ScoreBackgroundFile = FlatRedBallServices.Load<Scene>("content/screens/gamescreen/scorebackgroundfile.scnx", ContentManagerName);

            // Entities are built here, but they only join the engine's managers in
            // AddToManagersBottomUp.
            PlayerEntity = new Monk(ContentManagerName, false);
            PlayerEntity.Name = "PlayerEntity";
            PlatformList = new PositionedObjectList<Platform>();
            EnemyList = new PositionedObjectList<Enemy>();
            HangingPlatform = new Platform(ContentManagerName, false);
            HangingPlatform.Name = "HangingPlatform";
            ScoreSigns = new PositionedObjectList<ScoreSign>();
            ScoreSignList = new PositionedObjectList<ScoreSign>();
            ScoreDisplay = new Text();
            TutorialMonkList = new PositionedObjectList<TutorialMonk>();
            TutorialSignList = new PositionedObjectList<TutorialSign>();
            VelocityDisplay = new Text();
            StartPrompt = new StartPromptSign(ContentManagerName, false);
            StartPrompt.Name = "StartPrompt";
            MmTitle = TitleImage.Sprites.FindByName("title1");
            MultiplierDisplay = new Text();
            InstructionsButton = new Button(ContentManagerName, false);
            InstructionsButton.Name = "InstructionsButton";
            TutorialArrowList = new PositionedObjectList<TutorialArrow>();
            ScoreBackground = ScoreBackgroundFile.SpriteFrames.FindByName("scorebackground1");
            TitleSafeArea = new AxisAlignedRectangle();
            ExitButton = new Button(ContentManagerName, false);
            ExitButton.Name = "ExitButton";
            StartButton = new Button(ContentManagerName, false);
            StartButton.Name = "StartButton";
            CreditsButton = new Button(ContentManagerName, false);
            CreditsButton.Name = "CreditsButton";

            // Defaults are applied before AddToManagers reaches CustomInitialize, so custom setup
            // can override them. For example, AcceptInput is set true here and then turned false
            // by InitializeScreenStart.
            PostInitialize();
            base.Initialize(addToManagers);
            // When addToManagers is false, the caller must call AddToManagers later. Until then
            // the factories have no lists and CustomInitialize never runs.
            if (addToManagers)
            {
                AddToManagers();
            }
        }

        public override void AddToManagers()
        {
            // Binding each factory to a list makes spawned objects land in the lists that
            // Activity, Destroy and the collision checks walk. The bird, dash and dive factories
            // all share EnemyList, which is why CheckEnemyCollisions tells the enemies apart with
            // GetType.
            PlatformFactory.Initialize(PlatformList, ContentManagerName);
            BirdEnemyFactory.Initialize(EnemyList, ContentManagerName);
            DashEnemyFactory.Initialize(EnemyList, ContentManagerName);
            DiveEnemyFactory.Initialize(EnemyList, ContentManagerName);
            ScoreSignFactory.Initialize(ScoreSigns, ContentManagerName);
            ScoreSignFactory.Initialize(ScoreSignList, ContentManagerName);
            DashTutorialFactory.Initialize(TutorialMonkList, ContentManagerName);
            TutorialSignFactory.Initialize(TutorialSignList, ContentManagerName);
            TutorialArrowFactory.Initialize(TutorialArrowList, ContentManagerName);
            // CustomInitialize must come after the objects are added, because it positions MmTitle
            // and the buttons and attaches the displays to the camera.
            AddToManagersBottomUp();
            CustomInitialize();
        }

        public override void Activity(bool firstTimeCalled)
        {
            // While paused, only the per-entity updates stop. The base activity, CustomActivity
            // and scene management below still run.
            if (!IsPaused)
            {
                PlayerEntity.Activity();
                // Each loop walks backward and rechecks the index because an entity's Activity may
                // remove items from its list. With Count 5, if item 4 removes items 3 and 4, Count
                // drops to 3, so i = 3 fails the check and is skipped instead of going out of
                // range.
                for (int i = PlatformList.Count - 1; i > -1; i--)
                {
                    if (i < PlatformList.Count)
                    {
                        PlatformList[i].Activity();
                    }
                }
                for (int i = EnemyList.Count - 1; i > -1; i--)
                {
                    if (i < EnemyList.Count)
                    {
                        EnemyList[i].Activity();
                    }
                }
                HangingPlatform.Activity();
                for (int i = ScoreSigns.Count - 1; i > -1; i--)
                {
                    if (i < ScoreSigns.Count)
                    {
                        ScoreSigns[i].Activity();
                    }
                }
                for (int i = ScoreSignList.Count - 1; i > -1; i--)
                {
                    if (i < ScoreSignList.Count)
                    {
                        ScoreSignList[i].Activity();
                    }
                }
                for (int i = TutorialMonkList.Count - 1; i > -1; i--)
                {
                    if (i < TutorialMonkList.Count)
                    {
                        TutorialMonkList[i].Activity();
                    }
                }
                for (int i = TutorialSignList.Count - 1; i > -1; i--)
                {
                    if (i < TutorialSignList.Count)
                    {
                        TutorialSignList[i].Activity();
                    }
                }
                StartPrompt.Activity();
                InstructionsButton.Activity();
                for (int i = TutorialArrowList.Count - 1; i > -1; i--)
                {
                    if (i < TutorialArrowList.Count)
                    {
                        TutorialArrowList[i].Activity();
                    }
                }
                ExitButton.Activity();
                StartButton.Activity();
                CreditsButton.Activity();
            }

            base.Activity(firstTimeCalled);
            // IsActivityFinished can be set inside CustomActivity, for example by
            // ScreenStartupChecks choosing PleasePurchaseGameScreen. From the next frame on,
            // custom logic stops.
            if (!IsActivityFinished)
            {
                CustomActivity(firstTimeCalled);
            }

            // Scenes are managed every frame, even while the entity updates above are paused.
            TitleImage.ManageAll();
            ScoreBackgroundFile.ManageAll();
        }

        public override void Destroy()
        {
            PlatformFactory.Destroy();
            BirdEnemyFactory.Destroy();
            DashEnemyFactory.Destroy();
            DiveEnemyFactory.Destroy();
            ScoreSignFactory.Destroy();
            ScoreSignFactory.Destroy();
            DashTutorialFactory.Destroy();
            TutorialSignFactory.Destroy();
            TutorialArrowFactory.Destroy();

            TitleImage.RemoveFromManagers(ContentManagerName != "Global");
            ScoreBackgroundFile.RemoveFromManagers(ContentManagerName != "Global");

            if (PlayerEntity != null)
            {
                PlayerEntity.Destroy();
            }
            // ResetScreen empties PlatformList by destroying PlatformList.Last until Count is 0,
            // so Platform.Destroy removes the platform from its list. Walking from the end keeps
            // each remaining index valid as the lists shrink.
            for (int i = PlatformList.Count - 1; i > -1; i--)
            {
                PlatformList[i].Destroy();
            }
            for (int i = EnemyList.Count - 1; i > -1; i--)
            {
                EnemyList[i].Destroy();
            }
            if (HangingPlatform != null)
            {
                HangingPlatform.Destroy();
            }
            for (int i = ScoreSigns.Count - 1; i > -1; i--)
            {
                ScoreSigns[i].Destroy();
            }
            for (int i = ScoreSignList.Count - 1; i > -1; i--)
            {
                ScoreSignList[i].Destroy();
            }
            // Text and shape objects have no Destroy of their own. They are removed from
            // TextManager or ShapeManager instead.
            if (ScoreDisplay != null)
            {
                TextManager.RemoveText(ScoreDisplay);
            }
            for (int i = TutorialMonkList.Count - 1; i > -1; i--)
            {
                TutorialMonkList[i].Destroy();
            }
            for (int i = TutorialSignList.Count - 1; i > -1; i--)
            {
                TutorialSignList[i].Destroy();
            }
            if (VelocityDisplay != null)
            {
                TextManager.RemoveText(VelocityDisplay);
            }
            if (StartPrompt != null)
            {
                StartPrompt.Destroy();
            }
            if (MultiplierDisplay != null)
            {
                TextManager.RemoveText(MultiplierDisplay);
            }
            if (InstructionsButton != null)
            {
                InstructionsButton.Destroy();
            }
            for (int i = TutorialArrowList.Count - 1; i > -1; i--)
            {
                TutorialArrowList[i].Destroy();
            }
            if (TitleSafeArea != null)
            {
                ShapeManager.Remove(TitleSafeArea);
            }
            if (ExitButton != null)
            {
                ExitButton.Destroy();
            }
            if (StartButton != null)
            {
                StartButton.Destroy();
            }
            if (CreditsButton != null)
            {
                CreditsButton.Destroy();
            }

            // CustomDestroy runs after the base teardown, so the singleton managers are destroyed
            // and the speeds zeroed only once the screen's own objects are gone.
            base.Destroy();

            CustomDestroy();
        }

        public virtual void PostInitialize()
        {
            // These repeat the field initializers from the other half of the class. Every
            // Initialize therefore starts from the same values, even if a previous run changed
            // them.
            MonkSpeed = 20f;
            ButtonDownCheckInterval = 0.07f;
            LastButtonDownCheck = 0f;
            MaxJumpBoosts = 4;
            NumJumpBoosted = 0;
            GameSpeed = 0f;
            PreDashSpeed = 0f;
            DashTime = 0f;
            DefaultDashTime = 0.2f;
            IsInAir = false;
            PreClimbSpeed = 0f;
            DefaultHangTime = 2f;
            HangTime = 0f;
            AcceptInput = true;
            TimeDied = 0d;
            PlayerReady = false;
            InitialCameraPosition = 0f;
            TimeToFadeSound = 3f;
            SlideTime = 0f;
            DefaultSlideTime = 0.2f;
            PreSlideSpeed = 0f;
            InstructionsShowing = false;
            TrialTimeMax = 30f;
            TrialTimePlayed = 0f;
        }

        public virtual void AddToManagersBottomUp()
        {
            // Store the camera so objects are added relative to a neutral camera, then restore it
            float oldRotationX = SpriteManager.Camera.RotationX;
            float oldRotationY = SpriteManager.Camera.RotationY;
            float oldRotationZ = SpriteManager.Camera.RotationZ;
            float oldX = SpriteManager.Camera.X;
            float oldY = SpriteManager.Camera.Y;
            float oldZ = SpriteManager.Camera.Z;

            // The camera is parked at the origin, 40 units out, with no rotation, while objects
            // are added. CustomInitialize later moves it to Z 200 and to the player's X plus 75.
            SpriteManager.Camera.X = 0f;
            SpriteManager.Camera.Y = 0f;
            SpriteManager.Camera.Z = 40f;
            SpriteManager.Camera.RotationX = 0f;
            SpriteManager.Camera.RotationY = 0f;
            SpriteManager.Camera.RotationZ = 0f;

            TitleImage.AddToManagers(mLayer);
            ScoreBackgroundFile.AddToManagers(mLayer);
            PlayerEntity.AddToManagers(mLayer);
            TextManager.AddText(ScoreDisplay);
            TextManager.AddText(VelocityDisplay);
            // VelocityDisplay is attached to the camera only if nothing parents it yet, so an
            // earlier attachment is left in place.
            if (VelocityDisplay.Parent == null)
            {
                VelocityDisplay.AttachTo(SpriteManager.Camera, true);
            }
            StartPrompt.AddToManagers(mLayer);
            TextManager.AddText(MultiplierDisplay);
            InstructionsButton.AddToManagers(mLayer);
            ShapeManager.AddAxisAlignedRectangle(TitleSafeArea);
            ExitButton.AddToManagers(mLayer);
            StartButton.AddToManagers(mLayer);
            CreditsButton.AddToManagers(mLayer);

            // The saved camera position and rotation must be restored after every add above.
            // Otherwise the camera would be left at the neutral pose.
            SpriteManager.Camera.X = oldX;
            SpriteManager.Camera.Y = oldY;
            SpriteManager.Camera.Z = oldZ;
            SpriteManager.Camera.RotationX = oldRotationX;
            SpriteManager.Camera.RotationY = oldRotationY;
            SpriteManager.Camera.RotationZ = oldRotationZ;
        }

        /// <summary>
        /// Forwards the manual-update conversion to both scenes, every single entity, each element
        /// of every list, and the three text displays.
        /// </summary>
        public virtual void ConvertToManuallyUpdated()
        {
            TitleImage.ConvertToManuallyUpdated();
            ScoreBackgroundFile.ConvertToManuallyUpdated();
            PlayerEntity.ConvertToManuallyUpdated();
            for (int i = 0; i < PlatformList.Count; i++)
            {
                PlatformList[i].ConvertToManuallyUpdated();
            }
            for (int i = 0; i < EnemyList.Count; i++)
            {
                EnemyList[i].ConvertToManuallyUpdated();
            }
            for (int i = 0; i < ScoreSigns.Count; i++)
            {
                ScoreSigns[i].ConvertToManuallyUpdated();
            }
            for (int i = 0; i < ScoreSignList.Count; i++)
            {
                ScoreSignList[i].ConvertToManuallyUpdated();
            }
            TextManager.ConvertToManuallyUpdated(ScoreDisplay);
            for (int i = 0; i < TutorialMonkList.Count; i++)
            {
                TutorialMonkList[i].ConvertToManuallyUpdated();
            }
            for (int i = 0; i < TutorialSignList.Count; i++)
            {
                TutorialSignList[i].ConvertToManuallyUpdated();
            }
            TextManager.ConvertToManuallyUpdated(VelocityDisplay);
            StartPrompt.ConvertToManuallyUpdated();
            TextManager.ConvertToManuallyUpdated(MultiplierDisplay);
            InstructionsButton.ConvertToManuallyUpdated();
            for (int i = 0; i < TutorialArrowList.Count; i++)
            {
                TutorialArrowList[i].ConvertToManuallyUpdated();
            }
            ExitButton.ConvertToManuallyUpdated();
            StartButton.ConvertToManuallyUpdated();
            CreditsButton.ConvertToManuallyUpdated();
        }

        /// <summary>
        /// This is static, so content can be loaded before a GameScreen instance exists.
        /// CustomLoadStaticContent loads Monk, Platform and Button again, along with the enemy and
        /// background piece types.
        /// </summary>
        public static void LoadStaticContent(string contentManagerName)
        {
            Monk.LoadStaticContent(contentManagerName);
            Platform.LoadStaticContent(contentManagerName);
            StartPromptSign.LoadStaticContent(contentManagerName);
            Button.LoadStaticContent(contentManagerName);
            CustomLoadStaticContent(contentManagerName);
        }

        /// <summary>
        /// Only the two scene names are recognized. Any other name, such as "PlayerEntity", returns
        /// null.
        /// </summary>
        private object GetMember(string memberName)
        {
            switch (memberName)
            {
                case "TitleImage":
                    return TitleImage;
                case "ScoreBackgroundFile":
                    return ScoreBackgroundFile;
            }
            return null;
        }
    }
}
