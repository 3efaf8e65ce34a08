/*
 * Generates the scrolling platforms the monk runs on and keeps at least five of them active.
 * Initialize derives vertical limits from the jump physics and the camera, places a wide starting
 * platform, then chains five random platforms. Each new platform is positioned from mLastPlatform,
 * using a random gap and height change chosen by the current speed. Activity tops the list back
 * up, and the speed setters and CheckCollision go over every active platform. A single shared
 * instance is reached through Instance.
 */
using System;
using System.Linq;
using mm.Factories;
using mm.Entities;
using mm.Screens;
using FlatRedBall;
using FlatRedBall.Content.ParticleSystems;
using FlatRedBall.Graphics.Particle;
using FlatRedBall.Math.Geometry;
using FlatRedBall.Gui;
using FlatRedBall.Localization;
using FlatRedBall.AI.Pathfinding;
using FlatRedBall.Graphics.Model;
using FlatRedBall.Math.Statistics;
using FlatRedBall.Math.Collision;
using FlatRedBall.Graphics.Animation;
using FlatRedBall.Graphics;
using FlatRedBall.Sound;
using FlatRedBall.Screens;
using FlatRedBall.Instructions;
using FlatRedBall.AI.Pathfinding;
using FlatRedBall.Utilities;
using FlatRedBall.Input;
using FlatRedBall.IO;


namespace mm.Generators
{
    public class PlatformManager
    {
        #region Fields

        /// <summary>
        /// Created lazily on the first access to Instance.
        /// </summary>
        static PlatformManager mInstance;
        FlatRedBall.Math.PositionedObjectList<Platform> mActivePlatformsList = new FlatRedBall.Math.PositionedObjectList<Platform>();
        /// <summary>
        /// Reference point for the next platform's position; null until Initialize runs.
        /// </summary>
        Platform mLastPlatform;

        float mMaxPlatformY;
        float mMinPlatformY;
        float mDistFromLastPlat;
        float mCurrentXVelocity;
        float mCurrentXAcceleration;
        float mTimeToJumpPeak;
        float mMonkJumpHeight;

        #endregion

        #region Properties

        public static PlatformManager Instance
        {
            get
            {
                if (mInstance == null)
                {
                    mInstance = new PlatformManager();
                }
                return mInstance;
            }
        }


        public Single CurrentVelocity
        {
            get { return mCurrentXVelocity; }
        }

        public Single CurrentAcceleration
        {
            get { return mCurrentXAcceleration; }
        }

        public Single MaxPlatformY
        {
            get { return mMaxPlatformY; }
        }

        public FlatRedBall.Math.PositionedObjectList<Platform> PlatformList
        {
            get { return mActivePlatformsList; }
        }


        #endregion

        #region Methods

        public void Initialize()
        {
            // Time to reach the top of a jump, t = -v / g. With an assumed jump velocity of 100
            // and gravity of -200, t is 0.5.
            mTimeToJumpPeak = (-Monk.MinJumpVelocity) / GameScreen.Gravity;
            // Peak height is v*t + g*t*t/2; the example values give 50 - 25 = 25.
            mMonkJumpHeight = (Monk.MinJumpVelocity * mTimeToJumpPeak) + (0.5f * GameScreen.Gravity * (float)System.Math.Pow(mTimeToJumpPeak, 2.0));
            // Upper bound for platform centers: 85% of the camera's half-height at Z 0, minus the
            // rise at half the jump velocity over t, minus mMinPlatHeight. A half-height of 100
            // with the example values gives 85 - 25 - 5 = 55.
            mMaxPlatformY = (SpriteManager.Camera.RelativeYEdgeAt(0f) * 0.85f) - (Monk.MinJumpVelocity / 2f) * mTimeToJumpPeak - (mMinPlatHeight );
            // The lower bound mirrors the 85% band below the center.
            mMinPlatformY = -SpriteManager.Camera.RelativeYEdgeAt(0f) * 0.85f;
            
            Platform platform = PlatformFactory.CreateNew();
            platform.Z = -0.1f;
            platform.X = 0f; platform.Y = -10;
            platform.XVelocity = SpeedManager.Instance.CurrentVelocity;
            platform.XAcceleration = SpeedManager.Instance.CurrentAcceleration;
            // ScaleX is a half-width, so the starting platform is twice as wide as the view.
            platform.Collision.ScaleX = SpriteManager.Camera.XEdge * 2;
            platform.VisualRepresentation.PixelSize = .1f;
            platform.VisualRepresentation.ScaleX = platform.Collision.ScaleX;
            mActivePlatformsList.Add(platform);
            // This platform becomes the anchor that the generated platforms chain from.
            mLastPlatform = platform;

            for (int i = 5; i > 0; i--)
            {
                GenerateNewPlatform();
            }
        }

