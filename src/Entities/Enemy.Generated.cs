/*
 * A base enemy that is a PositionedObject carrying a Sprite and an axis-aligned collision
 * rectangle. The constructor stores the static content manager name and calls the virtual
 * InitializeEntity. InitializeEntity creates the sprite, creates the rectangle if a subclass has
 * not made one already, and runs PostInitialize to size the rectangle. It then snapshots the
 * sprite's transform into static reset fields and, if asked, calls AddToManagers. AddToManagers
 * re-applies PostInitialize, registers the entity with SpriteManager, and uses
 * AddToManagersBottomUp to attach the sprite at its reset offsets. The static content flags and
 * the reset values are shared by every Enemy instance.
 */
using System;
using FlatRedBall;
using FlatRedBall.Instructions;
using FlatRedBall.Utilities;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using FlatRedBall.Math.Geometry;

namespace mm.Entities
{
	public partial class Enemy : FlatRedBall.PositionedObject, FlatRedBall.Graphics.IDestroyable
	{
        // This is made static so that static lazy-loaded content can access it.
        public static string ContentManagerName { get; set; }

        /// <summary>
        /// A subclass assigns mCollision before PostInitialize runs; otherwise InitializeEntity
        /// makes one, because PostInitialize writes its scale through CollisionScaleX and
        /// CollisionScaleY.
        /// </summary>
        public FlatRedBall.Math.Geometry.AxisAlignedRectangle  Collision
        {
            get
            {
                return mCollision;
            }
            protected set
            {
                mCollision = value;
            }
        }

        /// <summary>
        /// The field is protected so that a subclass can fill it in its InitializeEntity override
        /// before the base version runs its null check.
        /// </summary>
        protected FlatRedBall.Math.Geometry.AxisAlignedRectangle  mCollision;
        static float CollisionXReset;
        static float CollisionYReset;
        static float CollisionZReset;
        static float CollisionXVelocityReset;
        static float CollisionYVelocityReset;
        static float CollisionZVelocityReset;
        static float CollisionRotationXReset;
        static float CollisionRotationYReset;
        static float CollisionRotationZReset;
        static float CollisionRotationXVelocityReset;
        static float CollisionRotationYVelocityReset;
        static float CollisionRotationZVelocityReset;
        public FlatRedBall.Sprite  VisibleRepresentation
        {
            get
            {
                return mVisibleRepresentation;
            }
        }

        private FlatRedBall.Sprite  mVisibleRepresentation;
        /// <summary>
        /// These statics are written in InitializeEntity after PostInitialize and copied back onto
        /// the sprite in AddToManagersBottomUp. Because they are static, each new Enemy overwrites
        /// the snapshot for all instances.
        /// </summary>
        static float VisibleRepresentationXReset;
        static float VisibleRepresentationYReset;
        static float VisibleRepresentationZReset;
        static float VisibleRepresentationXVelocityReset;
        static float VisibleRepresentationYVelocityReset;
        static float VisibleRepresentationZVelocityReset;
        static float VisibleRepresentationRotationXReset;
        static float VisibleRepresentationRotationYReset;
        static float VisibleRepresentationRotationZReset;
        static float VisibleRepresentationRotationXVelocityReset;
        static float VisibleRepresentationRotationYVelocityReset;
        static float VisibleRepresentationRotationZVelocityReset;

        public float  CollisionScaleX
        {
            get
            {
                // This property reads straight through to Collision, so it throws if mCollision is
                // still null. For that reason InitializeEntity creates the rectangle before
                // PostInitialize uses this property.
                return Collision.ScaleX;
                
            }
            set
            {
                Collision.ScaleX = value;
                
            }
        }
        
        public float  CollisionScaleY
        {
            get
            {
                return Collision.ScaleY;
                
            }
            set
            {
                Collision.ScaleY = value;
                
            }
        }

        public int Index { get; set; }
        public bool Used { get; set; }

        /// <summary>
        /// The layer is stored in AddToManagers so that later code can add to the same layer the
        /// container provided.
        /// </summary>
        protected FlatRedBall.Graphics.Layer LayerProvidedByContainer = null;

        #region Initialize Methods

        public Enemy (string contentManagerName) : 
            this(contentManagerName, true)
        {
        }

