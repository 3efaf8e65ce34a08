/*
 * Drives a repeating dash demonstration through its relative X position. Start places the entity
 * at -20 and moves it at half of Monk.MaxVelocity. Each frame, CustomActivity switches to
 * Monk.DashVelocity once the entity passes -10, and it stops and pauses once the entity passes 20.
 * After PauseDuration seconds it calls Start again.
 */
using FlatRedBall;
using FlatRedBall.Input;
using FlatRedBall.Instructions;
using FlatRedBall.AI.Pathfinding;
using FlatRedBall.Graphics.Animation;
using FlatRedBall.Graphics.Particle;
using FlatRedBall.Math;
using FlatRedBall.Math.Geometry;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using mm.Factories;

namespace mm.Entities
{
    #region Enums

    #endregion

	public partial class DashTutorial
	{

        #region Fields/Properties


        #endregion

        private void CustomInitialize()
		{
            


		}

		private void CustomActivity()
		{

            // All three checks are made in one frame. If the entity is at RelativeX 25, the first
            // check sets the dash speed and the second check immediately overrides it to zero and
            // starts the pause.
            if (RelativeX > -10 && !IsPaused)
            {
                RelativeXVelocity = Monk.DashVelocity;
            }
            if (RelativeX > 20 && !IsPaused)
            {
                RelativeXVelocity = 0;
                IsPaused = true;
                // The start time is recorded so that SecondsSince can measure the pause against
                // PauseDuration.
                TimePauseStarted = FlatRedBall.TimeManager.CurrentTime;
            }
            if (IsPaused && FlatRedBall.TimeManager.SecondsSince(TimePauseStarted) > PauseDuration)
            {
                IsPaused = false;
                // IsPaused is cleared before Start is called, so on the next frame the dash checks
                // apply again from RelativeX -20.
                Start();
            }
        }

		private void CustomDestroy()
		{


		}

        
        
        #region Other Methods

        public void Start()
        {
            // At RelativeX -20 the entity is below the -10 threshold, so it moves at half of
            // MaxVelocity until it crosses -10 and begins the dash.
            RelativeX = -20;
            RelativeXVelocity = Monk.MaxVelocity / 2;


        }

        #endregion

        #region Interface Methods


        #endregion
        #region DashBug methods

        #endregion
    }
}
