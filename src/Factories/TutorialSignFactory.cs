/*
 * A static factory that creates TutorialSign entities once Initialize has supplied a content
 * manager name and, optionally, the screen's list. CreateNew constructs each sign without adding
 * it to the managers, then adds it to the given layer, adds it to the screen list if one was set,
 * and raises EntitySpawned. Destroy clears all factory state, so CreateNew throws again until
 * Initialize is called. Both MakeUnused overloads end by calling the sign's Destroy method.
 */
using System;
using FlatRedBall;
using FlatRedBall.Graphics;
using Microsoft.Xna.Framework;
using FlatRedBall.Math;
using FlatRedBall.Math.Geometry;
using FlatRedBall.Instructions;
using mm.Entities;
using mm.Factories;
using mm.Performance;

namespace mm.Factories
{
	public static class TutorialSignFactory
	{
        private static string mContentManagerName;

        private static PositionedObjectList<mm.Entities.TutorialSign> mScreenListReference;

        private static mm.Performance.PoolList<mm.Entities.TutorialSign> mPool = new mm.Performance.PoolList<mm.Entities.TutorialSign>();
        public static Action<mm.Entities.TutorialSign> EntitySpawned;

        public static mm.Entities.TutorialSign CreateNew ()
        {
            // Passing a null layer hands null to AddToManagers as the layer.
            return CreateNew(null);
        }

        public static mm.Entities.TutorialSign CreateNew (FlatRedBall.Graphics.Layer layer)
        {
            // A null or empty name means Initialize has not been called, or Destroy has run since,
            // so creation is refused.
            if (string.IsNullOrEmpty(mContentManagerName))
            {
				throw new Exception("You must first initialize the factory to use it.");

            }

            mm.Entities.TutorialSign instance = null;

            // The false argument stops the constructor from adding the sign to the managers, so
            // the AddToManagers call below can use the requested layer.
            instance = new mm.Entities.TutorialSign(mContentManagerName, false);

            instance.AddToManagers(layer);

            // Without a screen list, the sign is still created and added to the managers, but it
            // is not tracked in any list.
            if (mScreenListReference != null)
            {
                mScreenListReference.Add(instance);
            }
            if (EntitySpawned != null)
            {
                EntitySpawned(instance);
            }

            return instance;
        }
        /// <summary>
        /// Must be called before CreateNew; calling it again replaces both the content manager name
        /// and the screen list.
        /// </summary>
        public static void Initialize(PositionedObjectList<mm.Entities.TutorialSign> listFromScreen, string contentManager)
        {
            mContentManagerName = contentManager;
            mScreenListReference = listFromScreen;
        }
        public static void Destroy()
        {
            mContentManagerName = null;
            mScreenListReference = null;
            // Clearing the pool and the EntitySpawned subscribers means no instances or handlers
            // carry over to the next Initialize.
            mPool.Clear();
            EntitySpawned = null;
        }

        private static void FactoryInitialize()
        {
            // Builds 20 signs with addToManagers set to false and stores them in mPool.
            for (int i = 0; i < 20; i++)
            {
                mm.Entities.TutorialSign instance = new mm.Entities.TutorialSign(mContentManagerName, false);
                mPool.AddToPool(instance);

            }
        }
        public static void MakeUnused(mm.Entities.TutorialSign objectToMakeUnused)
        {
            MakeUnused(objectToMakeUnused, true);
        }

        public static void MakeUnused(mm.Entities.TutorialSign objectToMakeUnused, bool callDestroy)
        {
            // The sign's Destroy is called whatever value callDestroy has.
            objectToMakeUnused.Destroy();
        }
    }
}
