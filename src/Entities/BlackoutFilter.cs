/*
 * Shows a shared black sprite as a positioned entity that can be layered, attached and destroyed
 * on its own. LoadStaticContent loads one scene into static state for every instance and registers
 * an unload callback with a non-global content manager. Each constructor then clones the
 * "blackfilter2" sprite from that scene into a per-instance field. AddToManagers registers the
 * entity, puts the clone on the given layer, and attaches it to the entity. Destroy removes both
 * the entity and the clone. UnloadStaticContent clears the static state so the next load starts
 * over.
 */
using System;
using FlatRedBall;
using FlatRedBall.Graphics.Animation;
using FlatRedBall.Graphics;
using FlatRedBall.Graphics.Model;
using FlatRedBall.Graphics.Particle;
using FlatRedBall.Input;
using FlatRedBall.Instructions;
using FlatRedBall.Math;
using FlatRedBall.Math.Geometry;
using FlatRedBall.Math.Paths;
using FlatRedBall.Math.Splines;
using FlatRedBall.Localization;
using FlatRedBall.Performance.Measurement;
using FlatRedBall.Utilities;

using FlatRedBall.Debugging;





using mm.Screens;

namespace mm.Entities
{
	public class BlackoutFilter : PositionedObject, FlatRedBall.Graphics.IDestroyable
	{
        #region Fields

        /// <summary>
        /// Guards the unload-callback registration so LoadStaticContent calls register it at most
        /// once per load cycle.
        /// </summary>
        static object mLockObject = new object();
        static bool mHasRegisteredUnload = false;
        /// <summary>
        /// Set before the scene is loaded and cleared only by UnloadStaticContent, which lets a
        /// later LoadStaticContent reload it.
        /// </summary>
        static bool IsStaticContentLoaded = false;
        
        // This is made static so that static lazy-loaded content can access it.
        public static string ContentManagerName { get; set; }
		
		/// <summary>
		/// Shared by all instances; each instance clones a sprite from it instead of using the
		/// scene's sprite directly.
		/// </summary>
		private static FlatRedBall.Scene SceneFile;
			    
		private FlatRedBall.Sprite mEntireScene;

		protected Layer LayerProvidedByContainer;

		protected bool mIsPaused;
		
		#endregion
		
		#region Properties

		public FlatRedBall.Sprite EntireScene
		{
			get
			{
				return mEntireScene;
			}
		}

		#endregion
		
        #region Events
		
		#region Event Functions

        
        #endregion
		
        public int Index { get; set; }
        
        public bool Used { get; set; } 
        
		public BlackoutFilter (string contentManagerName) : 
			this (contentManagerName, true)
		{
		}
		
			
		public BlackoutFilter (string contentManagerName, bool addToManagers) : 
			base()
		{
			ContentManagerName = contentManagerName;
			
        	
			InitializeEntity(addToManagers);
		}

		protected virtual void InitializeEntity(bool addToManagers)
		{
            LoadStaticContent(ContentManagerName);
			
			// instantiate the fields
			
				
			
			mEntireScene = SceneFile.Sprites.FindByName("blackfilter2").Clone();
			
			
			
			
			
            
			PostInitialize();
			// With addToManagers false, the caller must call AddToManagers itself with the layer
			// before the clone is layered or attached.
			if (addToManagers)
			{
				AddToManagers(null);
			}
			
            
		}

		public virtual void AddToManagers (Layer layerToAddTo)
		{
            LayerProvidedByContainer = layerToAddTo;
			
			
			
			
			SpriteManager.AddPositionedObject(this);
			// CustomInitialize runs after this, so it already sees the sprite layered and
			// attached.
			AddToManagersBottomUp(layerToAddTo);
			CustomInitialize();
		}

		public virtual void Activity()
		{
			CustomActivity();
		}

		public virtual void Destroy()
		{
            SpriteManager.RemovePositionedObject(this);
			

			
			
			
			if (EntireScene != null)
			{
				SpriteManager.RemoveSprite(EntireScene);
			}

			

			CustomDestroy();
		}
		
		public virtual void PostInitialize()
		{
		}

