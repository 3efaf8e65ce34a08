/*
 * Per-frame behavior and cleanup for Enemy. An enemy destroys itself once its collision rectangle
 * has moved fully past the camera's left edge. Destroying an enemy also destroys every attached
 * child that is IDestroyable.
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

    public partial class Enemy
	{
		#region Fields/Properties


        #endregion

		private void CustomInitialize()
        {


        }



		private void CustomActivity()
		{
            // X plus the half-width ScaleX is the rectangle's right edge. With a left edge of -400
            // at Z, X of -406 and ScaleX of 5, the right edge is -401, which is less than -400, so
            // the enemy is destroyed.
            if (X + Collision.ScaleX < FlatRedBall.SpriteManager.Camera.AbsoluteLeftXEdgeAt(Z))
            {
                this.Destroy();
            }
        }


		private void CustomDestroy()
		{
            // The loop walks Children from the end, because destroying a child can remove it from
            // the list, and a forward index would then skip the next entry.
            for (int i = this.Children.Count - 1; i > -1; i--)
            {
                if (this.Children[i] is FlatRedBall.Graphics.IDestroyable)
                {
                    var child = (FlatRedBall.Graphics.IDestroyable) this.Children[i];
                    child.Destroy();
                }
            }
        }
	}

}
