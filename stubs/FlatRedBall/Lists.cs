// Stand-in for the FlatRedBall engine (not rebuilt): lists of positioned objects. Membership in a
// PositionedObjectList is two-way, so an object that is destroyed leaves every list it is in.
using System;
using System.Collections;
using System.Collections.Generic;

namespace FlatRedBall.Math
{
    internal interface IRemovable
    {
        void RemoveItem(PositionedObject item);
    }

    public class AttachableList<T> : IEnumerable<T>
    {
        internal readonly List<T> mItems = new List<T>();

        public int Count { get { return mItems.Count; } }

        public T this[int index] { get { return mItems[index]; } }

        internal void AddInternal(T item) { mItems.Add(item); }

        internal void RemoveInternal(T item) { mItems.Remove(item); }

        public IEnumerator<T> GetEnumerator() { return mItems.GetEnumerator(); }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class PositionedObjectList<T> : AttachableList<T>, IRemovable where T : PositionedObject
    {
        /// <summary>Set by a placeholder scene: makes the object that a name asks for.</summary>
        internal Func<string, T> mMakeMissing;

        public T Last { get { return mItems.Count == 0 ? null : mItems[mItems.Count - 1]; } }

        public void Add(T item)
        {
            mItems.Add(item);
            item.mListsBelongingTo.Add(this);
        }

        public T FindByName(string name)
        {
            foreach (T item in mItems)
            {
                if (item.Name == name)
                {
                    return item;
                }
            }
            if (mMakeMissing == null)
            {
                return null;
            }
            T made = mMakeMissing(name);
            Add(made);
            return made;
        }

        internal void Clear()
        {
            while (mItems.Count > 0)
            {
                ((IRemovable)this).RemoveItem(mItems[mItems.Count - 1]);
            }
        }

        void IRemovable.RemoveItem(PositionedObject item)
        {
            mItems.Remove((T)item);
            item.mListsBelongingTo.Remove(this);
        }
    }
}