		public virtual void AddToManagersBottomUp (Layer layerToAddTo)
		{
            // The entity is moved to the origin and unrotated while attaching, because AttachTo
            // with true derives the child's relative values from current world values. The
            // sprite's own position thus becomes its offset. For example, a sprite at X=3 under a
            // parent at X=10 would otherwise get RelativeX=-7 instead of 3.
            var oldRotationX = RotationX;
            var oldRotationY = RotationY;
            var oldRotationZ = RotationZ;
     
            var oldX = X;
            var oldY = Y;
            var oldZ = Z;
     
            X = 0;
            Y = 0;
            Z = 0;
            RotationX = 0;
            RotationY = 0;
            RotationZ = 0;
	

			SpriteManager.AddToLayer(mEntireScene, layerToAddTo);
			// A parent already set elsewhere is left in place.
			if (EntireScene.Parent == null)
			{
				EntireScene.AttachTo(this, true);
			}
            
            X = oldX;
            Y = oldY;
            Z = oldZ;

            RotationX = oldRotationX;
            RotationY = oldRotationY;
            RotationZ = oldRotationZ;
		}
        
        public virtual void ConvertToManuallyUpdated()
        {
            // Dependencies are brought up to date first, so the positions frozen by the conversion
            // are current.
            this.ForceUpdateDependenciesDeep();
            SpriteManager.ConvertToManuallyUpdated(this);
            SpriteManager.ConvertToManuallyUpdated(this.EntireScene);
        }
        
                
        public static void LoadStaticContent(string contentManagerName)
        {
        	ContentManagerName = contentManagerName;
            
                        
            // Only the first call after a load or unload cycle does any work. Later calls just
            // update ContentManagerName.
            if (!IsStaticContentLoaded)
            {
                IsStaticContentLoaded = true;
                lock (mLockObject)
                {
                    // Registration is skipped for the global content manager.
                    if (!mHasRegisteredUnload && ContentManagerName != FlatRedBallServices.GlobalContentManager)
                    {
                        FlatRedBallServices.GetContentManagerByName(ContentManagerName).AddUnloadMethod("BlackoutFilterStaticUnload", UnloadStaticContent);
                        mHasRegisteredUnload = true;
                    }
                }
				bool registerUnload = false;
                // Checking before Load tells whether this call is the one that brings the scene
                // in. Only then is the post-load registration attempted.
                if (!FlatRedBallServices.IsLoaded<FlatRedBall.Scene>(@"content/entities/blackoutfilter/scenefile.scnx", ContentManagerName))
                {
                    registerUnload = true;
                }
                SceneFile = FlatRedBallServices.Load<FlatRedBall.Scene>(@"content/entities/blackoutfilter/scenefile.scnx", ContentManagerName);
                if (registerUnload && ContentManagerName != FlatRedBallServices.GlobalContentManager)
                {
                    lock (mLockObject)
                    {
                        if (!mHasRegisteredUnload && ContentManagerName != FlatRedBallServices.GlobalContentManager)
                        {
                            FlatRedBallServices.GetContentManagerByName(ContentManagerName).AddUnloadMethod("BlackoutFilterStaticUnload", UnloadStaticContent);
                            mHasRegisteredUnload = true;
                        }
                    }
                }


                CustomLoadStaticContent(ContentManagerName);
                
            }
        }

        public static void UnloadStaticContent()
        {
            IsStaticContentLoaded = false;
            // Resetting both flags lets the next LoadStaticContent reload the scene and register
            // the callback again.
            mHasRegisteredUnload = false;

            if (SceneFile != null)
            {
                // The argument is true only for a non-global content manager.
                SceneFile.RemoveFromManagers(ContentManagerName != FlatRedBall.FlatRedBallServices.GlobalContentManager);
                SceneFile = null;
            }
        }

		
        /// <summary>
        /// Returns null for any name other than "SceneFile".
        /// </summary>
        public static object GetStaticMember (string memberName)
        {
            switch(memberName)
            {
				
				case "SceneFile":
					return SceneFile;
				
            }
            
            return null;
        }
		
		
        private object GetMember(string memberName)
        {
            switch(memberName)
            {
                
				
				case  "SceneFile":
					return SceneFile;
				
            }
            
            return null;
        }


		public override void Pause(InstructionList instructions)
		{
			base.Pause(instructions);
			
			// Set after the base pause, so the flag reflects the state once the instructions are
			// paused.
			mIsPaused = true;
			
		}
		
		
		public virtual void SetToIgnorePausing()
		{
			InstructionManager.IgnorePausingFor(this);
			InstructionManager.IgnorePausingFor(EntireScene);
		}

		private void CustomInitialize()
		{
		}

		private void CustomActivity()
		{
		}

		private void CustomDestroy()
		{
		}

		private static void CustomLoadStaticContent(string contentManagerName)
		{
		}

		#endregion
	}
}
