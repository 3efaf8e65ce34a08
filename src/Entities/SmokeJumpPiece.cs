/*
 * Shows a smoke animation sprite cloned from a shared scene, fades it out, and destroys the entity
 * once its alpha reaches zero. The scene and animation chain are static content, loaded once per
 * content manager and released through an unload callback registered with that manager.
 * InitializeEntity clones the sprite and records its starting transform, frame and alpha into
 * static reset fields. AddToManagersBottomUp writes those values back each time the entity is
 * added, so a pooled instance that is reused starts from the same state as a new one. Destroy
 * hands the instance back to SmokeJumpPieceFactory when Used is set.
 */
using System;
using System.Linq;
using FlatRedBall;
using FlatRedBall.Instructions;
using FlatRedBall.Graphics;
using mm.Performance;
using FlatRedBall.IO;
using FlatRedBall.Graphics.Animation;
using FlatRedBall.Content.Scene;
using FlatRedBall.Math;

namespace mm.Entities
{
	//Entity used to dispaly blue smoke that unfurls at the center of the screen after the monk jumps
	//which ultimately sets off the addition of obstacles into the level
	//implements for smart pooling
	public class SmokeJumpPiece : ArtPiece, FlatRedBall.Graphics.IDestroyable, mm.Performance.IPoolable
	{
		/// <summary>
		/// Shared scene that holds the source sprite cloned in InitializeEntity; it is null until
		/// LoadStaticContent runs and again after UnloadStaticContent.
		/// </summary>
		private static FlatRedBall.Scene VisualRepresentationFile;
		/// <summary>
		/// Animation chain list loaded with the scene; this class reads it only through
		/// GetStaticMember and GetMember.
		/// </summary>
		private static FlatRedBall.Graphics.Animation.AnimationChainList SmokeJumpChain;
		/// <summary>
		/// The reset fields are static, so every new instance overwrites them with values read from
		/// the same scene sprite, and AddToManagersBottomUp copies them back onto whichever
		/// instance is being added.
		/// </summary>
		private static float VisualRepresentationXReset;
		private static float VisualRepresentationYReset;
		private static float VisualRepresentationZReset;
		private static float VisualRepresentationXVelocityReset;
		private static float VisualRepresentationYVelocityReset;
		private static float VisualRepresentationZVelocityReset;
		private static float VisualRepresentationRotationXReset;
		private static float VisualRepresentationRotationYReset;
		private static float VisualRepresentationRotationZReset;
		private static float VisualRepresentationRotationXVelocityReset;
		private static float VisualRepresentationRotationYVelocityReset;
		private static float VisualRepresentationRotationZVelocityReset;
		private static string VisualRepresentationCurrentChainNameReset;
		private static int VisualRepresentationCurrentFrameIndexReset;
		private static float VisualRepresentationAlphaReset;
		private static float VisualRepresentationAlphaRateReset;


        /// <summary>
        /// The static member that manages which content manager is used to load textures.
        /// Setting this will effect objects of all types.
        /// </summary>
        public new static string ContentManagerName
        {
            get
            {
                // The new modifier hides ArtPiece's property instead of overriding it, but both
                // names read and write the same ArtPiece storage.
                return ArtPiece.ContentManagerName;
            }
            set
            {
                ArtPiece.ContentManagerName = value;
            }
        }


        /// <summary>
        /// Index which tells where the object is in memory
        /// </summary>
        public int Index
        {
            get;
            set;
        }


        /// <summary>
        /// Bool used to indicate that the object is in use
        /// </summary>
        public bool Used
        {
            // Destroy reads this flag to decide whether the instance must be handed back to
            // SmokeJumpPieceFactory.
            get;
            set;
        }


        public SmokeJumpPiece(string contentManagerName) 
			: this(contentManagerName, true)
        {
        }


        public SmokeJumpPiece(string contentManagerName, bool addToManagers) 
			: base(contentManagerName, addToManagers)
        {
            ContentManagerName = contentManagerName;
        }


