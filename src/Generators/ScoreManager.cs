/*
 * Keeps the player's score and a time-limited score multiplier for a run, and spawns floating
 * score signs. A single shared instance is created on first access; Initialize resets the score
 * and multiplier for a new run and takes the list of signs to steer. Each frame Activity adds
 * distance points while SpeedManager's velocity is negative and drops the multiplier back to 1
 * once none has been picked up for four seconds. SpeedManager pushes its acceleration and velocity
 * to the listed signs through SetScoreAcceleration and SetScoreVelocity, and Destroy copies the
 * final score to GlobalData.
 */
using System;
using System.Linq;

using FlatRedBall;
using FlatRedBall.Input;
using FlatRedBall.Instructions;
using FlatRedBall.AI.Pathfinding;
using FlatRedBall.Graphics;
using FlatRedBall.Gui;
using FlatRedBall.Graphics.Animation;
using FlatRedBall.Graphics.Particle;
using FlatRedBall.Localization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using BitmapFont = FlatRedBall.Graphics.BitmapFont;
using Keys = Microsoft.Xna.Framework.Input.Keys;

using Entities = mm.Entities;
using TextureFilter = Microsoft.Xna.Framework.Graphics.TextureFilter;
using Vector3 = Microsoft.Xna.Framework.Vector3;

namespace mm.Generators
{
    class ScoreManager
    {
        private static ScoreManager mInstance = null;

        private FlatRedBall.Math.PositionedObjectList<Entities.ScoreSign> mScoreSigns = new FlatRedBall.Math.PositionedObjectList<Entities.ScoreSign>();

        private string mContentManagerName;

        /// <summary>
        /// A float because Activity adds fractional amounts based on frame time.
        /// </summary>
        private float mCurrentPlayerScore;
        private float mLastPlayerScorePublished;
        /// <summary>
        /// Starts at 1 in Initialize; pickups add to it and Activity resets it to 1 when it
        /// expires.
        /// </summary>
        private int mCumulativeMultiplier;
        private int mLastMultiplierPublished;

        /// <summary>
        /// Holds the TimeManager.CurrentTime of the last multiplier pickup; mTimeMultiplierExpires
        /// is the lifetime in seconds.
        /// </summary>
        private double mTimeOfLastMultiplier;
        /// <summary>
        /// Seconds a multiplier lasts; set to 4 in Initialize.
        /// </summary>
        private int mTimeMultiplierExpires;



        /// <summary>
        /// Created lazily and kept for the life of the program, so values carry over between runs
        /// unless Initialize resets them.
        /// </summary>
        public static ScoreManager Instance
        {
            get
            {
                if(mInstance == null)
                {
                    mInstance = new ScoreManager();
                }
                return mInstance;
            }
        }

        public FlatRedBall.Math.PositionedObjectList<Entities.ScoreSign> ScoreSigns
        {
            set
            {
                mScoreSigns = value;
            }

            get
            {
                return mScoreSigns;
            }
        }

        public float CurrentPlayerScore
        {
            set
            {
                mCurrentPlayerScore = value;
            }
            get
            {
                return mCurrentPlayerScore;
            }
        }

        public float LastPlayerScorePublished
        {
            set
            {
                mLastPlayerScorePublished = value;
            }
            get
            {
                return mLastPlayerScorePublished;
            }
        }

        public int GetMultiplier
        {
            get
            {
                return mCumulativeMultiplier;
            }
        }

        public int LastMultiplierPublished
        {
            get
            {
                return mLastMultiplierPublished;
            }
            set
            {
                mLastMultiplierPublished = value;
            }
        }

        /// <summary>
        /// Inializes this object manager.  Note that generators are re-used so it is important
        /// to clear any values not initialized in this method.
        /// </summary>
        public void Initialize(FlatRedBall.Math.PositionedObjectList<Entities.ScoreSign> ScoreSignList)
        {
            mScoreSigns = ScoreSignList;
            mCurrentPlayerScore = 0;
            mCumulativeMultiplier = 1;
            mTimeOfLastMultiplier = FlatRedBall.TimeManager.CurrentTime;
            mTimeMultiplierExpires = 4;
        }

        public void Activity()
        {
            // Points accrue only while the velocity is negative, at 10 per second times the
            // multiplier; a 0.02 second frame at multiplier 3 adds 0.6.
            if (SpeedManager.Instance.CurrentVelocity < 0.0f)
            {
                mCurrentPlayerScore += (FlatRedBall.TimeManager.LastSecondDifference) * 10 * mCumulativeMultiplier;
            }

            // A strict greater-than, so a multiplier lasts a full 4 seconds and is reset on the
            // first frame after that.
            if (FlatRedBall.TimeManager.SecondsSince(mTimeOfLastMultiplier) > mTimeMultiplierExpires)
            {
                mCumulativeMultiplier = 1;
            }
        }

        /// <summary>
        /// Deinitializes the object manager's objects and pool members.  Note that generators are re-used so it
        /// is important to clear all fields in the Initialize method.
        /// </summary>
        public void Destroy()
        {
            Data.GlobalData.Instance.PlayerScore = mCurrentPlayerScore;
        }

        public void AddScoreSign(int score, float x, float y)
        {
            // The points go into the total at once; the sign only displays them.
            mCurrentPlayerScore += score;
            // ScoreSignFactory must be initialized first, or this throws.
            Entities.ScoreSign newSign = Factories.ScoreSignFactory.CreateNew();
            newSign.ScoreTextDisplayText = "x" + score.ToString();
            newSign.X = x;
            newSign.Y = y;
            newSign.Z = 0;
        }

        public void AddMultiplier(int multiplier, float x, float y)
        {
            // The new total multiplier is also the number of points awarded: at 2, picking up 1
            // makes it 3, adds 3 to the score and shows x3.
            mCumulativeMultiplier += multiplier;

            AddScoreSign(mCumulativeMultiplier, x, y);

            // Restarts the expiry window for the multiplier.
            mTimeOfLastMultiplier = FlatRedBall.TimeManager.CurrentTime;
        }

        public void SetScoreAcceleration(float acceleration)
        {
            // Only signs in the list given to Initialize or assigned through ScoreSigns are
            // changed.
            for (int i = 0; i < mScoreSigns.Count(); i++)
            {
                Entities.ScoreSign signToAccelerate = mScoreSigns[i];

                signToAccelerate.XAcceleration = acceleration;
            }
        }

        public void SetScoreVelocity(float velocity)
        {
            for (int i = 0; i < mScoreSigns.Count(); i++)
            {
                Entities.ScoreSign signToAccelerate = mScoreSigns[i];

                signToAccelerate.XVelocity = velocity;
            }
        }
    }
}
