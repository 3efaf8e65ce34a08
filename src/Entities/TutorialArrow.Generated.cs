/*
 * A tutorial arrow entity holding three sprites, for dive, dash and slide, cloned from a scene
 * file that is loaded into a static field. Construction loads that scene, clones the three named
 * sprites, runs PostInitialize, records each sprite's transform, alpha and relative offset in
 * static reset fields, and can call AddToManagers. AddToManagers registers the entity, puts each
 * sprite on the given layer with its reset values and attaches it, and CustomInitialize then hides
 * all three. Destroy removes the sprites and unregisters the entity, returning it to
 * TutorialArrowFactory when Used; UnloadStaticContent releases the shared scene.
 */
using FlatRedBall;
using FlatRedBall.Input;
using FlatRedBall.Instructions;
using FlatRedBall.AI.Pathfinding;
using FlatRedBall.Graphics;
using FlatRedBall.Graphics.Animation;
using FlatRedBall.Graphics.Particle;
using FlatRedBall.Graphics.Model;
using FlatRedBall.Performance.Measurement;
using FlatRedBall.Content.AI.SteeringBehaviors;
using Cursor = FlatRedBall.Gui.Cursor;
using Keys = Microsoft.Xna.Framework.Input.Keys;
using Vector2 = Microsoft.Xna.Framework.Vector2;
using Vector3 = Microsoft.Xna.Framework.Vector3;
using Matrix = Microsoft.Xna.Framework.Matrix;
using mm.Entities;

namespace mm.Entities
{
	public partial class TutorialArrow : FlatRedBall.PositionedObject, FlatRedBall.Graphics.IDestroyable, mm.Performance.IPoolable
	{
        // This is made global so that static lazy-loaded content can access it.
        public static string ContentManagerName { get; set; }
        /// <summary>
        /// Each arrow is exposed read-only, but the sprite's own properties, such as Visible, can
        /// still be changed by callers.
        /// </summary>
        private FlatRedBall.Sprite mDiveArrow;
        public Sprite DiveArrow
        {
            get
            {
                return mDiveArrow;
            }
        }
        private FlatRedBall.Sprite mDashArrow;
        public Sprite DashArrow
        {
            get
            {
                return mDashArrow;
            }
        }
        private FlatRedBall.Sprite mSlideArrow;
        public Sprite SlideArrow
        {
            get
            {
                return mSlideArrow;
            }
        }
        /// <summary>
        /// Shared by every instance as the source the arrow sprites are cloned from. It is null
        /// after UnloadStaticContent until LoadStaticContent reloads the file.
        /// </summary>
        static FlatRedBall.Scene VisualRepresentationFile;

        /// <summary>
        /// Guard for registering the unload callback once per load; IsStaticContentLoaded is
        /// cleared again by UnloadStaticContent.
        /// </summary>
        static object mLockObject = new object();
        static bool mHasRegisteredUnload = false;
        static bool IsStaticContentLoaded = false;

