/*
 * A static pool of TutorialArrow instances, which Initialize fills with twenty arrows that are not
 * yet added to the managers. CreateNew refuses to run until Initialize has stored a content
 * manager name. It then reuses a free arrow or adds one more to the pool, adds it to the managers
 * and the screen list, and raises EntitySpawned. MakeUnused gives an arrow back and optionally
 * destroys it, and Destroy forgets the name, list, pool and handler.
 */
using System;
using FlatRedBall;
using FlatRedBall.Graphics;
using FlatRedBall.Graphics.Animation;
using FlatRedBall.Graphics.Particle;
using FlatRedBall.Instructions;
using FlatRedBall.Math;
using mm.Entities;

using FlatRedBall.Math.Splines;
using FlatRedBall.Audio;
using mm.Performance;


namespace mm.Factories
{
    public static class TutorialArrowFactory
    {
        static string mContentManagerName;
        static FlatRedBall.Math.PositionedObjectList<TutorialArrow> mScreenListReference = null;
        public static Action<TutorialArrow> EntitySpawned;
        
        static PoolList<TutorialArrow> mPool = new PoolList<TutorialArrow>();
		
		public static TutorialArrow CreateNew()
        {
			return CreateNew(null);
		}

        public static TutorialArrow CreateNew(Layer layer)
        {
            // Destroy sets the name back to null, so this check also catches use after the factory
            // was torn down.
            if(string.IsNullOrEmpty(mContentManagerName))
            {
				throw new System.Exception("You must first initialize the factory to use it.");
			}

            TutorialArrow instance = null;
			instance = mPool.GetNextAvailable();
			// The pool grows by one whenever it runs dry. The new arrow is built with false and is
			// added to the managers only below.
			if (instance == null)
			{            
				// Make a new TutorialArrow, add it to the pool and take it from there
				mPool.AddToPool(new TutorialArrow(mContentManagerName, false));
				instance = mPool.GetNextAvailable();
			}
            instance.AddToManagers(layer);
            
            
            
            // Without a list from Initialize, the arrow is only added to the managers.
            if(mScreenListReference != null)
            {
                mScreenListReference.Add(instance);
            }
            
            if(EntitySpawned != null)
            {
                EntitySpawned(instance);
            }
            
            return instance;
            
        }

        public static void Initialize(FlatRedBall.Math.PositionedObjectList<TutorialArrow> listFromScreen, string contentManager)
        {
            mContentManagerName = contentManager;
             
            mScreenListReference = listFromScreen;
            // Runs after the name is stored, because every pooled arrow is constructed with
            // mContentManagerName. A second call adds twenty more arrows.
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
            int numberInPool = 20;
            for (int i = 0; i < numberInPool; i++)
			{
	            // This has a false on the end so that it is not added to managers:
	            TutorialArrow newInstance = new TutorialArrow(mContentManagerName, false);

				mPool.AddToPool(newInstance);
			}
        }

		public static void MakeUnused(TutorialArrow objectToMakeUnused)
		{
			MakeUnused(objectToMakeUnused, true);
		}

		/// <summary>
		/// If you don't destroy the object, then you have to manually remove it from the top level screen list.
		/// </summary>
		/// <param name="objectToMakeUnused"></param>
		public static void MakeUnused(TutorialArrow objectToMakeUnused, bool callDestroy)
		{
			// The arrow is freed in the pool first. With callDestroy true, it is then also removed
			// through its own Destroy.
			mPool.MakeUnused(objectToMakeUnused);

			if (callDestroy)
			{
				objectToMakeUnused.Destroy();
			}
		}



    }
}
