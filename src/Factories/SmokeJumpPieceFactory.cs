/*
 * A static pool for SmokeJumpPiece instances. Initialize stores the content manager name and a
 * screen list, then fills the pool with twenty pieces that are not yet added to the managers.
 * CreateNew takes a free piece, growing the pool by one when none is free, adds it to the managers
 * and the stored lists, and raises EntitySpawned. MakeUnused returns a piece to the pool. Destroy
 * clears all of this state, so CreateNew throws until Initialize runs again.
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
    public static class SmokeJumpPieceFactory
    {
        static string mContentManagerName;
        /// <summary>
        /// Set by the typed Initialize overload, while mBaseScreenListReference is set by the
        /// ArtPiece overload. A new piece goes into whichever list is set, or into both.
        /// </summary>
        static FlatRedBall.Math.PositionedObjectList<SmokeJumpPiece> mScreenListReference = null;
        static FlatRedBall.Math.PositionedObjectList<ArtPiece> mBaseScreenListReference = null;
        public static Action<SmokeJumpPiece> EntitySpawned;
        
        static PoolList<SmokeJumpPiece> mPool = new PoolList<SmokeJumpPiece>();
		
		public static SmokeJumpPiece CreateNew()
        {
			return CreateNew(null);
		}

        public static SmokeJumpPiece CreateNew(Layer layer)
        {
            // A null or empty name shows that the factory has not been initialized, or has been
            // destroyed since.
            if(string.IsNullOrEmpty(mContentManagerName))
            {
				throw new System.Exception("You must first initialize the factory to use it.");
			}

            SmokeJumpPiece instance = null;
			instance = mPool.GetNextAvailable();
			// Every pooled piece is in use, so one more is built with false (not added to
			// managers) and becomes part of the pool for later reuse.
			if (instance == null)
			{            
				// Make a new SmokeJumpPiece, add it to the pool and take it from there
				mPool.AddToPool(new SmokeJumpPiece(mContentManagerName, false));
				instance = mPool.GetNextAvailable();
			}
            // Pieces are added to the managers only when handed out, which is why pooled pieces
            // are built with false.
            instance.AddToManagers(layer);
            
            
            
            if(mScreenListReference != null)
            {
                mScreenListReference.Add(instance);
            }
            
            if (mBaseScreenListReference != null)
            {
                mBaseScreenListReference.Add(instance);
            }

            if(EntitySpawned != null)
            {
                EntitySpawned(instance);
            }
            
            return instance;
            
        }

        public static void Initialize(FlatRedBall.Math.PositionedObjectList<SmokeJumpPiece> listFromScreen, string contentManager)
        {
            mContentManagerName = contentManager;
             
            mScreenListReference = listFromScreen;
            // Each Initialize call adds another twenty pieces, so calling both overloads without
            // Destroy in between leaves forty in the pool.
            FactoryInitialize();
        }
        
        public static void Initialize(FlatRedBall.Math.PositionedObjectList<ArtPiece> listFromScreen, string contentManager)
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
            int numberInPool = 20;
            for (int i = 0; i < numberInPool; i++)
			{
	            // This has a false on the end so that it is not added to managers:
	            SmokeJumpPiece newInstance = new SmokeJumpPiece(mContentManagerName, false);

				mPool.AddToPool(newInstance);
			}
        }

		public static void MakeUnused(SmokeJumpPiece objectToMakeUnused)
		{
			MakeUnused(objectToMakeUnused, true);
		}

		/// <summary>
		/// If you don't destroy the object, then you have to manually remove it from the top level screen list.
		/// </summary>
		/// <param name="objectToMakeUnused"></param>
		public static void MakeUnused(SmokeJumpPiece objectToMakeUnused, bool callDestroy)
		{
			// The piece is returned to the pool before any Destroy, so it is free again even when
			// callDestroy is false and it remains in the managers.
			mPool.MakeUnused(objectToMakeUnused);

			if (callDestroy)
			{
				objectToMakeUnused.Destroy();
			}
		}



    }
}
