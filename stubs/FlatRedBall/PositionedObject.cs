// Stand-in for the FlatRedBall engine (not rebuilt): the positioned object that every entity,
// sprite, text, shape and the camera are, with the per-frame motion the game relies on.
using System.Collections.Generic;
using FlatRedBall.Instructions;
using FlatRedBall.Math;

namespace FlatRedBall
{
    public class PositionedObject
    {
        #region Fields

        internal List<IRemovable> mListsBelongingTo = new List<IRemovable>();
        AttachableList<PositionedObject> mChildren = new AttachableList<PositionedObject>();

        #endregion

        #region Properties

        public float X { get; set; }
        public float Y { get; set; }
        public float Z { get; set; }
        public float RotationX { get; set; }
        public float RotationY { get; set; }
        public float RotationZ { get; set; }
        public float XVelocity { get; set; }
        public float YVelocity { get; set; }
        public float ZVelocity { get; set; }
        public float RotationXVelocity { get; set; }
        public float RotationYVelocity { get; set; }
        public float RotationZVelocity { get; set; }
        public float XAcceleration { get; set; }
        public float YAcceleration { get; set; }

        public float RelativeX { get; set; }
        public float RelativeY { get; set; }
        public float RelativeZ { get; set; }
        public float RelativeXVelocity { get; set; }
        public float RelativeYVelocity { get; set; }
        public float RelativeYAcceleration { get; set; }

        public PositionedObject Parent { get; private set; }
        public AttachableList<PositionedObject> Children { get { return mChildren; } }
        public string Name { get; set; }
        public bool KeepTrackOfReal { get; set; }

        #endregion

        #region Methods

        public void AttachTo(PositionedObject newParent, bool changeRelative)
        {
            if (Parent != null)
            {
                Parent.mChildren.RemoveInternal(this);
            }
            Parent = newParent;
            if (newParent == null)
            {
                return;
            }
            newParent.mChildren.AddInternal(this);
            if (changeRelative)
            {
                newParent.UpdateDependencies();
                RelativeX = X - newParent.X;
                RelativeY = Y - newParent.Y;
                RelativeZ = Z - newParent.Z;
            }
            UpdateDependencies();
        }

        public virtual void ForceUpdateDependenciesDeep()
        {
            UpdateDependencies();
            for (int i = 0; i < mChildren.Count; i++)
            {
                mChildren[i].ForceUpdateDependenciesDeep();
            }
        }

        /// <summary>
        /// The empty body means that in this stub a paused object keeps all its velocities and the
        /// list is left as it was. FlatRedBall's Pause stops the object and adds instructions to
        /// the list that restore its motion on unpause.
        /// </summary>
        public virtual void Pause(InstructionList instructions)
        {
        }

        public void RemoveSelfFromListsBelongingTo()
        {
            while (mListsBelongingTo.Count > 0)
            {
                mListsBelongingTo[mListsBelongingTo.Count - 1].RemoveItem(this);
            }
        }

        /// <summary>Places an attached object at its parent's position plus its relative offset.</summary>
        internal void UpdateDependencies()
        {
            // Parent rotation plays no part in this stub: a child is put at the parent's position
            // plus its relative offset. FlatRedBall rotates that offset by the parent's rotation
            // matrix before adding it.
            if (Parent != null)
            {
                Parent.UpdateDependencies();
                X = Parent.X + RelativeX;
                Y = Parent.Y + RelativeY;
                Z = Parent.Z + RelativeZ;
            }
        }

        /// <summary>One frame of motion: absolute values at the top, relative ones under a parent.</summary>
        internal virtual void TimedActivity(float seconds)
        {
            float half = seconds * seconds / 2;
            if (Parent == null)
            {
                X += XVelocity * seconds + XAcceleration * half;
                Y += YVelocity * seconds + YAcceleration * half;
                Z += ZVelocity * seconds;
                XVelocity += XAcceleration * seconds;
                YVelocity += YAcceleration * seconds;
            }
            else
            {
                RelativeX += RelativeXVelocity * seconds;
                RelativeY += RelativeYVelocity * seconds + RelativeYAcceleration * half;
                RelativeYVelocity += RelativeYAcceleration * seconds;
            }
            RotationX += RotationXVelocity * seconds;
            RotationY += RotationYVelocity * seconds;
            RotationZ += RotationZVelocity * seconds;
        }

        /// <summary>A copy that belongs to no list and is attached to nothing.</summary>
        protected T CloneUnattached<T>() where T : PositionedObject
        {
            T clone = (T)MemberwiseClone();
            PositionedObject copy = clone;
            copy.Parent = null;
            copy.mChildren = new AttachableList<PositionedObject>();
            copy.mListsBelongingTo = new List<IRemovable>();
            return clone;
        }

        #endregion
    }
}
