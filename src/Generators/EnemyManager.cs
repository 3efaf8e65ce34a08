/*
 * Spawns and tracks enemies for a scrolling level. Activity runs two phases while the level is
 * moving. The first is a timed tutorial phase that introduces each enemy type at fixed delays.
 * After it comes a general phase with separate platform and sky spawn timers whose intervals
 * shrink over time. Platform enemies are placed on the last platform in the shared list and sky
 * enemies near it, each retried at random positions until they overlap nothing. An enemy that
 * cannot be placed is destroyed, and new enemies copy SpeedManager's current velocity and
 * acceleration. Initialize must run before Activity, because it supplies the platform list that
 * every generator reads.
 */
using System;
using System.Linq;
using mm.Entities;
using FlatRedBall.Math.Geometry;
using FlatRedBall.Math;
using mm.Factories;
using FlatRedBall;

namespace mm.Generators
{
    class EnemyManager
    {
        static EnemyManager mInstance;
        /// <summary>
        /// Created lazily on first access; every caller shares this one instance and its enemy
        /// list.
        /// </summary>
        public static EnemyManager Instance
        {
            get
            {
                if (mInstance == null)
                {
                    mInstance = new EnemyManager();
                }
                return mInstance;
            }
        }

        /// <summary>
        /// Each Generate*Enemy helper adds its enemy here before placement is tried, so placement
        /// checks meet the new enemy itself in this list and skip it by reference.
        /// </summary>
        PositionedObjectList<mm.Entities.Enemy> mEnemyList = new PositionedObjectList<mm.Entities.Enemy>();
        PositionedObjectList<Platform> PlatformList;
        public PositionedObjectList<AxisAlignedRectangle> NoFlyZones =
            new PositionedObjectList<AxisAlignedRectangle>();

        /// <summary>
        /// Countdown timers in seconds; a spawn fires once a counter drops below zero, and the
        /// counter is then reset to the current rate.
        /// </summary>
        double mPlatformEnemySpawnCounter;
        double mSkyEnemySpawnCounter;
        /// <summary>
        /// Seconds of moving time before each tutorial stage unlocks; mStartGeneralSpawn ends the
        /// tutorial phase.
        /// </summary>
        float mSpawnDashers;
        float mSpawnDivers;
        float mSpawnBirds;
        float mStartGeneralSpawn;

        float mTutorialSpawnCounter;
        float mTutorialSpawnRate;
        float mPlatformEnemySpawnRate;
        float mPlatformEnemyMaxSpawnRate;
        float mPlatformEnemySpawnAcceleration;
        float mSkyEnemySpawnRate;
        float mSkyEnemyMaxSpawnRate;
        float mSkyEnemySpawnAcceleration;

        bool mFirstBirdEnemy;
        bool mFirstDiveEnemy;
        bool mFirstDashEnemy;

        /// <summary>
        /// Extra units kept clear at the platform's left edge when choosing a platform enemy's X.
        /// </summary>
        int mLeftSidePlatformBuffer;

        /// <summary>
        /// Resets every timer, rate and first-enemy flag, so calling it again restarts the tutorial
        /// sequence; it does not clear mEnemyList.
        /// </summary>
        public void Initialize(PositionedObjectList<mm.Entities.Platform> platformList)
        {
            PlatformList = platformList;
            mSpawnDashers = 2.0f;
            mSpawnDivers = 9.0f;
            mSpawnBirds = 18.0f;
            mStartGeneralSpawn = 13.0f;

            mTutorialSpawnRate = 3;
            mTutorialSpawnCounter = mTutorialSpawnRate;
            mPlatformEnemySpawnRate = 5;
            mPlatformEnemyMaxSpawnRate = 1;
            mPlatformEnemySpawnAcceleration = .15f;
            mSkyEnemySpawnRate = 3;
            mSkyEnemyMaxSpawnRate = .5f;
            mSkyEnemySpawnAcceleration = .15f;
            mPlatformEnemySpawnCounter = mPlatformEnemySpawnRate;
            mSkyEnemySpawnCounter = mSkyEnemySpawnRate;
            mFirstBirdEnemy = true;
            mFirstDiveEnemy = true;
            mFirstDashEnemy = true;
            mLeftSidePlatformBuffer = 2;
        }

