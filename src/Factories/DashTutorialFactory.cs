/*
 * A static factory that builds DashTutorial entities for a screen. Initialize must be called first
 * to supply a content manager name and a list. CreateNew then builds an entity, adds it to the
 * managers on the given layer, appends it to whichever lists were supplied and raises
 * EntitySpawned. Destroy clears that state, after which CreateNew throws until Initialize runs
 * again.
 */
using FlatRedBall;
using FlatRedBall.Graphics.Animation;
using FlatRedBall.Graphics.Model;
using FlatRedBall.Graphics.Particle;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using FlatRedBall.Math;
using FlatRedBall.Math.Geometry;
using FlatRedBall.Graphics;
using FlatRedBall.Graphics.Texture;
using FlatRedBall.Math.Statistics;
using FlatRedBall.Math.Splines;
using FlatRedBall.Instructions;
using FlatRedBall.Content;
using FlatRedBall.Content.Model;
using FlatRedBall.AI.Pathfinding;
using FlatRedBall.Localization;
using FlatRedBall.Input;
using FlatRedBall.IO;
using FlatRedBall.Localization;
using FlatRedBall.Performance;

using mm.Entities;
using mm.Factories;
using mm.Performance;


namespace mm.Factories
{
	public static class DashTutorialFactory
    {
	    #region Fields
		/// <summary>
		/// Filled only by FactoryInitialize. CreateNew always builds a new entity and does not take
		/// one from this pool.
		/// </summary>
		private static PoolList<DashTutorial> mPool = new PoolList<DashTutorial>();
		
        private static string mContentManagerName;
        private static PositionedObjectList<DashTutorial> mScreenListReference;
        private static PositionedObjectList<TutorialMonk> mBaseScreenListReference;
		#endregion
		#region "Events"
		public static System.Action<DashTutorial> EntitySpawned;
		#endregion

		#region Methods
		
		public static DashTutorial CreateNew()
        {
			return CreateNew(null);
        }
		
		public static DashTutorial CreateNew(FlatRedBall.Graphics.Layer layer)
        {
			// A null or empty name means Initialize has not run, or Destroy has cleared it.
			if(string.IsNullOrEmpty(mContentManagerName))
			{
				throw new System.Exception("You must first initialize the factory to use it.");
			}
            DashTutorial toReturn = null;
			toReturn = new DashTutorial(mContentManagerName, false);
            toReturn.AddToManagers(layer);

            if (mScreenListReference != null)
            {
                mScreenListReference.Add(toReturn);
            }
            // A DashTutorial goes into both lists when both Initialize overloads have been called,
            // because each overload sets only its own list and both set the content manager name.
            if (mBaseScreenListReference != null) mBaseScreenListReference.Add(toReturn);
			
			if(EntitySpawned != null)
			{
				EntitySpawned(toReturn);
			}

            return toReturn;
		}
		
		public static void Initialize(PositionedObjectList<DashTutorial> listFromScreen, string contentManager)
		{
			mContentManagerName = contentManager;
            mScreenListReference = listFromScreen;
		}

        public static void Initialize(PositionedObjectList<TutorialMonk> listFromScreen, string contentManager)
        {
            mContentManagerName = contentManager;
            mBaseScreenListReference = listFromScreen;
        }
		
		#region Destroy Method
		public static void Destroy()
        {
			mContentManagerName = null;
			mScreenListReference = null;
			mBaseScreenListReference = null;
			mPool.Clear();
			
			EntitySpawned = null;
        }
		#endregion
		
		private static void FactoryInitialize()
		{
			// Builds 20 entities without adding them to the managers and stores them in the pool.
			for(int i = 0; i < 20; i++)
			{
				DashTutorial entity = new DashTutorial(mContentManagerName, false);
				mPool.AddToPool(entity);
			}
		}
		
		public static void MakeUnused(DashTutorial objectToMakeUnused)
		{
			MakeUnused(objectToMakeUnused, true);
		}
		
		/// <summary>
		/// Destroys the entity only when callDestroy is true. The pool is not touched either way.
		/// </summary>
		public static void MakeUnused(DashTutorial objectToMakeUnused, bool callDestroy)
		{
			if (callDestroy)
			{
				objectToMakeUnused.Destroy();
			}
		}
		#endregion        
	}
	
}
