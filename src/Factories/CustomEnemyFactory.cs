/*
 * Creates dash, dive and bird enemies with the stored content manager name, adds them to the
 * engine at once and puts each in the screen's enemy list. Initialize must run before any Create
 * method, because each one uses the stored list and name.
 */
using FlatRedBall;
using FlatRedBall.Graphics.Animation;
using FlatRedBall.Utilities;
using FlatRedBall.Graphics.Particle;
using FlatRedBall.Math.Splines;
using mm.Entities;
using FlatRedBall.Math;

namespace mm.Factories
{
	public static class CustomEnemyFactory
	{
        private static string mContentManagerName;
        private static PositionedObjectList<Enemy> mListFromScreen;

        /// <summary>
        /// Keeps a reference to the screen's list, not a copy, so enemies created later appear in
        /// that same list.
        /// </summary>
        public static void Initialize(PositionedObjectList<Enemy> listFromScreen, string contentManager)
        {
            mContentManagerName = contentManager;
            mListFromScreen = listFromScreen;
        }

        public static DashEnemy CreateNewDashEnemy()
        {
            // true adds the new enemy to the managers during construction.
            DashEnemy dashEnemy = new DashEnemy(mContentManagerName, true);

            mListFromScreen.Add(dashEnemy);

            return dashEnemy;
        }

        public static DiveEnemy CreateNewDiveEnemy()
        {
            DiveEnemy diveEnemy = new DiveEnemy(mContentManagerName, true);

            mListFromScreen.Add(diveEnemy);

            return diveEnemy;
        }

        public static BirdEnemy CreateNewBirdEnemy()
        {
            BirdEnemy birdEnemy = new BirdEnemy(mContentManagerName, true);

            mListFromScreen.Add(birdEnemy);

            return birdEnemy;
        }
	}
}