		public Enemy (string contentManagerName, bool addToManagers) 
		{
            // The name is stored before InitializeEntity, because LoadStaticContent reads it.
            // InitializeEntity is virtual, so when a subclass is constructed this call runs the
            // subclass override before the subclass constructor body runs.
            ContentManagerName = contentManagerName;

            // After the static stuff is set
			InitializeEntity(addToManagers);
		}

        protected virtual void InitializeEntity (bool addToManagers)
		{
			
			
			LoadStaticContent(ContentManagerName);
            // A new Sprite is created on every initialization; the entity has no sprite before
            // this point.
            mVisibleRepresentation = new FlatRedBall.Sprite();
            // A subclass may have made its own rectangle already; an Enemy made directly gets one here.
            if (mCollision == null)
            {
                mCollision = new FlatRedBall.Math.Geometry.AxisAlignedRectangle();
            }
			// PostInitialize sets the rectangle to 5 by 7 here, before the transform snapshot and
			// before any AddToManagers call.
			PostInitialize();
            // The sprite is brand new and Enemy's PostInitialize does not touch it, so these
            // snapshots hold the sprite's default transform.
            VisibleRepresentationXReset = this.VisibleRepresentation.X;
            VisibleRepresentationYReset = this.VisibleRepresentation.Y;
            VisibleRepresentationZReset = this.VisibleRepresentation.Z;
            VisibleRepresentationXVelocityReset = this.VisibleRepresentation.XVelocity;
            VisibleRepresentationYVelocityReset = this.VisibleRepresentation.YVelocity;
            VisibleRepresentationZVelocityReset = this.VisibleRepresentation.ZVelocity;
            VisibleRepresentationRotationXReset = this.VisibleRepresentation.RotationX;
            VisibleRepresentationRotationYReset = this.VisibleRepresentation.RotationY;
            VisibleRepresentationRotationZReset = this.VisibleRepresentation.RotationZ;
            VisibleRepresentationRotationXVelocityReset = this.VisibleRepresentation.RotationXVelocity;
            VisibleRepresentationRotationYVelocityReset = this.VisibleRepresentation.RotationYVelocity;
            VisibleRepresentationRotationZVelocityReset = this.VisibleRepresentation.RotationZVelocity;
            
            // Callers that pass false must call AddToManagers themselves; until they do, nothing
            // is registered with SpriteManager.
            if (addToManagers)
			{
				AddToManagers(null);
			}
                    }

        #endregion


        #region AddToManagers
        
		public virtual void AddToManagers (FlatRedBall.Graphics.Layer layerToAddTo)
		{
			
			// PostInitialize runs again here, so an instance added a second time gets its
			// collision scale set back to 5 by 7.
			PostInitialize();
            LayerProvidedByContainer = layerToAddTo;
			// Registering with SpriteManager gives the entity its per-frame position and velocity
			// updates.
			FlatRedBall.SpriteManager.AddPositionedObject(this);
            AddToManagersBottomUp(layerToAddTo);
			// CustomInitialize runs last, after the sprite has been attached.
			CustomInitialize();
        }

        #endregion

        #region Activity
        public virtual void Activity()
        {

			// Generated Activity
			CustomActivity();
        }

		#endregion
		
		#region Destroy
		
		public virtual void Destroy()
		{
			// Collision is never added to ShapeManager in this class, so only the entity and its
			// sprite are removed here.
			FlatRedBall.SpriteManager.RemovePositionedObject(this);
			
			if (this.VisibleRepresentation != null)
			{
				FlatRedBall.SpriteManager.RemoveSprite(this.VisibleRepresentation);
			}

			
			CustomDestroy();
		}

        #endregion

		#region PostInitialize

		public virtual void PostInitialize ()
		{
			// AxisAlignedRectangle scales are half-sizes, so these values make a rectangle 10
			// units wide and 14 tall, centered on the entity.
			CollisionScaleX = 5f;
			CollisionScaleY = 7f;
		}

		#endregion

		#region AddToManagersBottomUp

