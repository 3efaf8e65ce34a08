/*
 * Manages a pool of DiveEnemy instances for one screen. Initialize sets the content manager name
 * and one of two screen lists, and preallocates 20 entities that stay out of the managers.
 * CreateNew reuses or grows the pool, registers the entity on the given layer, adds it to each set
 * list and raises EntitySpawned. MakeUnused releases an entity back to the pool, and Destroy wipes
 * the static state until Initialize runs again.
 */
namespace mm.Factories
{
	public static class DiveEnemyFactory
	{
		private static string mContentManagerName;
		
		private static FlatRedBall.Math.PositionedObjectList<mm.Entities.DiveEnemy> mScreenListReference;
		private static FlatRedBall.Math.PositionedObjectList<mm.Entities.Enemy> mBaseScreenListReference;
		private static mm.Performance.PoolList<mm.Entities.DiveEnemy> mPool = 
				new mm.Performance.PoolList<mm.Entities.DiveEnemy>();
		
		/// <summary>
		/// Fires last in CreateNew, after the entity is in the managers and both lists.
		/// </summary>
		public static System.Action<mm.Entities.DiveEnemy> EntitySpawned;

		public static mm.Entities.DiveEnemy CreateNew()
		{
			return CreateNew(null);
		}
		
		public static mm.Entities.DiveEnemy CreateNew(FlatRedBall.Graphics.Layer layer)
		{
			// A null or empty name here means the factory was never initialized or has been
			// destroyed.
			if (string.IsNullOrEmpty(mContentManagerName))
			{
				throw new System.Exception("You must first initialize the factory to use it.");
			}
			
			mm.Entities.DiveEnemy diveEnemy = null;
			
			diveEnemy = mPool.GetNextAvailable();
			
			if(diveEnemy == null)
			{
				// New entities skip manager registration in their constructor; AddToManagers below
				// does it for pooled and new ones alike.
				mPool.AddToPool(new mm.Entities.DiveEnemy(mContentManagerName, false));
				diveEnemy = mPool.GetNextAvailable();
			}

			
			
			diveEnemy.AddToManagers(layer);

			if (mScreenListReference != null)
			{
				mScreenListReference.Add(diveEnemy);
			}
			if (mBaseScreenListReference != null)
			{
				mBaseScreenListReference.Add(diveEnemy);
			}

			if (EntitySpawned != null)
			{
				EntitySpawned(diveEnemy);
			}
			
			return diveEnemy;
		}
		
		public static void Initialize(FlatRedBall.Math.PositionedObjectList<mm.Entities.DiveEnemy> listFromScreen, string contentManager)
		{
			mContentManagerName = contentManager;
			mScreenListReference = listFromScreen;
			FactoryInitialize();
		}

		/// <summary>
		/// Either overload may be used; each one preallocates 20 more, so using both yields 40.
		/// </summary>
		public static void Initialize(FlatRedBall.Math.PositionedObjectList<mm.Entities.Enemy> listFromScreen, string contentManager)
		{
			mContentManagerName = contentManager;
			mBaseScreenListReference = listFromScreen;
			FactoryInitialize();
		}

		public static void Destroy()
		{
			mContentManagerName = null;
			mScreenListReference = null;
			mBaseScreenListReference = null;
			mPool.Clear();
			EntitySpawned = null;
		}
		
		private static void FactoryInitialize()
		{
		    int numberToPreAllocate = 20;
		    for(int i = 0; i < numberToPreAllocate; i++)
		    {
		        mm.Entities.DiveEnemy diveEnemy = new mm.Entities.DiveEnemy(mContentManagerName, false);
		        mPool.AddToPool(diveEnemy);
		    }
		    				
		}
		
		public static void MakeUnused(mm.Entities.DiveEnemy objectToMakeUnused)
		{
		    MakeUnused(objectToMakeUnused, true);
		}

		/// <summary>
		/// Skip the Destroy call with false when the caller is itself the entity's Destroy, to
		/// avoid entering it again.
		/// </summary>
		public static void MakeUnused(mm.Entities.DiveEnemy objectToMakeUnused, bool callDestroy)
		{
			mPool.MakeUnused(objectToMakeUnused);
			if (callDestroy)
			{
				objectToMakeUnused.Destroy();
			}		    
		}


	}



}