        public void Activity()
        {
            // Adds at most one platform per call, so a shortfall of several is made up over
            // several calls.
            if (mActivePlatformsList.Count < 5)
            {
                GenerateNewPlatform();
            }
        }

        public void Destroy()
        {
            // Walks backwards so the loop still reaches every index if destroying a platform
            // removes it from this list.
            for (int i = mActivePlatformsList.Count - 1; i > -1; i--)
            {
                mActivePlatformsList[i].Destroy();
            }
        }

        void GenerateNewPlatform()
        {
            Platform platform = PlatformFactory.CreateNew();
            platform.XVelocity = SpeedManager.Instance.CurrentVelocity;
            platform.XAcceleration = SpeedManager.Instance.CurrentAcceleration;
            platform.Z = -0.1f;
            mActivePlatformsList.Add(platform);
            
            // Random.Next excludes its upper bound, so lengths run from 10 to 79.
            platform.Collision.ScaleX = FlatRedBallServices.Random.Next(mMinPlatLength, mMaxPlatLength);
            platform.VisualRepresentation.PixelSize = .06f;
            platform.VisualRepresentation.ScaleX = platform.Collision.ScaleX;
            // Supports are chosen by half-width band. Since the length never reaches 80, every
            // platform gets one, and platforms from 60 up also get one or two random details.
            if (platform.Collision.ScaleX <= 30)
            {
                SpriteManager.AddSprite(platform.PlatformSupport4);
                platform.PlatformSupport4.Visible = true;
            }
            else if (platform.Collision.ScaleX < 50)
            {
                SpriteManager.AddSprite(platform.PlatformSupport2);
                platform.PlatformSupport2.Visible = true;
            }
            else if (platform.Collision.ScaleX < 60)
            {
                SpriteManager.AddSprite(platform.PlatformSupport3);
                platform.PlatformSupport3.Visible = true;
            }
            else if (platform.Collision.ScaleX < 70)
            {
                SpriteManager.AddSprite(platform.PlatformSupport1);
                platform.PlatformSupport1.Visible = true;
                PlaceDetail(platform);
            }
            else if (platform.Collision.ScaleX < 80)
            {
                SpriteManager.AddSprite(platform.PlatformSupport1);
                platform.PlatformSupport1.Visible = true;
                PlaceDetail(platform);
                PlaceDetail(platform);
            }

            // Right edge of the previous platform, since X is the center and ScaleX the
            // half-width.
            float lastPlatformMaxX = mLastPlatform.X + mLastPlatform.Collision.ScaleX;

            int jumpLengthCategory;

            // The ratio is speed as a fraction of the monk's top speed, negated so that a leftward
            // velocity gives a positive ratio. Below 0.3 only short or medium gaps are drawn, up
            // to 0.6 any gap, and above that only medium or long gaps.
            if (-SpeedManager.Instance.CurrentVelocity / Monk.MaxVelocity < .3)
            {
                jumpLengthCategory = FlatRedBallServices.Random.Next(1, 3);
            }
            else if (-SpeedManager.Instance.CurrentVelocity / Monk.MaxVelocity >= .3 && -SpeedManager.Instance.CurrentVelocity / Monk.MaxVelocity < .6)
            {
                jumpLengthCategory = FlatRedBallServices.Random.Next(1, 4);
            }
            else
            {
                jumpLengthCategory = FlatRedBallServices.Random.Next(2, 4);
            }

            switch (jumpLengthCategory)
            {
                case 1:
                    // The gap is added to the previous right edge, then the new half-width is
                    // added, so the new left edge sits exactly the gap beyond. Example: previous X
                    // 0 and ScaleX 40 give an edge at 40; a gap of 50 and ScaleX 25 put X at 115
                    // and the left edge at 90.
                    platform.X = lastPlatformMaxX + FlatRedBallServices.Random.Next(mShortJumpMin, mMidJumpMin) + platform.Collision.ScaleX;
                    platform.JumpLength = Platform.JumpType.Short;
                    break;
                case 2:
                    platform.X = lastPlatformMaxX + FlatRedBallServices.Random.Next(mMidJumpMin, mLongJumpMin) + platform.Collision.ScaleX;
                        platform.JumpLength = Platform.JumpType.Medium;
                        break;
                case 3:
                    platform.X = lastPlatformMaxX + FlatRedBallServices.Random.Next(mLongJumpMin, mJumpDistMax) + platform.Collision.ScaleX;
                            platform.JumpLength = Platform.JumpType.Long;
                            break;
                default:
                    throw new Exception("Case out of range.");
            }

            int jumpHeightCategory;


            // A previous platform near the floor forces a climb. One at the ceiling picks category
            // 5, which matches no case below, so the switch leaves Y as it came from the factory
            // and only the clamp adjusts it.
            if (mLastPlatform.Y <= (mMinPlatformY ) + platform.Collision.ScaleY)
            {
                jumpHeightCategory = 1;
            }
            else if (mLastPlatform.Y >= mMaxPlatformY)
            {
                jumpHeightCategory = 5;
            }
            else if (platform.JumpLength == Platform.JumpType.Short)
            {
                // Short and medium gaps draw categories 1 to 4; long gaps always take category 4.
                jumpHeightCategory = FlatRedBallServices.Random.Next(1, 5);
            }
            else if (platform.JumpLength == Platform.JumpType.Medium)
            {
                jumpHeightCategory = FlatRedBallServices.Random.Next(1, 5);
            }
            else
            {
                jumpHeightCategory = 4;
            }

            switch (jumpHeightCategory)
            {
                case 1:
                    // Categories 1 and 2 rise 10 to 29 units and category 3 shifts by -10 to 9.
                    // Category 4 drops by a range whose lower end is the floor value plus this
                    // platform's half-height; with a floor of -85 and ScaleY 5, that is -80 to
                    // -11.
                    platform.Y = mLastPlatform.Y + FlatRedBallServices.Random.Next(mHighJumpMin, mHighJumpMax);
                    break;
                case 2:
                    platform.Y = mLastPlatform.Y + FlatRedBallServices.Random.Next(mHighJumpMin, mHighJumpMax);
                    break;
                case 3:
                    platform.Y = mLastPlatform.Y + FlatRedBallServices.Random.Next(mLowJumpMax, mHighJumpMin);
                    break;
                case 4:
                    platform.Y = mLastPlatform.Y + FlatRedBallServices.Random.Next((int)(mMinPlatformY ) + (int)platform.Collision.ScaleY, mLowJumpMax);
                    break;
            }

            // The clamp keeps the whole platform, not just its center, between the floor and the
            // ceiling.
            if (platform.Y < (mMinPlatformY) + platform.Collision.ScaleY)
            {
                platform.Y = (mMinPlatformY ) + platform.Collision.ScaleY;
            }
            else if (platform.Y > mMaxPlatformY - platform.Collision.ScaleY)
            {
                platform.Y = mMaxPlatformY - platform.Collision.ScaleY;
            }

            GameScreen.BreakCheck();
            platform.NoFlyZone.ScaleX = platform.Collision.ScaleX;
            // The no-fly zone matches the platform width, and its top sits 25 units above the
            // platform center while it reaches past the camera's bottom edge. Example: Y 10 and a
            // bottom edge of -100 give ScaleY 135 and RelativeY -110, spanning 35 down to -235.
            platform.NoFlyZone.ScaleY =
                platform.Y - SpriteManager.Camera.AbsoluteBottomYEdgeAt(platform.Z) + 25;
            platform.NoFlyZone.RelativeY = -platform.NoFlyZone.ScaleY + 25;
            // The next call positions its platform from this one.
            mLastPlatform = platform;
        }