        /// <summary>
        /// All timers advance only while CurrentVelocity is non-zero, so a stopped level pauses
        /// both spawning and the tutorial schedule.
        /// </summary>
        public void Activity()
        {
            //if the time until tutorial is over, generate enemies normally
            if (mStartGeneralSpawn < 0 && SpeedManager.Instance.CurrentVelocity != 0)
            {
                //if enough time has passed, spawn an enemy for each platform and sky enemy possibility
                if (mPlatformEnemySpawnCounter < 0)
                {
                    // Passing null lets GenerateEnemyForPlatform pick the type at random.
                    GenerateEnemyForPlatform(null);
                    mPlatformEnemySpawnCounter = mPlatformEnemySpawnRate;
                }
                else
                {
                    mPlatformEnemySpawnCounter -= TimeManager.SecondDifference;
                }

                if (mSkyEnemySpawnCounter < 0)
                {
                    GenerateSkyEnemy(typeof(mm.Entities.BirdEnemy));
                    mSkyEnemySpawnCounter = mSkyEnemySpawnRate;
                }
                else
                {
                    mSkyEnemySpawnCounter -= TimeManager.SecondDifference;
                }

                //decrease the time between spawns
                if (mPlatformEnemySpawnRate > mPlatformEnemyMaxSpawnRate)
                {
                    // The interval shrinks by 0.15 per second of play, so after 10 seconds the
                    // platform rate is 3.5. It stops shrinking once it reaches the maximum, which
                    // may be slightly undershot by the last frame's step.
                    mPlatformEnemySpawnRate -= TimeManager.SecondDifference * mPlatformEnemySpawnAcceleration;
                }
                if (mSkyEnemySpawnRate > mSkyEnemyMaxSpawnRate)
                {
                    mSkyEnemySpawnRate -= TimeManager.SecondDifference * mSkyEnemySpawnAcceleration;
                }
            }
            //generate the different types of enemies in order as time passes
            else if (SpeedManager.Instance.CurrentVelocity != 0)
            {
                //keep spawn counter high to prevent speedups while generating them
                mPlatformEnemySpawnCounter = mPlatformEnemySpawnRate;

                //change generation type to do a timive delay some for tutorial
                if (mTutorialSpawnCounter < 0)
                {
                    // Later stages win: once the dasher, diver and bird timers have all passed
                    // zero, the bird branch is chosen first.
                    mTutorialSpawnCounter = mTutorialSpawnRate;
                    if (mSpawnBirds < 0)
                    {
                        GenerateSkyEnemy(typeof(mm.Entities.BirdEnemy));
                    }
                    else if (mSpawnDivers < 0)
                    {
                        GenerateEnemyForPlatform(typeof(mm.Entities.DiveEnemy));
                    }
                    else if (mSpawnDashers < 0)
                    {
                        GenerateEnemyForPlatform(typeof(mm.Entities.DashEnemy));
                    }
                }
                else
                {
                    mTutorialSpawnCounter -= TimeManager.SecondDifference;
                }

                // Stage timers tick every moving frame, independently of the 3-second tutorial
                // spawn counter.
                mSpawnDashers -= FlatRedBall.TimeManager.SecondDifference;
                mSpawnDivers -= FlatRedBall.TimeManager.SecondDifference;
                mSpawnBirds -= FlatRedBall.TimeManager.SecondDifference;
                mStartGeneralSpawn -= FlatRedBall.TimeManager.SecondDifference;
            }
        }

        public void Destroy()
        {
            // Walks from the end so that, if destroying an enemy removes it from this list, the
            // remaining indices stay valid.
            for (int i = mEnemyList.Count - 1; i > -1; i--)
            {
                mEnemyList[i].Destroy();
            }
        }

