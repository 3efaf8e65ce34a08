/*
 * Supplies Platform instances from a pool so platforms are reused instead of rebuilt. Initialize
 * must run first: it stores the screen's list and the content manager name and builds 20 platforms
 * without adding them to any manager. CreateNew takes a free platform, or builds one more when
 * none is free, adds it to the managers on the given layer, appends it to the screen list and
 * raises EntitySpawned. MakeUnused returns an instance to the pool, and Destroy clears the factory
 * so Initialize is needed again.
 */
using System;
using System.Linq;
using FlatRedBall.Instructions;
namespace mm.Factories
{
	public static class PlatformFactory
	{
		private static string mContentManagerName;
		private static FlatRedBall.Math.PositionedObjectList<mm.Entities.Platform> mScreenListReference;
		#region Event
		public static Action<mm.Entities.Platform> EntitySpawned;
		#endregion
		
		private static mm.Performance.PoolList<mm.Entities.Platform> mPool = new mm.Performance.PoolList<mm.Entities.Platform>();
		
		public static mm.Entities.Platform CreateNew()
		{
		    return CreateNew(null);
		}
		public static mm.Entities.Platform CreateNew(FlatRedBall.Graphics.Layer layer)
		{
			// An empty name means Initialize has not run or Destroy has cleared the factory.
			if (string.IsNullOrEmpty(mContentManagerName))
			{
	            throw new Exception("You must first initialize the factory to use it.");
			}
			mm.Entities.Platform toReturn = null;
			// makes sure to return it as a valid instance from the pool.
			toReturn = mPool.GetNextAvailable();
			// If the pool didn't return an instance, then we make a new one.
			if (toReturn == null)
			{
				// Built with addToManagers false; the AddToManagers call below adds it.
				mPool.AddToPool(new mm.Entities.Platform(mContentManagerName, false));
				toReturn = mPool.GetNextAvailable();
			}
			// Called for pooled and new platforms alike, which resets and reattaches a reused
			// platform's pieces.
			toReturn.AddToManagers(layer);
			if (mScreenListReference != null)
			{
				mScreenListReference.Add(toReturn);
			}
			// Now call the event handler
			if (EntitySpawned != null)
			{
				EntitySpawned(toReturn);
			}
			return toReturn;
		}

        public static void Initialize(FlatRedBall.Math.PositionedObjectList<mm.Entities.Platform> listFromScreen, string contentManager)
		{
			mScreenListReference = listFromScreen;
            mContentManagerName = contentManager;

			FactoryInitialize();
		}

        /// <summary>
        /// After this CreateNew throws until Initialize runs again.
        /// </summary>
        public static void Destroy()
        {
            mContentManagerName = null;
            mScreenListReference = null;
            mPool.Clear();

            EntitySpawned = null;
        }

		private static void FactoryInitialize()
		{
			// Create the pool with an initial size.
			for (int i = 0; i < 20; i++)
			{
				mm.Entities.Platform newEntity = new mm.Entities.Platform(mContentManagerName, false);
				mPool.AddToPool(newEntity);
			}
		}

		public static void MakeUnused(mm.Entities.Platform objectToMakeUnused)
		{
			MakeUnused(objectToMakeUnused, true);
		}

		public static void MakeUnused(mm.Entities.Platform objectToMakeUnused, bool callDestroy)
		{
			// With callDestroy false, as Platform.Destroy passes, only the pool is updated, so
			// Destroy is not entered again.
			mPool.MakeUnused(objectToMakeUnused);
            
            if (callDestroy)
            {
			    objectToMakeUnused.Destroy();
            }
		}

	}

}
