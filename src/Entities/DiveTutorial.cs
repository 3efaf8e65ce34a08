/*
 * Scripts the dive tutorial: the monk is launched from the left, starts a dive near its parent's
 * center, is kept from sinking below the parent's collision bottom, pauses once it passes the
 * right, and restarts after the pause.
 */
using FlatRedBall;
using mm.Screens;

namespace mm.Entities
{
	public partial class DiveTutorial
	{
		public bool IsDiving;

		private void CustomInitialize()
		{
		}

		private void CustomActivity()
		{
			if (RelativeX > 30 && !IsPaused)
			{
				IsPaused = true;
				RelativeXVelocity = 0;
				TimePauseStarted = TimeManager.CurrentTime;
			}

			if (RelativeX > -2 && !IsPaused && !IsDiving)
			{
				IsDiving = true;
				RelativeYVelocity = Monk.DiveVelocity;
			}

			// Parent must be an Enemy or the cast fails. The floor keeps this collision's bottom
			// level with the enemy's: with scales of 5 and 10, RelativeY stops at -5.
			Enemy enemy = (Enemy)Parent;
			if (RelativeY - Collision.ScaleY <= -enemy.Collision.ScaleY)
			{
				RelativeY = Collision.ScaleY - enemy.Collision.ScaleY;
				RelativeYVelocity = 0;
				RelativeYAcceleration = 0;
			}

			if (IsPaused && TimeManager.SecondsSince(TimePauseStarted) > PauseDuration)
			{
				IsPaused = false;
				IsDiving = false;
				Start();
			}
		}

		private void CustomDestroy()
		{
		}

		private static void CustomLoadStaticContent(string contentManagerName)
		{
		}

		public void Start()
		{
			RelativeX = -20;
			RelativeY = 30;
			RelativeXVelocity = Monk.MaxVelocity / 2;
			RelativeYAcceleration = GameScreen.Gravity;
			RelativeYVelocity = 0;
		}
	}
}
