/*
 * Supplies ScoreSign instances from a pool so signs are reused instead of rebuilt. Initialize has
 * to run first: it records the screen's list and the content manager name and builds 20 signs that
 * stay out of the managers until handed out. CreateNew takes a free sign or builds one more when
 * none is free, adds it to the managers on the given layer, appends it to the screen list and
 * raises EntitySpawned. MakeUnused puts a sign back in the pool, and Destroy clears the factory's
 * state.
 */
using System;
using System.Linq;
using FlatRedBall.Instructions;
namespace mm.Factories
{
	public static class ScoreSignFactory
	{
		private static string mContentManagerName;
		private static FlatRedBall.Math.PositionedObjectList<mm.Entities.ScoreSign> mScreenListReference;
		#region Event
		public static Action<mm.Entities.ScoreSign> EntitySpawned;
		#endregion
		
		private static mm.Performance.PoolList<mm.Entities.ScoreSign> mPool = new mm.Performance.PoolList<mm.Entities.ScoreSign>();
		
		public static mm.Entities.ScoreSign CreateNew()
		{
		    return CreateNew(null);
		}
		public static mm.Entities.ScoreSign CreateNew(FlatRedBall.Graphics.Layer layer)
		{
			// Fails when Initialize has not run or Destroy has cleared the name;
			// ScoreManager.AddScoreSign depends on this factory being initialized.
			if (string.IsNullOrEmpty(mContentManagerName))
			{
	            throw new Exception("You must first initialize the factory to use it.");
			}
			mm.Entities.ScoreSign toReturn = null;
			// makes sure to return it as a valid instance from the pool.
			toReturn = mPool.GetNextAvailable();
			// If the pool didn't return an instance, then we make a new one.
			if (toReturn == null)
			{
				// Built with addToManagers false; it joins the managers through the AddToManagers
				// call below.
				mPool.AddToPool(new mm.Entities.ScoreSign(mContentManagerName, false));
				toReturn = mPool.GetNextAvailable();
			}
			// Runs for every sign handed out, whether new or taken from the pool.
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

        public static void Initialize(FlatRedBall.Math.PositionedObjectList<mm.Entities.ScoreSign> listFromScreen, string contentManager)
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

            EntitySpawned = null;
        }

		private static void FactoryInitialize()
		{
			// Create the pool with an initial size.
			for (int i = 0; i < 20; i++)
			{
				mm.Entities.ScoreSign newEntity = new mm.Entities.ScoreSign(mContentManagerName, false);
				mPool.AddToPool(newEntity);
			}
		}

		public static void MakeUnused(mm.Entities.ScoreSign objectToMakeUnused)
		{
			MakeUnused(objectToMakeUnused, true);
		}

		public static void MakeUnused(mm.Entities.ScoreSign objectToMakeUnused, bool callDestroy)
		{
			// callDestroy false only updates the pool; true also calls Destroy on the sign.
			mPool.MakeUnused(objectToMakeUnused);
            
            if (callDestroy)
            {
			    objectToMakeUnused.Destroy();
            }
		}

	}

}