        protected override void InitializeEntity(bool addToManagers)
        {
            LoadStaticContent(ContentManagerName);
			
			
            // LoadStaticContent has to run first, because VisualRepresentationFile stays null
            // until it does; cloning gives each instance its own sprite and leaves the scene's
            // sprite untouched.
            mVisualRepresentation = VisualRepresentationFile.Sprites.FindByName("smokeframe011").Clone();

            // Captures the clone's starting state before anything moves or animates it, so later
            // restores return the sprite to the scene's authored values.
            VisualRepresentationXReset = mVisualRepresentation.X;
            VisualRepresentationYReset = mVisualRepresentation.Y;
            VisualRepresentationZReset = mVisualRepresentation.Z;
            VisualRepresentationXVelocityReset = mVisualRepresentation.XVelocity;
            VisualRepresentationYVelocityReset = mVisualRepresentation.YVelocity;
            VisualRepresentationZVelocityReset = mVisualRepresentation.ZVelocity;
            VisualRepresentationRotationXReset = mVisualRepresentation.RotationX;
            VisualRepresentationRotationYReset = mVisualRepresentation.RotationY;
            VisualRepresentationRotationZReset = mVisualRepresentation.RotationZ;
            VisualRepresentationRotationXVelocityReset = mVisualRepresentation.RotationXVelocity;
            VisualRepresentationRotationYVelocityReset = mVisualRepresentation.RotationYVelocity;
            VisualRepresentationRotationZVelocityReset = mVisualRepresentation.RotationZVelocity;
            
			VisualRepresentationCurrentChainNameReset = VisualRepresentation.CurrentChainName;
            VisualRepresentationCurrentFrameIndexReset = VisualRepresentation.CurrentFrameIndex;
            VisualRepresentationAlphaReset = VisualRepresentation.Alpha;
            VisualRepresentationAlphaRateReset = VisualRepresentation.AlphaRate;
			
            // Runs after the sprite is cloned, so any base work that adds the entity to managers
            // finds mVisualRepresentation already set.
            base.InitializeEntity(addToManagers);
        }


        // Called when the Entity is added to managers. If the Entity wasn't created through the FactoryManager
        // this will be called from the constructor. If the Entity was created through the FactoryManager then
        // this will be called when Factory.CreateNew is called.
        // We pass in the Layer that this Entity will belong to so that it is able to remove it if it is later
        // destroyed.
        public override void AddToManagers (FlatRedBall.Graphics.Layer layerToAddTo)
        {
            // Stored before the base call so later removal can use the layer this entity was added
            // to.
            LayerProvidedByContainer = layerToAddTo;
            
            base.AddToManagers(layerToAddTo);
            
            // Runs last, so its AlphaRate of -2 takes effect after whatever the base add step
            // restores.
            CustomInitialize();
        }
        
        
        public override void Activity()
        {
            base.Activity();
            
            // This is called after all physics and   movement logic has been handled.
            CustomActivity();
        }
		
		
        public override void Destroy()
        {
            // Factory return and sprite removal come after the base teardown; CustomDestroy is
            // last.
            base.Destroy();
            
            // If this Entity belongs to a Factory then it needs to tell the Factory to remove it.
            if (Used == true)
            {
                mm.Factories.SmokeJumpPieceFactory.MakeUnused(this, false);
            }
            
			// Make sure the visual representation is removed
            if (mVisualRepresentation != null)
            {
                FlatRedBall.SpriteManager.RemoveSprite(mVisualRepresentation);
            }
            
            CustomDestroy();
        }
		
		
        public override void PostInitialize ()
        {
            base.PostInitialize ();
        }