        public void GenerateEnemyForPlatform(Type enemyType)
        {
            // The last entry of PlatformList is used as the rightmost platform, so the list must
            // be non-empty.
            Platform mostRightPlatform = PlatformList.Last;

            int enemyTypeChoice;

            if (enemyType == null)
            {
                // The upper bound of Random.Next is exclusive, so this yields 1 (dash) or 2
                // (dive).
                enemyTypeChoice = FlatRedBallServices.Random.Next(1, 3);
                //due to how platforms are generated, we can't spawn on divers without risking triple spikes, 
                //so remove that as a type to generate after the tutorial
            }
            else if (enemyType == typeof(mm.Entities.DashEnemy))
            {
                enemyTypeChoice = 1;
            }
            else if (enemyType == typeof(mm.Entities.DiveEnemy))
            {
                enemyTypeChoice = 2;
            }
            else
            {
                throw new Exception("Invalid enemy type");
            }

            mm.Entities.Enemy generatedEnemy;


            switch (enemyTypeChoice)
            {
                case 1:
                    generatedEnemy = GenerateDashEnemy();
                    break;
                case 2:
                    generatedEnemy = GenerateDiveEnemy();
                    break;
                default:
                    throw new Exception("Argument out of range.");
            }

            
            // ScaleY is a half-height, so this puts the enemy's bottom edge on the platform's top
            // edge; for example, platform Y 0 with ScaleY 5 and enemy ScaleY 3 gives Y 8.
            generatedEnemy.Y = mostRightPlatform.Y + mostRightPlatform.Collision.ScaleY + generatedEnemy.Collision.ScaleY;
            generatedEnemy.Z = 0;
            // For example, a platform at X 100 with ScaleX 20, an enemy ScaleX of 5 and a buffer
            // of 2 gives a range of 87 to 115. The +1 below makes that range inclusive, and the
            // platform must be wide enough that highest + 1 is not below lowest.
            int lowestPlatformX = (int)(mostRightPlatform.X - mostRightPlatform.Collision.ScaleX + generatedEnemy.Collision.ScaleX + mLeftSidePlatformBuffer);
            int highestPlatformX = (int)(mostRightPlatform.X + mostRightPlatform.Collision.ScaleX - generatedEnemy.Collision.ScaleX);


            int maxAttempts = 10;
            bool noCollision = false;
            // Tries up to 10 random X positions and stops at the first one that overlaps no other
            // enemy.
            for (int attempt = 0; attempt < maxAttempts && noCollision == false; attempt++)
            {
                generatedEnemy.X = FlatRedBallServices.Random.Next(lowestPlatformX, highestPlatformX + 1);

                // The new enemy is in the list, so the loop runs at least once and its self-match
                // falls into the else branch. Any overlap with another enemy sets the flag back to
                // false and ends the scan.
                for (int i = 0; i < mEnemyList.Count(); i++)
                {
                    mm.Entities.Enemy enemy = mEnemyList[i];
                    if (generatedEnemy.Collision.CollideAgainst(enemy.Collision) && generatedEnemy != enemy)
                    {
                        noCollision = false;
                        break;
                    }
                    else
                    {
                        noCollision = true;
                    }
                }
            }

            if (noCollision == false)
            {
                // The enemy is already in mEnemyList and has any tutorial arrows attached when it
                // is destroyed here.
                generatedEnemy.Destroy();
                return;
            }

            // Matches the level's current scroll speed, so the enemy moves with the platforms.
            generatedEnemy.XVelocity = SpeedManager.Instance.CurrentVelocity;
            generatedEnemy.XAcceleration = SpeedManager.Instance.CurrentAcceleration;

            //engineering data for future tutorial arrows
            if (generatedEnemy.GetType() == typeof(DashEnemy))
            {
                // The flags clear only after a successful placement. If the first enemy of a type
                // is dropped, the next one still gets tutorial arrows.
                if (mFirstDashEnemy == true)
                {
                    mFirstDashEnemy = false;
                }
            }
            else if (generatedEnemy.GetType() == typeof(DiveEnemy))
            {
                if (mFirstDiveEnemy == true)
                {
                    mFirstDiveEnemy = false;
                }
            }
        }

        public DashEnemy GenerateDashEnemy()
        {
            // Arrows are added while mFirstDashEnemy is still true, which is every dash enemy
            // until one is placed successfully.
            DashEnemy dashEnemy = DashEnemyFactory.CreateNew();

            mEnemyList.Add(dashEnemy);


            //Generate tutorial drops over the first of this enemy when it appears
            if (mFirstDashEnemy == true)
            {
                TutorialArrow tutorialArrow = TutorialArrowFactory.CreateNew();
                tutorialArrow.Z = 0;
                tutorialArrow.DashArrow.Visible = true;
                tutorialArrow.AttachTo(dashEnemy, false);
                tutorialArrow.RelativeY = 0;
                // Offsets the arrow left by twice its half-width, which is one full arrow width
                // from the enemy's center.
                tutorialArrow.RelativeX = -tutorialArrow.DashArrow.ScaleX * 2;
            }

            return dashEnemy;
        }

        public DiveEnemy GenerateDiveEnemy()
        {
            DiveEnemy diveEnemy = DiveEnemyFactory.CreateNew();
            mEnemyList.Add(diveEnemy);

            //Generate tutorial drops over the first of this enemy when it appears
            if (mFirstDiveEnemy == true)
            {
                TutorialArrow tutorialArrow = TutorialArrowFactory.CreateNew();
                tutorialArrow.Z = 0;
                tutorialArrow.DiveArrow.Visible = true;
                tutorialArrow.AttachTo(diveEnemy, false);
                // The dive arrow sits above and left of the enemy; the slide arrow below sits
                // level with it, one full arrow width to the left.
                tutorialArrow.RelativeY = tutorialArrow.DiveArrow.ScaleY*2;
                tutorialArrow.RelativeX = -tutorialArrow.DiveArrow.ScaleX;

                TutorialArrow tutorialArrow2 = TutorialArrowFactory.CreateNew();
                tutorialArrow2.Z = 0;
                tutorialArrow2.SlideArrow.Visible = true;
                tutorialArrow2.AttachTo(diveEnemy, false);
                tutorialArrow2.RelativeY = 0;
                tutorialArrow2.RelativeX = -tutorialArrow2.SlideArrow.ScaleX*2;
            }

            return diveEnemy;
        }

