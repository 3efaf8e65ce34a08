/*
 * Pools HillsPiece instances for a screen. Initialize keeps the content manager name and either
 * the HillsPiece list or the ArtPiece list, then builds 20 entities up front without registering
 * them. CreateNew pulls a free entity or adds one more to the pool, registers it on the given
 * layer, adds it to every list that is set and raises EntitySpawned. MakeUnused gives an entity
 * back, and Destroy resets the factory.
 */
namespace mm.Factories
{
	public static class HillsPieceFactory
	{
		private static string mContentManagerName;
		
		private static FlatRedBall.Math.PositionedObjectList<mm.Entities.HillsPiece> mScreenListReference;
		private static FlatRedBall.Math.PositionedObjectList<mm.Entities.ArtPiece> mBaseScreenListReference;
		private static mm.Performance.PoolList<mm.Entities.HillsPiece> mPool = 
				new mm.Performance.PoolList<mm.Entities.HillsPiece>();
		
		/// <summary>
		/// Called after the piece is registered and listed, so handlers can rely on it being
		/// placed.
		/// </summary>
		public static System.Action<mm.Entities.HillsPiece> EntitySpawned;

		public static mm.Entities.HillsPiece CreateNew()
		{
			return CreateNew(null);
		}
		
		public static mm.Entities.HillsPiece CreateNew(FlatRedBall.Graphics.Layer layer)
		{
			// Null or empty means Initialize has not run, or Destroy has cleared the name.
			if (string.IsNullOrEmpty(mContentManagerName))
			{
				throw new System.Exception("You must first initialize the factory to use it.");
			}
			
			mm.Entities.HillsPiece hillsPiece = null;
			
			hillsPiece = mPool.GetNextAvailable();
			
			if(hillsPiece == null)
			{
				// When no pooled piece is free, exactly one new one is added and then taken.
				mPool.AddToPool(new mm.Entities.HillsPiece(mContentManagerName, false));
				hillsPiece = mPool.GetNextAvailable();
			}

			
			
			hillsPiece.AddToManagers(layer);

			if (mScreenListReference != null)
			{
				mScreenListReference.Add(hillsPiece);
			}
			if (mBaseScreenListReference != null)
			{
				mBaseScreenListReference.Add(hillsPiece);
			}

			if (EntitySpawned != null)
			{
				EntitySpawned(hillsPiece);
			}
			
			return hillsPiece;
		}
		
		public static void Initialize(FlatRedBall.Math.PositionedObjectList<mm.Entities.HillsPiece> listFromScreen, string contentManager)
		{
			mContentManagerName = contentManager;
			mScreenListReference = listFromScreen;
			FactoryInitialize();
		}

		/// <summary>
		/// Each Initialize call preallocates 20 pieces, so calling both overloads leaves 40 in the
		/// pool.
		/// </summary>
		public static void Initialize(FlatRedBall.Math.PositionedObjectList<mm.Entities.ArtPiece> listFromScreen, string contentManager)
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
		        mm.Entities.HillsPiece hillsPiece = new mm.Entities.HillsPiece(mContentManagerName, false);
		        mPool.AddToPool(hillsPiece);
		    }
		    				
		}
		
		public static void MakeUnused(mm.Entities.HillsPiece objectToMakeUnused)
		{
		    MakeUnused(objectToMakeUnused, true);
		}

		/// <summary>
		/// Use false when the piece's own Destroy is running, so Destroy is not called again from
		/// here.
		/// </summary>
		public static void MakeUnused(mm.Entities.HillsPiece objectToMakeUnused, bool callDestroy)
		{
			mPool.MakeUnused(objectToMakeUnused);
			if (callDestroy)
			{
				objectToMakeUnused.Destroy();
			}		    
		}


	}



}