        /// <summary>
        /// Position and rotation are zeroed around AttachTo because AttachTo(this, true) computes
        /// the sprite's relative offset from current absolute positions. For example, with a reset
        /// X of 5 and the entity at X 100, attaching without zeroing would store a relative X of
        /// -95. With zeroing it stores 5, and the sprite sits at 105 once X is restored.
        /// </summary>
        public override void AddToManagersBottomUp (FlatRedBall.Graphics.Layer layerToAddTo)
        {
            base.AddToManagersBottomUp (layerToAddTo);
            float oldRotationX = RotationX;
            float oldRotationY = RotationY;
            float oldRotationZ = RotationZ;
            
            float oldX = X;
            float oldY = Y;
            float oldZ = Z;

            X = 0;
            Y = 0;
            Z = 0;

            RotationX = 0;
            RotationY = 0;
            RotationZ = 0;
            
            FlatRedBall.SpriteManager.AddToLayer(mVisualRepresentation, layerToAddTo);

                        mVisualRepresentation.X = VisualRepresentationXReset;
            mVisualRepresentation.Y = VisualRepresentationYReset;
            mVisualRepresentation.Z = VisualRepresentationZReset;
            mVisualRepresentation.XVelocity = VisualRepresentationXVelocityReset;
            mVisualRepresentation.YVelocity = VisualRepresentationYVelocityReset;
            mVisualRepresentation.ZVelocity = VisualRepresentationZVelocityReset;
            mVisualRepresentation.RotationX = VisualRepresentationRotationXReset;
            mVisualRepresentation.RotationY = VisualRepresentationRotationYReset;
            mVisualRepresentation.RotationZ = VisualRepresentationRotationZReset;
            mVisualRepresentation.RotationXVelocity = VisualRepresentationRotationXVelocityReset;
            mVisualRepresentation.RotationYVelocity = VisualRepresentationRotationYVelocityReset;
            mVisualRepresentation.RotationZVelocity = VisualRepresentationRotationZVelocityReset;
            
            			mVisualRepresentation.CurrentChainName = VisualRepresentationCurrentChainNameReset;
			mVisualRepresentation.CurrentFrameIndex = VisualRepresentationCurrentFrameIndexReset;
			mVisualRepresentation.Alpha = VisualRepresentationAlphaReset;
			mVisualRepresentation.AlphaRate = VisualRepresentationAlphaRateReset;

			// Attaches only once; a reused pooled instance keeps its existing attachment and only
			// has its values reset.
			if (this.mVisualRepresentation.Parent == null)
            {
                this.mVisualRepresentation.AttachTo(this, true);
            }

            // Restoring the entity moves the attached sprite with it, keeping the reset values as
            // offsets.
            X = oldX;
            Y = oldY;
            Z = oldZ;

            RotationX = oldRotationX;
            RotationY = oldRotationY;
            RotationZ = oldRotationZ;
			
			
        }
        
        public override void ConvertToManuallyUpdated()
        {
            base.ConvertToManuallyUpdated();
            // Brings attached positions up to date before the managers stop updating this object
            // and its sprite.
            this.ForceUpdateDependenciesDeep();
            FlatRedBall.SpriteManager.ConvertToManuallyUpdated(this);
            FlatRedBall.SpriteManager.ConvertToManuallyUpdated(this.mVisualRepresentation);
        }
        
        
                /// <summary>
                /// Guards unload registration so the callback is added at most once per load cycle.
                /// </summary>
                private static object mLockObject = new object();
        private static bool mHasRegisteredUnload = false;

