/*
 * Hands out TreePiece entities from a static pool so pieces are reused rather than rebuilt.
 * Initialize must run first: it stores the content manager name and a screen list, and pre-builds
 * 20 pieces. CreateNew takes a free piece, or builds one when none is free, then adds it to
 * managers, appends it to whichever screen lists were given and raises EntitySpawned. MakeUnused
 * returns a piece to the pool, and Destroy forgets the lists, the pool and the subscribers.
 */
using System;
using FlatRedBall;
using FlatRedBall.Instructions;
using FlatRedBall.Graphics.Animation;
using FlatRedBall.Graphics;
using mm.Performance;
using mm.Entities;


namespace mm.Factories
{
	public static class TreePieceFactory
	{
		static string mContentManagerName;
        static PoolList<mm.Entities.TreePiece> mPool = new PoolList<mm.Entities.TreePiece>();
        static FlatRedBall.Math.PositionedObjectList<mm.Entities.TreePiece> mScreenListReference = null;
        static FlatRedBall.Math.PositionedObjectList<mm.Entities.ArtPiece> mBaseScreenListReference = null;

        public static Action<TreePiece> EntitySpawned; 

		public static TreePiece CreateNew()
		{
			return CreateNew(null);
		}

		public static TreePiece CreateNew(FlatRedBall.Graphics.Layer layer)
		{
			// Initialize sets the name and Destroy clears it, so any call made outside that window
			// throws.
			if (string.IsNullOrEmpty(mContentManagerName))
			{
				throw new System.Exception("You must first initialize the factory to use it.");
			}

            TreePiece instance = null;
            instance = mPool.GetNextAvailable();

            // If null, we create a new one 
            if (instance == null)
            {
                // The new piece is built with addToManagers false; the AddToManagers call below
                // registers it, as it does for reused pieces.
                mPool.AddToPool(new TreePiece(mContentManagerName, false));
                instance = mPool.GetNextAvailable();

            }

            // Add it to managers before calling the event this causes,
            // but after adding it to the pool.
            instance.AddToManagers(layer);

            if (mScreenListReference != null)
            {
                mScreenListReference.Add(instance);
            }

            if (mBaseScreenListReference != null)
                mBaseScreenListReference.Add(instance);

            if (EntitySpawned != null)
            {
                EntitySpawned(instance);
            }


            return instance; 
		}

        /// <summary>
        /// Each of the two overloads sets only its own list, so calling both makes CreateNew add
        /// every piece to both lists. Each call also pre-builds another 20 pieces.
        /// </summary>
        public static void Initialize(FlatRedBall.Math.PositionedObjectList<TreePiece> listFromScreen, string contentManager)
        {
            mContentManagerName = contentManager;
            mScreenListReference = listFromScreen;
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
            int numberToPreGenerate = 20;
            for (int i = 0; i < numberToPreGenerate; i++)
            {
                mm.Entities.TreePiece instance = new mm.Entities.TreePiece(mContentManagerName, false);
                mPool.AddToPool(instance);
            }

        }

             
		public static void MakeUnused(TreePiece objectToMakeUnused)
		{
            MakeUnused(objectToMakeUnused, true);
		}

        /// <summary>
        /// Pass callDestroy as false when the piece is already destroying itself, so that Destroy
        /// does not run twice.
        /// </summary>
        public static void MakeUnused(TreePiece objectToMakeUnused, bool callDestroy)
		{
            mPool.MakeUnused(objectToMakeUnused);
            if (callDestroy)
            {
                objectToMakeUnused.Destroy();
            }
		}
	}
}
