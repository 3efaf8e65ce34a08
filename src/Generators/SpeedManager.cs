/*
 * Holds the world's scroll velocity and acceleration and keeps the platform, enemy, background and
 * score managers in step with them. A single shared instance is created on first access;
 * SetCurrentAcceleration and SetCurrentVelocity store a value and pass it on to all four managers.
 * Each frame Activity integrates the acceleration into the velocity and, once the speed passes
 * Monk.MaxVelocity in the negative direction, sets acceleration to zero everywhere.
 */
using FlatRedBall;

namespace mm.Generators
{
    class SpeedManager
    {
        private static SpeedManager mInstance = null;
        private float mCurrentVelocity = 0.0f;
        private float mCurrentAcceleration = 0.0f;

        public static SpeedManager Instance
        {
            get
            {
                if(mInstance == null)
                {
                    mInstance = new SpeedManager();
                }

                return mInstance;
            }
        }
        public float CurrentVelocity
        {
            get
            {
                return mCurrentVelocity;
            }
        }

        public float CurrentAcceleration
        {
            get
            {
                return mCurrentAcceleration;
            }
        }

        public void Activity()
        {
            // Objects on screen are moved through the managers' accelerations; this value tracks
            // the same motion here, and ScoreManager reads it.
            mCurrentVelocity += mCurrentAcceleration * TimeManager.SecondDifference;

            // Checked after the step, so the velocity can pass the limit by one frame's change:
            // -9.9 plus -5 times 0.05 gives -10.15, past a limit of 10, and it stays there because
            // only acceleration is zeroed.
            if(mCurrentVelocity < -Entities.Monk.MaxVelocity)
            {
                mCurrentAcceleration = 0.0f;
                PlatformManager.Instance.SetPlatformAcceleration(0.0f);
                EnemyManager.Instance.SetEnemyAcceleration(0.0f);
                BackgroundManager.Instance.SetBackgroundAcceleration(0.0f);
                ScoreManager.Instance.SetScoreAcceleration(0.0f);
            }
        }

        public void SetCurrentAcceleration(float acceleration)
        {
            mCurrentAcceleration = acceleration;
            EnemyManager.Instance.SetEnemyAcceleration(mCurrentAcceleration);
            PlatformManager.Instance.SetPlatformAcceleration(mCurrentAcceleration);
            BackgroundManager.Instance.SetBackgroundAcceleration(mCurrentAcceleration);
            ScoreManager.Instance.SetScoreAcceleration(mCurrentAcceleration);
        }

        public void SetCurrentVelocity(float velocity)
        {
            // Velocity is applied directly to every manager; the current acceleration is left as
            // it was.
            mCurrentVelocity = velocity;
            EnemyManager.Instance.SetEnemyVelocity(mCurrentVelocity);
            PlatformManager.Instance.SetPlatformVelocity(mCurrentVelocity);
            BackgroundManager.Instance.SetBackgroundVelocity(mCurrentVelocity);
            ScoreManager.Instance.SetScoreVelocity(mCurrentVelocity);
        }
    }
}
