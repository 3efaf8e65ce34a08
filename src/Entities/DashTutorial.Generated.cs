/*
 * A pooled entity built on TutorialMonk that shares its base class's static content manager name
 * and adds no drawable or collidable parts of its own. Construction runs through the base
 * constructor, and InitializeEntity loads this class's static content before the base
 * initialization runs. AddToManagers stores the layer, lets the base register everything, and then
 * calls CustomInitialize. Destroy tears down the base first and then, only while Used is set,
 * hands the instance back to DashTutorialFactory. Static loading is guarded by flags so that it
 * runs once per content-manager lifetime.
 */
using System;
using FlatRedBall;
using FlatRedBall.Instructions;
using FlatRedBall.Utilities;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;

namespace mm.Entities
{
	public partial class DashTutorial : mm.Entities.TutorialMonk, FlatRedBall.Graphics.IDestroyable, mm.Performance.IPoolable
	{
        // This is made static so that static lazy-loaded content can access it.
        public static new string ContentManagerName
        {
            get
            {
                // The getter and setter forward to TutorialMonk's static, so there is only one
                // stored name, and assigning it through either class changes it for both.
                return mm.Entities.TutorialMonk.ContentManagerName;
            }
            set
            {
                mm.Entities.TutorialMonk.ContentManagerName = value;
            }
        }

        public int Index { get; set; }
        /// <summary>
        /// Destroy reads Used to decide whether the instance is returned to DashTutorialFactory.
        /// </summary>
        public bool Used { get; set; }

        #region Initialize Methods

        public DashTutorial (string contentManagerName) : 
            this(contentManagerName, true)
        {
        }

		public DashTutorial (string contentManagerName, bool addToManagers) : 
			base(contentManagerName, addToManagers)
		{
            // This assignment runs after the base constructor has returned, so it sets the shared
            // static name again with the same value.
            ContentManagerName = contentManagerName;
		}

        protected override void InitializeEntity (bool addToManagers)
		{
			// Static content is loaded before base initialization, so anything the base sets up
			// can already rely on it.
			LoadStaticContent(ContentManagerName);
			base.InitializeEntity(addToManagers);
                    }

        #endregion


        #region AddToManagers
        
		public override void AddToManagers (FlatRedBall.Graphics.Layer layerToAddTo)
		{
            // The layer is recorded before the base call, so code that runs inside
            // base.AddToManagers sees the correct layer.
            LayerProvidedByContainer = layerToAddTo;

            base.AddToManagers(layerToAddTo);
			// CustomInitialize runs only after the base has finished adding the entity to the
			// managers.
			CustomInitialize();
        }

        #endregion

        #region Activity
        public override void Activity()
        {

			// Generated Activity
			base.Activity();
			CustomActivity();
        }

		#endregion
		
		#region Destroy
		
		public override void Destroy()
		{
			base.Destroy();

            if (Used)
            {
                // Only a pooled instance marked Used is handed back to the factory. The false
                // argument is passed because this call is made from inside Destroy itself.
                mm.Factories.DashTutorialFactory.MakeUnused(this, false);
            }

			CustomDestroy();
		}

        #endregion

		#region PostInitialize

		public override void PostInitialize ()
		{
			base.PostInitialize();
		}

		#endregion

		#region AddToManagersBottomUp

		public override void AddToManagersBottomUp (FlatRedBall.Graphics.Layer layerToAddTo)
		{
            // The transform is saved, zeroed and restored like this so that children attached at
            // this point get relative offsets measured from the origin. No attachments happen
            // between the zeroing and the restore, so X, Y, Z and the three rotations come back
            // unchanged.
            base.AddToManagersBottomUp(layerToAddTo);
		    // We move this back to 0 since graphics are at 0,0
		    float oldRotationX = this.RotationX;
			float oldRotationY = this.RotationY;
			float oldRotationZ = this.RotationZ;
			float oldX = this.X;
			float oldY = this.Y;
			float oldZ = this.Z;


		    this.X = 0;
			this.Y = 0;
			this.Z = 0;
			this.RotationX = 0;
			this.RotationY = 0;
			this.RotationZ = 0;


			this.X = oldX;
			this.Y = oldY;
			this.Z = oldZ;
			this.RotationX = oldRotationX;
			this.RotationY = oldRotationY;
			this.RotationZ = oldRotationZ;


		}

        #endregion

		#region ConvertToManuallyUpdated

		public override void ConvertToManuallyUpdated ()
		{
			base.ConvertToManuallyUpdated();
			// Dependencies are brought up to date first, so the absolute position that is frozen
			// by manual updating is the current one.
			this.ForceUpdateDependenciesDeep();
			FlatRedBall.SpriteManager.ConvertToManuallyUpdated(this);

		}

		#endregion


        /// <summary>
        /// ContentManagerName is overwritten on every call, even when the content is already
        /// loaded. The unload callback is registered at most once, under the lock, and never for
        /// the global manager, because the global manager is never unloaded through this path.
        /// </summary>
        public static void LoadStaticContent (string contentManagerName)
        {
            ContentManagerName = contentManagerName;
            if (!IsStaticContentLoaded)
            {
                IsStaticContentLoaded = true;

                lock (mLockObject)
                {
                    if (!mHasRegisteredUnload && ContentManagerName != FlatRedBall.FlatRedBallServices.GlobalContentManager)
                    {
                        FlatRedBall.FlatRedBallServices.GetContentManagerByName(ContentManagerName).AddUnloadMethod("DashTutorialStaticUnload", UnloadStaticContent);
                        mHasRegisteredUnload = true;
                    }
                }
                CustomLoadStaticContent(contentManagerName);
            }
        }
        #region Entity Methods

		/// <summary>
		/// Clearing both flags means the next LoadStaticContent call runs CustomLoadStaticContent
		/// again and registers a fresh unload callback.
		/// </summary>
		public static void UnloadStaticContent ()
        {

            IsStaticContentLoaded = false;
            mHasRegisteredUnload = false;
		}

        /// <summary>
        /// GetMember returns null for every name it is given.
        /// </summary>
        private object GetMember(string memberName)
        {
            return null;

        }

        public override void SetToIgnorePausing()
        {
            base.SetToIgnorePausing();
        }
        #endregion

		private static void CustomLoadStaticContent(string contentManagerName)
		{


		}

        /// <summary>
        /// These three fields are static, so one lock and one pair of load flags are shared by
        /// every DashTutorial.
        /// </summary>
        private static object mLockObject = new object();
        private static bool mHasRegisteredUnload = false;
        private static bool IsStaticContentLoaded = false;


	}
}