        public void UpdateSpeed()
        {
            
        }

        public void SetPlatformAcceleration(Single acceleration)
        {
            // Applies to every active platform; platforms generated later take their values from
            // SpeedManager instead.
            foreach (Platform platform in mActivePlatformsList)
            {
                platform.XAcceleration = acceleration;
            }
        }


        public Single GetPlatformVelocity()
        {
            // Reads the most recent platform, so calling this before Initialize throws.
            if (mLastPlatform != null)
            {
                return mLastPlatform.XVelocity;
            }
            else
            {
                throw new Exception("There is no platform to check for Velocity.");
            }
        }

        public void SetPlatformVelocity(Single velocity)
        {
            foreach (Platform platform in mActivePlatformsList)
            {
                platform.XVelocity = velocity;
            }
        }

        public Platform CheckCollision(Monk monk)
        {
            // Returns the first colliding platform in list order, or null; any later overlapping
            // platforms are not reported.
            foreach (Platform platform in mActivePlatformsList)
            {
                if (monk.Collision.CollideAgainst(platform.Collision))
                {
                    return platform;
                }
            }
            return null;
        }

        void PlaceDetail(Platform platform)
        {
            Sprite detail;
            // Next(1, 4) yields 1 to 3, one value for each detail sprite template.
            switch (FlatRedBallServices.Random.Next(1, 4))
            {
                case 1:
                    detail = platform.PlatformDetail1.Clone();
                    break;
                case 2:
                    detail = platform.PlatformDetail2.Clone();
                    break;
                case 3:
                    detail = platform.PlatformDetail3.Clone();
                    break;
                default:
                    throw new Exception("case out of bounds");
            }
            // The detail's center stays at least its own half-width inside the platform's visual
            // half-width, truncated to integers. With a platform half-width of 65 and a detail of
            // 10, it lands between -55 and 54.
            int minRelativeX = (int)(-platform.VisualRepresentation.ScaleX + detail.ScaleX);
            int maxRelativeX = (int)(platform.VisualRepresentation.ScaleX - detail.ScaleX);
            detail.RelativeX = FlatRedBallServices.Random.Next(minRelativeX, maxRelativeX);
            SpriteManager.AddSprite(detail);
            platform.PlatformDetails.Add(detail);
            detail.Visible = true;
        }   
        #endregion

        #region Numbers

        static int mMinPlatLength = 10;
        static int mMaxPlatLength = 80;
        static int mMinPlatHeight = 5;
        static int mMinDistToNextPlat = 5;
        /// <summary>
        /// Gap bounds are passed to Random.Next in pairs, so each upper value is exclusive: short
        /// 10-39, medium 40-69, long 70-99.
        /// </summary>
        static int mShortJumpMin = 10;
        static int mMidJumpMin = 40;
        static int mLongJumpMin = 70;
        static int mJumpDistMax = 100;
        /// <summary>
        /// Vertical offsets from the previous platform: climbs use 10 to 29, and small shifts use
        /// -10 to 9.
        /// </summary>
        static int mHighJumpMax = 30;
        static int mHighJumpMin = 10;
        static int mLowJumpMax = -10;
        static int mLowJumpMin = -30;
        #endregion
    }
}