        /// <summary>
        /// Dictates whether static (shared) content has been loaded. If static content has not been loaded,
        /// then it should be loaded in LoadStaticContent.
        /// </summary>
        private static bool IsStaticContentLoaded = false;
        /// <summary>
        /// The name is updated on every call, but loading happens only while IsStaticContentLoaded
        /// is false. The flag is set before the loads, and UnloadStaticContent clears it so the
        /// next call loads again. Registration is skipped for the global content manager.
        /// </summary>
        public static void LoadStaticContent(string contentManagerName)
        {
            ContentManagerName = contentManagerName;
            if (!IsStaticContentLoaded)
            {
                IsStaticContentLoaded = true;
                lock (mLockObject)
                {
                    if (!mHasRegisteredUnload && ContentManagerName != FlatRedBallServices.GlobalContentManager)
                    {
                        FlatRedBall.FlatRedBallServices.GetContentManagerByName(ContentManagerName).AddUnloadMethod("SmokeJumpPieceStaticUnload", UnloadStaticContent);
                        mHasRegisteredUnload = true;
                    }
                }
                				bool loadedAnyStaticMember = false;
                // The IsLoaded check only records whether this asset is new to the manager; Load
                // below runs either way and returns the asset for the chosen manager.
                if (!FlatRedBall.FlatRedBallServices.IsLoaded<FlatRedBall.Scene>(@"content/entities/smokejumppiece/visualrepresentationfile.scnx", ContentManagerName))
                {
                    loadedAnyStaticMember = true;
                }
				VisualRepresentationFile = FlatRedBall.FlatRedBallServices.Load<FlatRedBall.Scene>(@"content/entities/smokejumppiece/visualrepresentationfile.scnx", ContentManagerName);
				
				
                if (!FlatRedBall.FlatRedBallServices.IsLoaded<AnimationChainList>(@"content/entities/smokejumppiece/smokejumpchain.achx", ContentManagerName))
                {
                    loadedAnyStaticMember = true;
                }
				SmokeJumpChain = FlatRedBall.FlatRedBallServices.Load<FlatRedBall.Graphics.Animation.AnimationChainList>(@"content/entities/smokejumppiece/smokejumpchain.achx", ContentManagerName);

                // This second registration is guarded by mHasRegisteredUnload, so it adds the
                // callback only if the earlier block did not.
                if (loadedAnyStaticMember && ContentManagerName != FlatRedBallServices.GlobalContentManager)
                {
                    
                    lock (mLockObject)
                    {
                        if (!mHasRegisteredUnload)
                        {
                            FlatRedBall.FlatRedBallServices.GetContentManagerByName(ContentManagerName).AddUnloadMethod("SmokeJumpPieceStaticUnload", UnloadStaticContent);
                            mHasRegisteredUnload = true;
                        }
                    }
                }
				
				
                CustomLoadStaticContent(contentManagerName);
            }
        }


        public override void SetToIgnorePausing ()
        {
            base.SetToIgnorePausing ();
            // Also exempts the sprite, so it keeps animating and fading while instructions are
            // paused.
            FlatRedBall.Instructions.InstructionManager.IgnorePausingFor(this.mVisualRepresentation);
        }
        public static void UnloadStaticContent()
        {
            // Clearing both flags lets the next LoadStaticContent reload the assets and register
            // the callback again.
            IsStaticContentLoaded = false;
            mHasRegisteredUnload = false;

            if (VisualRepresentationFile != null)
            {
                VisualRepresentationFile.RemoveFromManagers(ContentManagerName != "Global");
                VisualRepresentationFile = null;
            }

            if (SmokeJumpChain != null)
            {
                SmokeJumpChain = null;
            }
        }
		
		
        /// <summary>
        /// Looks up static content by field name; any other name returns null.
        /// </summary>
        public static object GetStaticMember(string memberName)
        {
            switch(memberName)
            {
                case  "VisualRepresentationFile":
                    return VisualRepresentationFile;
                case  "SmokeJumpChain":
                    return SmokeJumpChain;
            }
            return null;
        }
        object GetMember(string memberName)
        {
            switch(memberName)
            {
                case  "VisualRepresentationFile":
                    return VisualRepresentationFile;
                case  "SmokeJumpChain":
                    return SmokeJumpChain;
            }
            return null;
        }
        private void CustomInitialize()
        {
			// AlphaRate is per second, so if the reset alpha is 1 the sprite reaches 0 after about
			// half a second, and CustomActivity then destroys the entity.
			mVisualRepresentation.AlphaRate = -2;
        }

        private void CustomActivity()
        {
			// kill sprite if its animation is cycled
			if (mVisualRepresentation.JustCycled)
			{
				// JustCycled is true on the frame the chain wraps around; animation stops and the
				// sprite holds its last frame (index 11 for a 12-frame chain) instead of looping.
				mVisualRepresentation.Animate = false;
				mVisualRepresentation.CurrentFrameIndex = mVisualRepresentation.CurrentChain.Count - 1;
			}
			if (mVisualRepresentation.Alpha <= 0)
			{
				// The fade runs independently of the animation, so the entity can be destroyed
				// before the chain finishes; Destroy also returns a pooled instance to its
				// factory.
				this.Destroy();
			}
        }

        private void CustomDestroy()
        {
        }
        private static void CustomLoadStaticContent(string contentManagerName)
        {
        }
    }
}
