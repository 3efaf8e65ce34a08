/*
 * Pools StaticArtPiece entities for reuse. Initialize stores a content manager name and a screen
 * list, then fills the pool with twenty instances that are not added to managers. CreateNew draws
 * from the pool and grows it by one when it is empty. It then adds the instance to managers and to
 * whichever screen lists are set, and raises EntitySpawned. MakeUnused returns an instance to the
 * pool. Destroy clears all static state, so Initialize must run again before the next CreateNew.
 */
using System;
using mm.Entities;

using FlatRedBall;
using FlatRedBall.Graphics;
using FlatRedBall.Graphics.Animation;
using FlatRedBall.Graphics.Particle;
using FlatRedBall.Input;
using FlatRedBall.Instructions;
using FlatRedBall.Math.Geometry;
using FlatRedBall.Localization;
using FlatRedBall.Sound;

namespace mm.Factories
{
    public static class StaticArtPieceFactory
    {
        #region Fields

        static string mContentManagerName;

        /// <summary>
        /// Either list may be null; each Initialize overload sets only one of them.
        /// </summary>
        static FlatRedBall.Math.PositionedObjectList<StaticArtPiece> mScreenListReference;
        static FlatRedBall.Math.PositionedObjectList<mm.Entities.ArtPiece> mBaseScreenListReference;
        static Performance.PoolList<StaticArtPiece> mPool = new Performance.PoolList<StaticArtPiece>();
        public static Action<StaticArtPiece> EntitySpawned;

        #endregion

        #region Public Methods
        public static StaticArtPiece CreateNew()
        {
            return CreateNew(null);
        }

        public static StaticArtPiece CreateNew(Layer layer)
        {
            // Initialize must have set a non-empty name; calling this before that, or after
            // Destroy, throws.
            if (string.IsNullOrEmpty(mContentManagerName))
            {
                throw new Exception("You must first initialize the factory to use it.");
            }
            else
            {
                StaticArtPiece instance = null;

                instance = mPool.GetNextAvailable();

                if (instance == null)
                {
                    // Instances are built with addToManagers false; registration happens below, on
                    // the requested layer.
                    mPool.AddToPool( new StaticArtPiece(mContentManagerName, false));
                    instance = mPool.GetNextAvailable();
                }

                instance.AddToManagers(layer);







                if (mScreenListReference != null)
                {
                    mScreenListReference.Add(instance);
                }
                // An instance is added to both lists when both overloads of Initialize have been
                // called.
                if(mBaseScreenListReference != null)
                {
                    mBaseScreenListReference.Add(instance as mm.Entities.ArtPiece);
                }

                if (EntitySpawned != null)
                {
                    EntitySpawned(instance);
                }
                return instance;
            }
        }

        public static void Initialize(FlatRedBall.Math.PositionedObjectList<StaticArtPiece> listFromScreen, string contentManager)
        {
            mContentManagerName = contentManager;
            mScreenListReference = listFromScreen;

            // Each Initialize call adds another twenty instances, so calling both overloads leaves
            // forty in the pool.
            FactoryInitialize();
        }

        public static void Initialize(FlatRedBall.Math.PositionedObjectList<mm.Entities.ArtPiece> listFromScreen, string contentManager)
        {
            mContentManagerName = contentManager;
            mBaseScreenListReference = listFromScreen;

            FactoryInitialize();
        }

        public static void Destroy()
        {
            mContentManagerName = null;

            // We're going to drop all references for garbage collection.
            mScreenListReference = null;
            mBaseScreenListReference = null;

            mPool.Clear();

            // Clearing the callback keeps the next session from notifying handlers from the
            // previous one.
            EntitySpawned = null;
        }
        private static void FactoryInitialize()
        {
            for (int i = 0; i < 20; i++)
            {
                StaticArtPiece instance = new StaticArtPiece(mContentManagerName, false);
                mPool.AddToPool(instance);



            }

        }

        public static void MakeUnused(StaticArtPiece objectToMakeUnused)
        {
            MakeUnused(objectToMakeUnused, true);
        }

        /// <summary>
        /// Prepares the entity by making it available again by adding it back to the pool.
        /// Optionally calls Destroy on the entity, which can be suppressed by passing false
        /// </summary>
        public static void MakeUnused (StaticArtPiece objectToMakeUnused, bool callDestroy)
        {
            // The instance goes back to the pool before Destroy runs; pass false to skip Destroy.
            mPool.MakeUnused(objectToMakeUnused);
            if (callDestroy)
            {
                objectToMakeUnused.Destroy();
            }
        }
        #endregion

        #region Private Methods

        #endregion

    }
}