        /// <summary>
        /// Sixteen static reset values per sprite, recorded from the fresh clones during each
        /// construction and written back in AddToManagersBottomUp. Besides position, velocity and
        /// rotation they keep alpha, alpha rate and relative X and Y.
        /// </summary>
        private static float DiveArrowXReset;
        private static float DiveArrowYReset;
        private static float DiveArrowZReset;
        private static float DiveArrowXVelocityReset;
        private static float DiveArrowYVelocityReset;
        private static float DiveArrowZVelocityReset;
        private static float DiveArrowRotationXReset;
        private static float DiveArrowRotationYReset;
        private static float DiveArrowRotationZReset;
        private static float DiveArrowRotationXVelocityReset;
        private static float DiveArrowRotationYVelocityReset;
        private static float DiveArrowRotationZVelocityReset;
        private static float DiveArrowAlphaReset;
        private static float DiveArrowAlphaRateReset;
        private static float DiveArrowRelativeXReset;
        private static float DiveArrowRelativeYReset;
        private static float DashArrowXReset;
        private static float DashArrowYReset;
        private static float DashArrowZReset;
        private static float DashArrowXVelocityReset;
        private static float DashArrowYVelocityReset;
        private static float DashArrowZVelocityReset;
        private static float DashArrowRotationXReset;
        private static float DashArrowRotationYReset;
        private static float DashArrowRotationZReset;
        private static float DashArrowRotationXVelocityReset;
        private static float DashArrowRotationYVelocityReset;
        private static float DashArrowRotationZVelocityReset;
        private static float DashArrowAlphaReset;
        private static float DashArrowAlphaRateReset;
        private static float DashArrowRelativeXReset;
        private static float DashArrowRelativeYReset;
        private static float SlideArrowXReset;
        private static float SlideArrowYReset;
        private static float SlideArrowZReset;
        private static float SlideArrowXVelocityReset;
        private static float SlideArrowYVelocityReset;
        private static float SlideArrowZVelocityReset;
        private static float SlideArrowRotationXReset;
        private static float SlideArrowRotationYReset;
        private static float SlideArrowRotationZReset;
        private static float SlideArrowRotationXVelocityReset;
        private static float SlideArrowRotationYVelocityReset;
        private static float SlideArrowRotationZVelocityReset;
        private static float SlideArrowAlphaReset;
        private static float SlideArrowAlphaRateReset;
        private static float SlideArrowRelativeXReset;
        private static float SlideArrowRelativeYReset;
        /// <summary>
        /// Pool bookkeeping from IPoolable; Destroy checks Used before returning the instance to
        /// the factory.
        /// </summary>
        public int Index { get; set; }
        public bool Used { get; set; }
        /// <summary>
        /// Holds the layer passed to AddToManagers, which is null for the default.
        /// </summary>
        protected FlatRedBall.Graphics.Layer LayerProvidedByContainer = null;

        protected bool mIsPaused;

        /// <summary>
        /// Builds the instance and adds it to managers at once with a null layer.
        /// </summary>
        public TutorialArrow (string contentManagerName) :
			this(contentManagerName, true)
        {
        }

        /// <summary>
        /// The name goes into the static property before InitializeEntity, because
        /// LoadStaticContent and the unload callback both read it.
        /// </summary>
        public TutorialArrow (string contentManagerName, bool addToManagers) 
        {
			ContentManagerName = contentManagerName;
			InitializeEntity(addToManagers);
        }
        