		public virtual void AddToManagersBottomUp (FlatRedBall.Graphics.Layer layerToAddTo)
		{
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


            // The sprite is added to the layer before its transform is reset and before it is
            // attached.
            FlatRedBall.SpriteManager.AddToLayer(mVisibleRepresentation, layerToAddTo);
            this.VisibleRepresentation.X = VisibleRepresentationXReset;
            this.VisibleRepresentation.Y = VisibleRepresentationYReset;
            this.VisibleRepresentation.Z = VisibleRepresentationZReset;
            this.VisibleRepresentation.XVelocity = VisibleRepresentationXVelocityReset;
            this.VisibleRepresentation.YVelocity = VisibleRepresentationYVelocityReset;
            this.VisibleRepresentation.ZVelocity = VisibleRepresentationZVelocityReset;
            this.VisibleRepresentation.RotationX = VisibleRepresentationRotationXReset;
            this.VisibleRepresentation.RotationY = VisibleRepresentationRotationYReset;
            this.VisibleRepresentation.RotationZ = VisibleRepresentationRotationZReset;
            this.VisibleRepresentation.RotationXVelocity = VisibleRepresentationRotationXVelocityReset;
            this.VisibleRepresentation.RotationYVelocity = VisibleRepresentationRotationYVelocityReset;
            this.VisibleRepresentation.RotationZVelocity = VisibleRepresentationRotationZVelocityReset;
            // The sprite is attached only if it has no parent, so adding the same instance again
            // does not attach it twice.
            if (this.mVisibleRepresentation.Parent == null)
            {
                this.mVisibleRepresentation.AttachTo( this, true);
            }
            
			this.X = oldX;
			this.Y = oldY;
			this.Z = oldZ;
			this.RotationX = oldRotationX;
			this.RotationY = oldRotationY;
			this.RotationZ = oldRotationZ;


		}

        #endregion

		#region ConvertToManuallyUpdated

		public virtual void ConvertToManuallyUpdated ()
		{
			// Dependencies are updated first, so the positions frozen for both the entity and the
			// sprite are current.
			this.ForceUpdateDependenciesDeep();
			FlatRedBall.SpriteManager.ConvertToManuallyUpdated(this);
			FlatRedBall.SpriteManager.ConvertToManuallyUpdated(this.VisibleRepresentation);
		}

		#endregion


        /// <summary>
        /// ContentManagerName is set on every call. The guarded block runs only once until
        /// UnloadStaticContent clears the flags, and an unload callback is registered only for
        /// non-global content managers.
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
                        FlatRedBall.FlatRedBallServices.GetContentManagerByName(ContentManagerName).AddUnloadMethod("EnemyStaticUnload", UnloadStaticContent);
                        mHasRegisteredUnload = true;
                    }
                }
                CustomLoadStaticContent(contentManagerName);
            }
        }
        #region Entity Methods

		/// <summary>
		/// Resetting both flags lets the next LoadStaticContent call load again and register a new
		/// unload callback.
		/// </summary>
		public static void UnloadStaticContent ()
        {

            IsStaticContentLoaded = false;
            mHasRegisteredUnload = false;
		}

        /// <summary>
        /// GetMember returns null whatever name it is given.
        /// </summary>
        private object GetMember(string memberName)
        {
            return null;

        }

        public override void Pause (InstructionList instructions) { 
            base.Pause(instructions);
            // The pause is recorded in a protected field that subclasses can read.
            mIsPaused = true;
        }

        protected bool mIsPaused = false;

        /// <summary>
        /// Exempts the entity, its collision rectangle and its sprite from instruction pausing.
        /// </summary>
        public virtual void SetToIgnorePausing()
        {
            FlatRedBall.Instructions.InstructionManager.IgnorePausingFor(this);
            FlatRedBall.Instructions.InstructionManager.IgnorePausingFor(this.Collision);
            FlatRedBall.Instructions.InstructionManager.IgnorePausingFor(this.VisibleRepresentation);
        }
        #endregion

		private static void CustomLoadStaticContent(string contentManagerName)
		{


		}

        private static object mLockObject = new object();
        private static bool mHasRegisteredUnload = false;
        private static bool IsStaticContentLoaded = false;

        /// <summary>
        /// PointValue is a static field, so it is one value shared by every Enemy; SkyEnemy
        /// declares its own PointValue, which hides this one.
        /// </summary>
        public  static int PointValue = 0;

	}
}
