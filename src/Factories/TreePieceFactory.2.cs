using System;
using System.Linq;
using FlatRedBall.Instructions;
namespace mm.Factories
{
	/// <summary>
	/// Static pool of tree pieces with no spawn event. Initialize must run before CreateNew, which
	/// throws while the content manager name is null or empty.
	/// </summary>
	public static class TreePieceFactory
	{
		private static string mContentManagerName;
		private static FlatRedBall.Math.PositionedObjectList<mm.Entities.TreePiece> mScreenListReference;
		
		private static mm.Performance.PoolList<mm.Entities.TreePiece> mPool = new mm.Performance.PoolList<mm.Entities.TreePiece>();
		
		public static mm.Entities.TreePiece CreateNew()
		{
		    return CreateNew(null);
		}
		public static mm.Entities.TreePiece CreateNew(FlatRedBall.Graphics.Layer layer)
		{
			if (string.IsNullOrEmpty(mContentManagerName))
			{
	            throw new Exception("You must first initialize the factory to use it.");
			}
			mm.Entities.TreePiece toReturn = null;
			// makes sure to return it as a valid instance from the pool.
			toReturn = mPool.GetNextAvailable();
			// If the pool didn't return an instance, then we make a new one.
			if (toReturn == null)
			{
				// Unlike the other factories, pieces are built with the one-argument constructor,
				// which passes addToManagers true.
				mPool.AddToPool(new mm.Entities.TreePiece(mContentManagerName));
				toReturn = mPool.GetNextAvailable();
			}
			toReturn.AddToManagers(layer);
			if (mScreenListReference != null)
			{
				mScreenListReference.Add(toReturn);
			}
			return toReturn;
		}

        /// <summary>
        /// Pre-fills 20 pieces per call; calling again before Destroy adds 20 more.
        /// </summary>
        public static void Initialize(FlatRedBall.Math.PositionedObjectList<mm.Entities.TreePiece> listFromScreen, string contentManager)
		{
			mScreenListReference = listFromScreen;
            mContentManagerName = contentManager;

			FactoryInitialize();
		}

        public static void Destroy()
        {
            mContentManagerName = null;
            mScreenListReference = null;
            mPool.Clear();
        }

		private static void FactoryInitialize()
		{
			// Create the pool with an initial size.
			for (int i = 0; i < 20; i++)
			{
				mm.Entities.TreePiece newEntity = new mm.Entities.TreePiece(mContentManagerName);
				mPool.AddToPool(newEntity);
			}
		}

		public static void MakeUnused(mm.Entities.TreePiece objectToMakeUnused)
		{
			MakeUnused(objectToMakeUnused, true);
		}

		/// <summary>
		/// Pass false from inside TreePiece.Destroy, which already tears the piece down.
		/// </summary>
		public static void MakeUnused(mm.Entities.TreePiece objectToMakeUnused, bool callDestroy)
		{
			mPool.MakeUnused(objectToMakeUnused);
            
            if (callDestroy)
            {
			    objectToMakeUnused.Destroy();
            }
		}

	}

}
