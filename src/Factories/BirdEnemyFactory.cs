/*
 * Hands out pooled BirdEnemy instances for a screen. Initialize stores the content manager name
 * and one of two screen lists, then preallocates 20 entities that are not yet in the managers.
 * CreateNew reuses a pooled entity or grows the pool by one, registers it and adds it to whichever
 * lists are set. MakeUnused returns an entity to the pool, and Destroy resets all static state so
 * Initialize must run again.
 */
namespace mm.Factories
{
	public static class BirdEnemyFactory
	{
		private static string mContentManagerName;
		
		private static FlatRedBall.Math.PositionedObjectList<mm.Entities.BirdEnemy> mScreenListReference;
		private static FlatRedBall.Math.PositionedObjectList<mm.Entities.Enemy> mBaseScreenListReference;
		private static mm.Performance.PoolList<mm.Entities.BirdEnemy> mPool = 
				new mm.Performance.PoolList<mm.Entities.BirdEnemy>();
		
		/// <summary>
		/// Raised only after the entity is registered and added to the lists, so handlers see it
		/// fully placed.
		/// </summary>
		public static System.Action<mm.Entities.BirdEnemy> EntitySpawned;

		public static mm.Entities.BirdEnemy CreateNew()
		{
			return CreateNew(null);
		}
		
		public static mm.Entities.BirdEnemy CreateNew(FlatRedBall.Graphics.Layer layer)
		{
			// Null or empty means Initialize has not run yet, or Destroy has reset the factory.
			if (string.IsNullOrEmpty(mContentManagerName))
			{
				throw new System.Exception("You must first initialize the factory to use it.");
			}
			
			mm.Entities.BirdEnemy birdEnemy = null;
			
			birdEnemy = mPool.GetNextAvailable();
			
			if(birdEnemy == null)
			{
				// Entities are built with addToManagers false; the AddToManagers call below is
				// what makes them visible.
				mPool.AddToPool(new mm.Entities.BirdEnemy(mContentManagerName, false));
				birdEnemy = mPool.GetNextAvailable();
			}

			
			
			birdEnemy.AddToManagers(layer);

			if (mScreenListReference != null)
			{
				mScreenListReference.Add(birdEnemy);
			}
			if (mBaseScreenListReference != null)
			{
				mBaseScreenListReference.Add(birdEnemy);
			}

			if (EntitySpawned != null)
			{
				EntitySpawned(birdEnemy);
			}
			
			return birdEnemy;
		}
		
		/// <summary>
		/// Each Initialize call preallocates another 20, so calling both overloads puts 40 into the
		/// pool.
		/// </summary>
		public static void Initialize(FlatRedBall.Math.PositionedObjectList<mm.Entities.BirdEnemy> listFromScreen, string contentManager)
		{
			mContentManagerName = contentManager;
			mScreenListReference = listFromScreen;
			FactoryInitialize();
		}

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
		        mm.Entities.BirdEnemy birdEnemy = new mm.Entities.BirdEnemy(mContentManagerName, false);
		        mPool.AddToPool(birdEnemy);
		    }
		    				
		}
		
		public static void MakeUnused(mm.Entities.BirdEnemy objectToMakeUnused)
		{
		    MakeUnused(objectToMakeUnused, true);
		}

		/// <summary>
		/// Pass false when the entity's own Destroy is already running, so Destroy is not entered
		/// again.
		/// </summary>
		public static void MakeUnused(mm.Entities.BirdEnemy objectToMakeUnused, bool callDestroy)
		{
			mPool.MakeUnused(objectToMakeUnused);
			if (callDestroy)
			{
				objectToMakeUnused.Destroy();
			}		    
		}


	}



}
