using System.Collections.Generic;

namespace mm.Performance
{
    /// <summary>
    /// Holds pooled objects for a factory. An object taken with GetNextAvailable is marked Used
    /// until MakeUnused hands it back.
    /// </summary>
    public class PoolList<T> where T : class, IPoolable
    {
        private List<T> mPoolables = new List<T>();

        /// <summary>
        /// The object joins the pool unused, at the next stored position.
        /// </summary>
        public void AddToPool(T poolable)
        {
            poolable.Index = mPoolables.Count;
            poolable.Used = false;
            mPoolables.Add(poolable);
        }

        /// <summary>
        /// Returns null when every pooled object is in use.
        /// </summary>
        public T GetNextAvailable()
        {
            foreach (T poolable in mPoolables)
            {
                if (!poolable.Used)
                {
                    poolable.Used = true;
                    return poolable;
                }
            }
            return null;
        }

        /// <summary>
        /// Also called for objects of a pool that was cleared; they are then only marked unused.
        /// </summary>
        public void MakeUnused(T poolable)
        {
            poolable.Used = false;
        }

        public void Clear()
        {
            mPoolables.Clear();
        }
    }
}
