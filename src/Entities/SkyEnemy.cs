/*
 * Holds SkyEnemy's initialize, activity, destroy and static-load hooks, all of which are currently
 * empty.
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

namespace mm.Entities
{
    #region Enums
    #endregion

    public partial class SkyEnemy
	{
		#region Fields/Properties

        #endregion

		private void CustomInitialize()
		{


		}



		private void CustomActivity()
		{

		}


		private void CustomDestroy()
		{


		}

        /// <summary>
        /// LoadStaticContent calls this once for each load cycle, after registering its unload
        /// callback.
        /// </summary>
        private static void CustomLoadStaticContent(string contentManagerName)
		{


		}
	}
}