        public void GenerateSkyEnemy(Type enemyType)
        {
            int failures = 0;
            //if the generated enemy was in a bad spot for bounding, regenerate it
            bool noCollision = false;

            SkyEnemy newEnemy;
            // A null type and BirdEnemy both produce a bird; any other type throws before anything
            // is created.
            if (enemyType == null)
            {
                newEnemy = GenerateBirdEnemy();
            }
            else if (enemyType == typeof(mm.Entities.BirdEnemy))
            {
                newEnemy = GenerateBirdEnemy();
            }
            else
            {
                throw new Exception("Unsupported Enemy Type");
            }
            newEnemy.Z = 0;
            // Each rejected attempt counts as one failure, allowing at most 10 attempts.
            while (failures < 10 && noCollision == false)
            {
                noCollision = true;

                // For example, a last platform at Y -10 gives miny -35. If the camera bottom is
                // -30, miny becomes -30 plus the enemy's half-height so it spawns on screen.
                int miny = (int)PlatformList.Last.Y - 25;
                if (miny < SpriteManager.Camera.AbsoluteBottomYEdgeAt(0))
                {
                    miny = (int)SpriteManager.Camera.AbsoluteBottomYEdgeAt(0) + (int)newEnemy.Collision.ScaleY;
                }
                int maxy = (int)PlatformList.Last.Y + 75;
                if (maxy > PlatformManager.Instance.MaxPlatformY)
                {
                    maxy = (int)PlatformManager.Instance.MaxPlatformY + (int)newEnemy.Collision.ScaleY;
                }
                // Random.Next excludes the upper bound, so Y falls in [miny, maxy) and X below in
                // [minx, maxx).
                newEnemy.Y = FlatRedBallServices.Random.Next(miny, maxy);
                int minx = (int)PlatformList.Last.X - 50;
                int maxx = (int)PlatformList.Last.X + 50;
                newEnemy.X = FlatRedBallServices.Random.Next(minx, maxx);

                for (int i = 0; i < mEnemyList.Count(); i++)
                {
                    mm.Entities.Enemy enemy = mEnemyList[i];
                    // Checks existing enemies against the new enemy's buffer zone rather than its
                    // collision box, which keeps extra space between sky enemies.
                    if (enemy.Collision.CollideAgainst(newEnemy.SkyEnemyBufferZone) && enemy != newEnemy)
                    {
                        noCollision = false;
                        failures++;
                        break;
                    }
                }

                if (noCollision == true)
                {
                    for (int i = 0; i < PlatformList.Count; i++)
                    {
                        // Platform checks run only after the enemy check passes, rejecting both
                        // overlap with a platform body and overlap with its no-fly zone.
                        if (PlatformList[i].Collision.CollideAgainst(newEnemy.Collision) ||
                                PlatformList[i].NoFlyZone.CollideAgainst(newEnemy.Collision))
                        {
                            noCollision = false;
                            failures++;
                            break;
                        }
                    }
                }
            }

            //destroy the enemy if it still doesn't meet the noCollision req
            if (noCollision == false)
            {
                newEnemy.Destroy();
                return;
            }

            
            newEnemy.XVelocity = SpeedManager.Instance.CurrentVelocity;
            newEnemy.XAcceleration = SpeedManager.Instance.CurrentAcceleration;

            if (newEnemy.GetType() == typeof(BirdEnemy))
            {
                if (mFirstBirdEnemy == true)
                {
                    mFirstBirdEnemy = false;
                }
            }
        }

        public BirdEnemy GenerateBirdEnemy()
        {
            BirdEnemy birdEnemy = BirdEnemyFactory.CreateNew();

            mEnemyList.Add(birdEnemy);

            return birdEnemy;
        }

        /// <summary>
        /// New enemies copy SpeedManager's values at spawn; this overwrites XAcceleration on every
        /// tracked enemy with the given value.
        /// </summary>
        public void SetEnemyAcceleration(float acceleration)
        {
            for (int i = 0; i < mEnemyList.Count(); i++)
            {
                mm.Entities.Enemy enemy = mEnemyList[i];
                enemy.XAcceleration = acceleration;
            }
        }

        /// <summary>
        /// Overwrites XVelocity on every tracked enemy with the given value.
        /// </summary>
        public void SetEnemyVelocity(float velocity)
        {
            for (int i = 0; i < mEnemyList.Count(); i++)
            {
                mm.Entities.Enemy enemy = mEnemyList[i];
                enemy.XVelocity = velocity;
            }
        }
    }
}