        /// <summary>
        /// The scene must be loaded before the clones are taken, so each instance gets its own
        /// sprite objects rather than the ones held by the shared scene.
        /// </summary>
        protected virtual void InitializeEntity (bool addToManagers) 
        {
			LoadStaticContent(ContentManagerName);
            // Sprites are looked up by name in the scene, so these strings must match the file
            // exactly, spaces included.
            mDiveArrow = mm.Entities.TutorialArrow.VisualRepresentationFile.Sprites.FindByName("divearrow1").Clone();
            mDashArrow = mm.Entities.TutorialArrow.VisualRepresentationFile.Sprites.FindByName("dash arrow1").Clone();
            mSlideArrow = mm.Entities.TutorialArrow.VisualRepresentationFile.Sprites.FindByName("slide arrow1").Clone();


			
			// Empty here, but it runs before the snapshot, so any defaults added to it would
			// become part of the reset values.
			PostInitialize();
            DiveArrowXReset = this.DiveArrow.X;
            DiveArrowYReset = this.DiveArrow.Y;
            DiveArrowZReset = this.DiveArrow.Z;
            DiveArrowXVelocityReset = this.DiveArrow.XVelocity;
            DiveArrowYVelocityReset = this.DiveArrow.YVelocity;
            DiveArrowZVelocityReset = this.DiveArrow.ZVelocity;
            DiveArrowRotationXReset = this.DiveArrow.RotationX;
            DiveArrowRotationYReset = this.DiveArrow.RotationY;
            DiveArrowRotationZReset = this.DiveArrow.RotationZ;
            DiveArrowRotationXVelocityReset = this.DiveArrow.RotationXVelocity;
            DiveArrowRotationYVelocityReset = this.DiveArrow.RotationYVelocity;
            DiveArrowRotationZVelocityReset = this.DiveArrow.RotationZVelocity;
            // Alpha and AlphaRate are recorded so a reused arrow stops any fade it was running and
            // goes back to the scene's opacity.
            DiveArrowAlphaReset = this.DiveArrow.Alpha;
            DiveArrowAlphaRateReset = this.DiveArrow.AlphaRate;
            // Relative offsets are kept as well as absolute position. An arrow still attached from
            // an earlier add keeps its parent, and its placement then comes from these relative
            // values.
            DiveArrowRelativeXReset = this.DiveArrow.RelativeX;
            DiveArrowRelativeYReset = this.DiveArrow.RelativeY;
            DashArrowXReset = this.DashArrow.X;
            DashArrowYReset = this.DashArrow.Y;
            DashArrowZReset = this.DashArrow.Z;
            DashArrowXVelocityReset = this.DashArrow.XVelocity;
            DashArrowYVelocityReset = this.DashArrow.YVelocity;
            DashArrowZVelocityReset = this.DashArrow.ZVelocity;
            DashArrowRotationXReset = this.DashArrow.RotationX;
            DashArrowRotationYReset = this.DashArrow.RotationY;
            DashArrowRotationZReset = this.DashArrow.RotationZ;
            DashArrowRotationXVelocityReset = this.DashArrow.RotationXVelocity;
            DashArrowRotationYVelocityReset = this.DashArrow.RotationYVelocity;
            DashArrowRotationZVelocityReset = this.DashArrow.RotationZVelocity;
            DashArrowAlphaReset = this.DashArrow.Alpha;
            DashArrowAlphaRateReset = this.DashArrow.AlphaRate;
            DashArrowRelativeXReset = this.DashArrow.RelativeX;
            DashArrowRelativeYReset = this.DashArrow.RelativeY;
            SlideArrowXReset = this.SlideArrow.X;
            SlideArrowYReset = this.SlideArrow.Y;
            SlideArrowZReset = this.SlideArrow.Z;
            SlideArrowXVelocityReset = this.SlideArrow.XVelocity;
            SlideArrowYVelocityReset = this.SlideArrow.YVelocity;
            SlideArrowZVelocityReset = this.SlideArrow.ZVelocity;
            SlideArrowRotationXReset = this.SlideArrow.RotationX;
            SlideArrowRotationYReset = this.SlideArrow.RotationY;
            SlideArrowRotationZReset = this.SlideArrow.RotationZ;
            SlideArrowRotationXVelocityReset = this.SlideArrow.RotationXVelocity;
            SlideArrowRotationYVelocityReset = this.SlideArrow.RotationYVelocity;
            SlideArrowRotationZVelocityReset = this.SlideArrow.RotationZVelocity;
            SlideArrowAlphaReset = this.SlideArrow.Alpha;
            SlideArrowAlphaRateReset = this.SlideArrow.AlphaRate;
            SlideArrowRelativeXReset = this.SlideArrow.RelativeX;
            SlideArrowRelativeYReset = this.SlideArrow.RelativeY;
			
			
			
            // With false the arrows are neither registered nor hidden until a caller calls
            // AddToManagers.
            if (addToManagers)
            {
                AddToManagers(null);
            }
        }
        /// <summary>
        /// Runs PostInitialize, registers the entity, layers and attaches the sprites, and only
        /// then hides them in CustomInitialize, so each use starts with every arrow invisible.
        /// </summary>
        public virtual void AddToManagers (FlatRedBall.Graphics.Layer layerToAddTo) 
		{
            PostInitialize();
			LayerProvidedByContainer = layerToAddTo;
            FlatRedBall.SpriteManager.AddPositionedObject(this);
            this.AddToManagersBottomUp(layerToAddTo);
            CustomInitialize();
        }
        public virtual void Activity () 
		{
			
            CustomActivity();
        }
		/// <summary>
		/// Unregisters the entity, hands it back to the pool through MakeUnused(this, false) when
		/// Used, removes each non-null sprite from SpriteManager, then runs CustomDestroy.
		/// </summary>
		public virtual void Destroy () 
		{
            FlatRedBall.SpriteManager.RemovePositionedObject(this);
			
			if (Used)
			{
				mm.Factories.TutorialArrowFactory.MakeUnused(this, false);
			}
			if (this.DiveArrow != null)
			{
				FlatRedBall.SpriteManager.RemoveSprite(DiveArrow);
			}
			if (this.DashArrow != null)
			{
				FlatRedBall.SpriteManager.RemoveSprite(DashArrow);
			}
			if (this.SlideArrow != null)
			{
				FlatRedBall.SpriteManager.RemoveSprite(SlideArrow);
			}
			CustomDestroy();
        }
        /// <summary>
        /// No defaults are set. InitializeEntity and AddToManagers both call it, so any default
        /// added here applies at construction and on every add.
        /// </summary>
        public virtual void PostInitialize () 
		{
		}
        /// <summary>
        /// AttachTo with true works out relative offsets from absolute positions. Parking the
        /// entity at the origin with no rotation turns each sprite's reset X, Y and Z into its
        /// offset as-is: a reset X of 10 gives RelativeX 10 wherever the arrow later stands. The
        /// saved transform is put back at the end.
        /// </summary>
        public virtual void AddToManagersBottomUp (FlatRedBall.Graphics.Layer layerToAddTo) 
		{
			
			float oldX = this.X;
			float oldY = this.Y;
			float oldZ = this.Z;
			float oldRotationX = this.RotationX;
			float oldRotationY = this.RotationY;
			float oldRotationZ = this.RotationZ;
			this.X = 0;
			this.Y = 0;
			this.Z = 0;
			this.RotationX = 0;
			this.RotationY = 0;
			this.RotationZ = 0;
			// Each sprite is added to the layer, given its reset values, then attached if it has
			// no parent; the dash and slide arrows repeat these three steps.
			FlatRedBall.SpriteManager.AddToLayer(DiveArrow, layerToAddTo);
			this.DiveArrow.X = DiveArrowXReset;
			this.DiveArrow.Y = DiveArrowYReset;
			this.DiveArrow.Z = DiveArrowZReset;
			this.DiveArrow.XVelocity = DiveArrowXVelocityReset;
			this.DiveArrow.YVelocity = DiveArrowYVelocityReset;
			this.DiveArrow.ZVelocity = DiveArrowZVelocityReset;
			this.DiveArrow.RotationX = DiveArrowRotationXReset;
			this.DiveArrow.RotationY = DiveArrowRotationYReset;
			this.DiveArrow.RotationZ = DiveArrowRotationZReset;
			this.DiveArrow.RotationXVelocity = DiveArrowRotationXVelocityReset;
			this.DiveArrow.RotationYVelocity = DiveArrowRotationYVelocityReset;
			this.DiveArrow.RotationZVelocity = DiveArrowRotationZVelocityReset;
			this.DiveArrow.Alpha = DiveArrowAlphaReset;
			this.DiveArrow.AlphaRate = DiveArrowAlphaRateReset;
			// These relative values matter when the sprite is already attached; on a first attach
			// the offset is worked out again from X and Y below.
			this.DiveArrow.RelativeX = DiveArrowRelativeXReset;
			this.DiveArrow.RelativeY = DiveArrowRelativeYReset;
            // Skipped when a pooled instance is added again while its arrow is still attached, so
            // the arrow is never attached twice.
            if (mDiveArrow.Parent == null)
            {
                this.DiveArrow.AttachTo(this, true);
            }
			// Same sequence for the dash arrow, using its own reset fields.
			FlatRedBall.SpriteManager.AddToLayer(DashArrow, layerToAddTo);
			this.DashArrow.X = DashArrowXReset;
			this.DashArrow.Y = DashArrowYReset;
			this.DashArrow.Z = DashArrowZReset;
			this.DashArrow.XVelocity = DashArrowXVelocityReset;
			this.DashArrow.YVelocity = DashArrowYVelocityReset;
			this.DashArrow.ZVelocity = DashArrowZVelocityReset;
			this.DashArrow.RotationX = DashArrowRotationXReset;
			this.DashArrow.RotationY = DashArrowRotationYReset;
			this.DashArrow.RotationZ = DashArrowRotationZReset;
			this.DashArrow.RotationXVelocity = DashArrowRotationXVelocityReset;
			this.DashArrow.RotationYVelocity = DashArrowRotationYVelocityReset;
			this.DashArrow.RotationZVelocity = DashArrowRotationZVelocityReset;
			this.DashArrow.Alpha = DashArrowAlphaReset;
			this.DashArrow.AlphaRate = DashArrowAlphaRateReset;
			this.DashArrow.RelativeX = DashArrowRelativeXReset;
			this.DashArrow.RelativeY = DashArrowRelativeYReset;
            if (mDashArrow.Parent == null)
            {
                this.DashArrow.AttachTo(this, true);
            }
			// Same sequence for the slide arrow.
			FlatRedBall.SpriteManager.AddToLayer(SlideArrow, layerToAddTo);
			this.SlideArrow.X = SlideArrowXReset;
			this.SlideArrow.Y = SlideArrowYReset;
			this.SlideArrow.Z = SlideArrowZReset;
			this.SlideArrow.XVelocity = SlideArrowXVelocityReset;
			this.SlideArrow.YVelocity = SlideArrowYVelocityReset;
			this.SlideArrow.ZVelocity = SlideArrowZVelocityReset;
			this.SlideArrow.RotationX = SlideArrowRotationXReset;
			this.SlideArrow.RotationY = SlideArrowRotationYReset;
			this.SlideArrow.RotationZ = SlideArrowRotationZReset;
			this.SlideArrow.RotationXVelocity = SlideArrowRotationXVelocityReset;
			this.SlideArrow.RotationYVelocity = SlideArrowRotationYVelocityReset;
			this.SlideArrow.RotationZVelocity = SlideArrowRotationZVelocityReset;
			this.SlideArrow.Alpha = SlideArrowAlphaReset;
			this.SlideArrow.AlphaRate = SlideArrowAlphaRateReset;
			this.SlideArrow.RelativeX = SlideArrowRelativeXReset;
			this.SlideArrow.RelativeY = SlideArrowRelativeYReset;
            if (mSlideArrow.Parent == null)
            {
                this.SlideArrow.AttachTo(this, true);
            }
			// Restoring only now keeps the attaches above from seeing the entity's real position;
			// the attached sprites then follow the entity from where it really is.
			this.X = oldX;
			this.Y = oldY;
			this.Z = oldZ;
			this.RotationX = oldRotationX;
			this.RotationY = oldRotationY;
			this.RotationZ = oldRotationZ;
        }
		/// <summary>
		/// Brings the attached sprite positions up to date, then stops automatic updates for the
		/// entity and all three sprites. They keep their current positions unless they are updated
		/// by hand.
		/// </summary>
		public virtual void ConvertToManuallyUpdated () 
		{
			
			this.ForceUpdateDependenciesDeep();
			FlatRedBall.SpriteManager.ConvertToManuallyUpdated(this);
			FlatRedBall.SpriteManager.ConvertToManuallyUpdated(this.DiveArrow);
			FlatRedBall.SpriteManager.ConvertToManuallyUpdated(this.DashArrow);
			FlatRedBall.SpriteManager.ConvertToManuallyUpdated(this.SlideArrow);
		}
        /// <summary>
        /// The name is stored on every call; the guarded body loads the scene and registers the
        /// unload callback once until UnloadStaticContent clears the flag.
        /// </summary>
        public static void LoadStaticContent (string contentManagerName) 
		{
			ContentManagerName = contentManagerName;
            if (!IsStaticContentLoaded)
            {
                IsStaticContentLoaded = true;
                // Registers the static unload with the named content manager unless it is the
                // global one, so unloading that manager also resets this class's static state.
                lock (mLockObject)
                {
                    if (!mHasRegisteredUnload && ContentManagerName != FlatRedBallServices.GlobalContentManager)
                    {
                        FlatRedBallServices.GetContentManagerByName(ContentManagerName).AddUnloadMethod("TutorialArrowStaticUnload", UnloadStaticContent);
                        mHasRegisteredUnload = true;
                    }
                }
				bool registerUnload = false;
                // registerUnload becomes true only when this content manager has not loaded the
                // scene file yet; Load runs either way and its result goes into the static field.
                if (!FlatRedBallServices.IsLoaded<FlatRedBall.Scene>(@"content/entities/tutorialarrow/visualrepresentationfile.scnx", ContentManagerName))
                {
                    registerUnload = true;
                }
                mm.Entities.TutorialArrow.VisualRepresentationFile = FlatRedBallServices.Load<FlatRedBall.Scene>(@"content/entities/tutorialarrow/visualrepresentationfile.scnx", ContentManagerName);
                if (registerUnload && ContentManagerName != FlatRedBallServices.GlobalContentManager)
                {
                    lock (mLockObject)
                    {
                        if (!mHasRegisteredUnload && ContentManagerName != FlatRedBallServices.GlobalContentManager)
                        {
                            FlatRedBallServices.GetContentManagerByName(ContentManagerName).AddUnloadMethod("TutorialArrowStaticUnload", UnloadStaticContent);
                            mHasRegisteredUnload = true;
                        }
                    }
                }
				
                // Runs after the scene is set, so the partial-class hook can use
                // VisualRepresentationFile.
                CustomLoadStaticContent(contentManagerName);
            }
        }
        /// <summary>
        /// Clears both flags and, when a scene is held, removes it from managers and nulls the
        /// field, so the next construction loads the file again before cloning.
        /// </summary>
        public static void UnloadStaticContent () 
		{
            IsStaticContentLoaded = false;
            
            mHasRegisteredUnload = false;
            if(mm.Entities.TutorialArrow.VisualRepresentationFile != null)
            {
                mm.Entities.TutorialArrow.VisualRepresentationFile.RemoveFromManagers(ContentManagerName != "Global");
                VisualRepresentationFile = null;
            }
			
        }
        /// <summary>
        /// Looks up a static member by name. Only "VisualRepresentationFile" is recognized; any
        /// other name, null included, returns null.
        /// </summary>
        public static object GetStaticMember (string memberName) 
		{
            switch(memberName)
            {
                case  "VisualRepresentationFile":
                    return mm.Entities.TutorialArrow.VisualRepresentationFile;
            }
			return null;
		}
		/// <summary>
		/// Instance form of the same lookup, returning the shared scene for that one name and null
		/// otherwise.
		/// </summary>
		object GetMember (string memberName) 
		{
			switch(memberName)
			{
				case  "VisualRepresentationFile":
					return mm.Entities.TutorialArrow.VisualRepresentationFile;
			}
			return null;
		}
        /// <summary>
        /// Sets mIsPaused after the base class has paused the entity.
        /// </summary>
        public override void Pause (FlatRedBall.Instructions.InstructionList instructions) 
		{
			base.Pause(instructions);
			mIsPaused = true;
		}
		/// <summary>
		/// The entity and all three sprites are exempted, so a pause never leaves some of them
		/// running while the others stop.
		/// </summary>
		public virtual void SetToIgnorePausing () 
		{
			FlatRedBall.Instructions.InstructionManager.IgnorePausingFor(this);
            FlatRedBall.Instructions.InstructionManager.IgnorePausingFor(this.DiveArrow);
            FlatRedBall.Instructions.InstructionManager.IgnorePausingFor(this.DashArrow);
            FlatRedBall.Instructions.InstructionManager.IgnorePausingFor(this.SlideArrow);
		}
        
	}
}
