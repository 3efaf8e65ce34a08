/*
 * Hands out pooled DashEnemy instances for a screen. Initialize records the content manager name
 * and either the DashEnemy list or the Enemy list, then fills the pool with 20 unregistered
 * entities. CreateNew takes a free entity, adding a new one when none is free, adds it to the
 * managers and to every list that is set, and raises EntitySpawned. MakeUnused returns an entity
 * to the pool, and Destroy clears everything.
 */
namespace mm.Factories
{
	public static class DashEnemyFactory
	{
		private static string mContentManagerName;
		
		private static FlatRedBall.Math.PositionedObjectList<mm.Entities.DashEnemy> mScreenListReference;
		private static FlatRedBall.Math.PositionedObjectList<mm.Entities.Enemy> mBaseScreenListReference;
		private static mm.Performance.PoolList<mm.Entities.DashEnemy> mPool = 
				new mm.Performance.PoolList<mm.Entities.DashEnemy>();
		
		/// <summary>
		/// Invoked after registration and list insertion, so a handler receives an entity that is
		/// already in the managers.
		/// </summary>
		public static System.Action<mm.Entities.DashEnemy> EntitySpawned;

		public static mm.Entities.DashEnemy CreateNew()
		{
			return CreateNew(null);
		}
		
		public static mm.Entities.DashEnemy CreateNew(FlatRedBall.Graphics.Layer layer)
		{
			// Throws when called before Initialize or after Destroy, since both leave the name
			// null.
			if (string.IsNullOrEmpty(mContentManagerName))
			{
				throw new System.Exception("You must first initialize the factory to use it.");
			}
			
			mm.Entities.DashEnemy dashEnemy = null;
			
			dashEnemy = mPool.GetNextAvailable();
			
			if(dashEnemy == null)
			{
				// The pool grows by exactly one entity when GetNextAvailable returns null, and
				// that entity is then taken.
				mPool.AddToPool(new mm.Entities.DashEnemy(mContentManagerName, false));
				dashEnemy = mPool.GetNextAvailable();
			}

			
			
			dashEnemy.AddToManagers(layer);

			if (mScreenListReference != null)
			{
				mScreenListReference.Add(dashEnemy);
			}
			if (mBaseScreenListReference != null)
			{
				mBaseScreenListReference.Add(dashEnemy);
			}

			if (EntitySpawned != null)
			{
				EntitySpawned(dashEnemy);
			}
			
			return dashEnemy;
		}
		
		/// <summary>
		/// Calling both Initialize overloads runs FactoryInitialize twice, adding 20 entities each
		/// time.
		/// </summary>
		public static void Initialize(FlatRedBall.Math.PositionedObjectList<mm.Entities.DashEnemy> listFromScreen, string contentManager)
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
		        mm.Entities.DashEnemy dashEnemy = new mm.Entities.DashEnemy(mContentManagerName, false);
		        mPool.AddToPool(dashEnemy);
		    }
		    				
		}
		
		public static void MakeUnused(mm.Entities.DashEnemy objectToMakeUnused)
		{
		    MakeUnused(objectToMakeUnused, true);
		}

		/// <summary>
		/// With callDestroy false, the entity only goes back to the pool; use this when its Destroy
		/// is already in progress.
		/// </summary>
		public static void MakeUnused(mm.Entities.DashEnemy objectToMakeUnused, bool callDestroy)
		{
			mPool.MakeUnused(objectToMakeUnused);
			if (callDestroy)
			{
				objectToMakeUnused.Destroy();
			}		    
		}


	}



}
