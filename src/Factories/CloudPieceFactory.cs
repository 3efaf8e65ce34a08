/*
 * Hands out cloud pieces from one static pool shared by every caller. Initialize records the
 * content manager name and the screen's art list, then pre-builds 20 unused pieces. After that,
 * CreateNew takes the first free piece, building one more when all are taken, and adds it to the
 * managers and to that list. MakeUnused only flips the pool flag back so the piece can be handed
 * out again, and destroys it when asked.
 */
namespace mm.Factories
{
	/// <summary>
	/// Static, pool-backed factory for cloud pieces, like HillsPieceFactory. Initialize must run
	/// before CreateNew.
	/// </summary>
	public static class CloudPieceFactory
	{
		private static string mContentManagerName;
		
		private static FlatRedBall.Math.PositionedObjectList<mm.Entities.ArtPiece> mBaseScreenListReference;
		private static mm.Performance.PoolList<mm.Entities.CloudPiece> mPool = 
				new mm.Performance.PoolList<mm.Entities.CloudPiece>();
		
		public static mm.Entities.CloudPiece CreateNew()
		{
			if (string.IsNullOrEmpty(mContentManagerName))
			{
				throw new System.Exception("You must first initialize the factory to use it.");
			}
			
			// When every pooled piece is in use, one more is built and added.
			mm.Entities.CloudPiece cloudPiece = mPool.GetNextAvailable();
			
			if(cloudPiece == null)
			{
				mPool.AddToPool(new mm.Entities.CloudPiece(mContentManagerName, false));
				// AddToPool marks the new piece unused and appends it after pieces that are all in
				// use, so this scan is sure to return the new one.
				cloudPiece = mPool.GetNextAvailable();
			}
			
			cloudPiece.AddToManagers(null);

			if (mBaseScreenListReference != null)
			{
				mBaseScreenListReference.Add(cloudPiece);
			}
			
			return cloudPiece;
		}

		public static void Initialize(FlatRedBall.Math.PositionedObjectList<mm.Entities.ArtPiece> listFromScreen, string contentManager)
		{
			mContentManagerName = contentManager;
			mBaseScreenListReference = listFromScreen;
			FactoryInitialize();
		}
		
		private static void FactoryInitialize()
		{
		    int numberToPreAllocate = 20;
		    for(int i = 0; i < numberToPreAllocate; i++)
		    {
		        mPool.AddToPool(new mm.Entities.CloudPiece(mContentManagerName, false));
		    }
		}

		public static void MakeUnused(mm.Entities.CloudPiece objectToMakeUnused, bool callDestroy)
		{
			mPool.MakeUnused(objectToMakeUnused);
			if (callDestroy)
			{
				objectToMakeUnused.Destroy();
			}		    
		}
	}
}
