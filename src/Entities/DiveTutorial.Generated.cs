/*
 * Adds engine lifecycle plumbing to the dive tutorial entity, which derives from TutorialMonk and
 * shares that base's content manager name through a static property. InitializeEntity loads static
 * content before the base initialization runs. AddToManagers, Activity and Destroy each run the
 * base step first and then the matching Custom hook in the partial class. Static flags make static
 * content loading run once, and UnloadStaticContent resets them so the next load runs again.
 */
using System;
using FlatRedBall;
using FlatRedBall.Instructions;
using FlatRedBall.Graphics.Animation;
using Microsoft.Xna.Framework;


namespace mm.Entities
{
	public partial class DiveTutorial : TutorialMonk, FlatRedBall.Graphics.IDestroyable
	{

        #region Fields

		// This is made static so that static lazy-loaded content can access it.
		public static new string ContentManagerName
		{
			// Reads and writes the base class's static name, so setting it here changes the value
			// TutorialMonk itself sees.
			get { return TutorialMonk.ContentManagerName; }
			set { TutorialMonk.ContentManagerName = value; }
		}
        
		public int Index {get; set;}
        
		public bool Used {get; set;}

		static object mLockObject = new object();
		static bool mHasRegisteredUnload = false;
		static bool IsStaticContentLoaded = false;
        
        #endregion

        #region Properties


		#endregion

        #region Events

        #endregion

        #region Methods

        public DiveTutorial(string contentManagerName) : 
            this(contentManagerName, true)
        {
        }

        public DiveTutorial(string contentManagerName, bool addToManagers)
            : base(contentManagerName, addToManagers)
        {
            // Set after base construction; the static property writes through to TutorialMonk.
            ContentManagerName = contentManagerName;
        }

		protected override void InitializeEntity (bool addToManagers)
		{
            // Static content is loaded before base initialization so that anything the base sets
            // up can rely on it.
            LoadStaticContent(ContentManagerName);

			base.InitializeEntity(addToManagers);

        }

        public override void AddToManagers (FlatRedBall.Graphics.Layer layerToAddTo)
        {
            LayerProvidedByContainer = layerToAddTo;
            base.AddToManagers(layerToAddTo);
            // CustomInitialize runs after the base has added the entity to managers, so custom
            // setup works on a registered entity.
            CustomInitialize();
        }

		public override void Activity()
		{
            base.Activity();
            CustomActivity();
		}

		public override void Destroy()
		{

            base.Destroy();

			// CustomDestroy runs after the base teardown has finished.
			CustomDestroy();


		}

        public override void PostInitialize ()
        {
            base.PostInitialize();
            // Each initialization starts out not diving; CustomActivity sets the flag when the
            // tutorial monk reaches its dive point.
            IsDiving  = false;
        }

        public override void AddToManagersBottomUp (FlatRedBall.Graphics.Layer layerToAddTo)
        {
            base.AddToManagersBottomUp(layerToAddTo);


            // Rotation and position are saved, zeroed and then written back, so the entity ends
            // with the same transform it had on entry.
            float oldRotationX = RotationX;
            float oldRotationY= RotationY;
            float oldRotationZ= RotationZ;
			float oldX = X;
			float oldY = Y;
			float oldZ = Z;
			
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

        public override void ConvertToManuallyUpdated()
        {
            base.ConvertToManuallyUpdated();
            // Dependencies are brought up to date before the entity leaves automatic updates, so
            // attached children keep their current positions.
            this.ForceUpdateDependenciesDeep();
            FlatRedBall.SpriteManager.ConvertToManuallyUpdated(this);
        }

		public static void LoadStaticContent(string contentManagerName)
		{
            ContentManagerName = contentManagerName;
			// Only the first call after a load or unload does work, but the name is updated on
			// every call.
			if (!IsStaticContentLoaded)
			{
                IsStaticContentLoaded = true;
                lock (mLockObject)
                {
                    // The unload callback is registered once, and never with the global content
                    // manager.
                    if (!mHasRegisteredUnload && ContentManagerName != FlatRedBallServices.GlobalContentManager)
                    {
                        FlatRedBallServices.GetContentManagerByName(ContentManagerName).AddUnloadMethod("DiveTutorialStaticUnload", UnloadStaticContent);
                        mHasRegisteredUnload = true;
                    }
                }
                CustomLoadStaticContent(contentManagerName);
			}
		}

		public static void UnloadStaticContent()
		{
			// Called by the content manager on unload; clearing both flags lets the next
			// LoadStaticContent load and register again.
			IsStaticContentLoaded = false;
			mHasRegisteredUnload = false;
		}



		
		

        #endregion

        #region IDestroyable Implementation

        #endregion
        private object GetMember(string memberName)
        {
            switch(memberName)
            {
            }
            // No member names are mapped, so every lookup returns null.
            return null;
        }

        

        public override void SetToIgnorePausing()
        {
            base.SetToIgnorePausing();
        }

        #region Extra Methods



        #endregion
	}
}
