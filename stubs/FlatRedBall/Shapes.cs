// Stand-in for the FlatRedBall engine (not rebuilt): collision shapes. Rectangles test against
// rectangles and circles; CollideAgainstMove separates two rectangles by their masses.
using Microsoft.Xna.Framework;

namespace FlatRedBall.Math.Geometry
{
    public class AxisAlignedRectangle : PositionedObject
    {
        public float ScaleX { get; set; } = 1;
        public float ScaleY { get; set; } = 1;
        public bool Visible { get; set; }
        public Color Color { get; set; }
        public Vector2 LastMoveCollisionReposition;

        public bool CollideAgainst(AxisAlignedRectangle other)
        {
            UpdateDependencies();
            other.UpdateDependencies();
            return System.Math.Abs(X - other.X) < ScaleX + other.ScaleX &&
                System.Math.Abs(Y - other.Y) < ScaleY + other.ScaleY;
        }

        public bool CollideAgainst(Circle circle)
        {
            UpdateDependencies();
            circle.UpdateDependencies();
            float nearestX = MathHelper.Clamp(circle.X, X - ScaleX, X + ScaleX);
            float nearestY = MathHelper.Clamp(circle.Y, Y - ScaleY, Y + ScaleY);
            float dx = circle.X - nearestX;
            float dy = circle.Y - nearestY;
            return dx * dx + dy * dy < circle.Radius * circle.Radius;
        }

        /// <summary>
        /// Separates the two along the smaller overlap. Each moves its top parent by the other's
        /// share of the masses, so a mass of 0 against 1 moves all the way, and records the push
        /// it was given.
        /// </summary>
        public bool CollideAgainstMove(AxisAlignedRectangle other, float thisMass, float otherMass)
        {
            if (!CollideAgainst(other))
            {
                return false;
            }
            float overlapX = ScaleX + other.ScaleX - System.Math.Abs(X - other.X);
            float overlapY = ScaleY + other.ScaleY - System.Math.Abs(Y - other.Y);
            Vector2 push = overlapX < overlapY
                ? new Vector2(X < other.X ? -overlapX : overlapX, 0)
                : new Vector2(0, Y < other.Y ? -overlapY : overlapY);
            float totalMass = thisMass + otherMass;
            Move(push * (otherMass / totalMass));
            other.Move(-push * (thisMass / totalMass));
            return true;
        }

        void Move(Vector2 push)
        {
            LastMoveCollisionReposition = push;
            PositionedObject top = this;
            while (top.Parent != null)
            {
                top = top.Parent;
            }
            top.X += push.X;
            top.Y += push.Y;
            top.ForceUpdateDependenciesDeep();
        }
    }

    public class Circle : PositionedObject
    {
        public float Radius;
    }

    public static class ShapeManager
    {
        /// <summary>
        /// The layer argument is ignored in this stub: the rectangle only becomes managed, as it
        /// does with AddAxisAlignedRectangle. FlatRedBall adds it to the shape manager and draws it
        /// on that layer.
        /// </summary>
        public static void AddToLayer(AxisAlignedRectangle rectangle, FlatRedBall.Graphics.Layer layer)
        {
            SpriteManager.Manage(rectangle);
        }

        public static void AddAxisAlignedRectangle(AxisAlignedRectangle rectangle)
        {
            SpriteManager.Manage(rectangle);
        }

        public static void Remove(AxisAlignedRectangle rectangle)
        {
            SpriteManager.RemovePositionedObject(rectangle);
        }
    }
}
