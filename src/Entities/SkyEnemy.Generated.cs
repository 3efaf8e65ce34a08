/*
 * An Enemy subclass that adds a Circle buffer zone and supplies its own collision rectangle, which
 * it places in ShapeManager and keeps hidden. Its InitializeEntity override runs from Enemy's
 * constructor. It creates the circle and the rectangle and snapshots their transforms into this
 * class's own static reset fields, and only then calls the base version. The base version sees
 * mCollision already set, skips creating one, and runs this class's PostInitialize. AddToManagers
 * and AddToManagersBottomUp both call the base first, and then attach the circle and the rectangle
 * at their reset offsets. Destroy also removes the rectangle from ShapeManager.
 */
using System;
using System.Collections.Generic;
using FlatRedBall;
using FlatRedBall.Instructions;
using FlatRedBall.Utilities;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using FlatRedBall.Math.Geometry;

namespace mm.Entities
{
	public partial class SkyEnemy : mm.Entities.Enemy, FlatRedBall.Graphics.IDestroyable
	{
        // This is made static so that static lazy-loaded content can access it.
        public static new string ContentManagerName
        {
            get
            {
                // The getter and setter forward to Enemy's static, so the two classes share one
                // stored name.
                return mm.Entities.Enemy.ContentManagerName;
            }
            set
            {
                mm.Entities.Enemy.ContentManagerName = value;
            }
        }

        public FlatRedBall.Math.Geometry.Circle  SkyEnemyBufferZone
        {
            get
            {
                return mSkyEnemyBufferZone;
            }
        }

        private FlatRedBall.Math.Geometry.Circle  mSkyEnemyBufferZone;
        /// <summary>
        /// These statics hide Enemy's fields of the same names. SkyEnemy reads and writes only its
        /// own copies, and every SkyEnemy shares them.
        /// </summary>
        static float SkyEnemyBufferZoneXReset;
        static float SkyEnemyBufferZoneYReset;
        static float SkyEnemyBufferZoneZReset;
        static float SkyEnemyBufferZoneXVelocityReset;
        static float SkyEnemyBufferZoneYVelocityReset;
        static float SkyEnemyBufferZoneZVelocityReset;
        static float SkyEnemyBufferZoneRotationXReset;
        static float SkyEnemyBufferZoneRotationYReset;
        static float SkyEnemyBufferZoneRotationZReset;
        static float SkyEnemyBufferZoneRotationXVelocityReset;
        static float SkyEnemyBufferZoneRotationYVelocityReset;
        static float SkyEnemyBufferZoneRotationZVelocityReset;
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

        public int Index { get; set; }
        public bool Used { get; set; }

        #region Initialize Methods

        public SkyEnemy (string contentManagerName) : 
            this(contentManagerName, true)
        {
        }

		public SkyEnemy (string contentManagerName, bool addToManagers) : 
			base(contentManagerName, addToManagers)
		{
            // This line runs after the base constructor, which has already run the whole
            // InitializeEntity chain, so it only stores the same name again.
            ContentManagerName = contentManagerName;
		}

        protected override void InitializeEntity (bool addToManagers)
		{
			// Static content for SkyEnemy is loaded before base.InitializeEntity loads Enemy's
			// static content, under the same shared manager name.
			LoadStaticContent(ContentManagerName);
            mSkyEnemyBufferZone = new FlatRedBall.Math.Geometry.Circle();
            // Assigning mCollision here, before the base call, makes Enemy.InitializeEntity skip
            // creating its own rectangle. PostInitialize then sizes this rectangle to 5 by 7.
            mCollision = new FlatRedBall.Math.Geometry.AxisAlignedRectangle();
            // Both shapes are new at this point, so the snapshots hold their default transforms.
            // They are taken before PostInitialize runs, which changes only the rectangle's scale
            // and visibility.
            SkyEnemyBufferZoneXReset = this.SkyEnemyBufferZone.X;
            SkyEnemyBufferZoneYReset = this.SkyEnemyBufferZone.Y;
            SkyEnemyBufferZoneZReset = this.SkyEnemyBufferZone.Z;
            SkyEnemyBufferZoneXVelocityReset = this.SkyEnemyBufferZone.XVelocity;
            SkyEnemyBufferZoneYVelocityReset = this.SkyEnemyBufferZone.YVelocity;
            SkyEnemyBufferZoneZVelocityReset = this.SkyEnemyBufferZone.ZVelocity;
            SkyEnemyBufferZoneRotationXReset = this.SkyEnemyBufferZone.RotationX;
            SkyEnemyBufferZoneRotationYReset = this.SkyEnemyBufferZone.RotationY;
            SkyEnemyBufferZoneRotationZReset = this.SkyEnemyBufferZone.RotationZ;
            SkyEnemyBufferZoneRotationXVelocityReset = this.SkyEnemyBufferZone.RotationXVelocity;
            SkyEnemyBufferZoneRotationYVelocityReset = this.SkyEnemyBufferZone.RotationYVelocity;
            SkyEnemyBufferZoneRotationZVelocityReset = this.SkyEnemyBufferZone.RotationZVelocity;
            CollisionXReset = this.Collision.X;
            CollisionYReset = this.Collision.Y;
            CollisionZReset = this.Collision.Z;
            CollisionXVelocityReset = this.Collision.XVelocity;
            CollisionYVelocityReset = this.Collision.YVelocity;
            CollisionZVelocityReset = this.Collision.ZVelocity;
            CollisionRotationXReset = this.Collision.RotationX;
            CollisionRotationYReset = this.Collision.RotationY;
            CollisionRotationZReset = this.Collision.RotationZ;
            CollisionRotationXVelocityReset = this.Collision.RotationXVelocity;
            CollisionRotationYVelocityReset = this.Collision.RotationYVelocity;
            CollisionRotationZVelocityReset = this.Collision.RotationZVelocity;
            
            // The base call goes last. It creates the sprite, runs PostInitialize, and, if
            // addToManagers is true, calls the overridden AddToManagers, so the shapes must
            // already exist by then.
            base.InitializeEntity(addToManagers);
                    }

        #endregion


        #region AddToManagers
        
		public override void AddToManagers (FlatRedBall.Graphics.Layer layerToAddTo)
		{
            // The layer is stored before the base call, which stores it again and passes it on to
            // AddToManagersBottomUp.
            LayerProvidedByContainer = layerToAddTo;

            // The base call re-runs PostInitialize, registers the entity with SpriteManager, and
            // runs this class's AddToManagersBottomUp through virtual dispatch. It also runs
            // Enemy's CustomInitialize, and this class's CustomInitialize follows.
            base.AddToManagers(layerToAddTo);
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
			// The base removes the entity and sprite and destroys IDestroyable children before the
			// rectangle is taken out of ShapeManager.
			base.Destroy();
			
			if (this.Collision != null)
			{
				FlatRedBall.Math.Geometry.ShapeManager.Remove(this.Collision);
			}

			CustomDestroy();
		}

        #endregion

		#region PostInitialize

		public override void PostInitialize ()
		{
			base.PostInitialize();
			// PostInitialize runs from both InitializeEntity and AddToManagers, so the rectangle
			// is hidden again every time the instance is set up.
			this.Collision.Visible = false;
		}

		#endregion

		#region AddToManagersBottomUp

		public override void AddToManagersBottomUp (FlatRedBall.Graphics.Layer layerToAddTo)
		{
            // The base version attaches the sprite first. This version then zeroes the transform
            // again so that the circle and the rectangle also get their reset values as relative
            // offsets.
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


            this.SkyEnemyBufferZone.X = SkyEnemyBufferZoneXReset;
            this.SkyEnemyBufferZone.Y = SkyEnemyBufferZoneYReset;
            this.SkyEnemyBufferZone.Z = SkyEnemyBufferZoneZReset;
            this.SkyEnemyBufferZone.XVelocity = SkyEnemyBufferZoneXVelocityReset;
            this.SkyEnemyBufferZone.YVelocity = SkyEnemyBufferZoneYVelocityReset;
            this.SkyEnemyBufferZone.ZVelocity = SkyEnemyBufferZoneZVelocityReset;
            this.SkyEnemyBufferZone.RotationX = SkyEnemyBufferZoneRotationXReset;
            this.SkyEnemyBufferZone.RotationY = SkyEnemyBufferZoneRotationYReset;
            this.SkyEnemyBufferZone.RotationZ = SkyEnemyBufferZoneRotationZReset;
            this.SkyEnemyBufferZone.RotationXVelocity = SkyEnemyBufferZoneRotationXVelocityReset;
            this.SkyEnemyBufferZone.RotationYVelocity = SkyEnemyBufferZoneRotationYVelocityReset;
            this.SkyEnemyBufferZone.RotationZVelocity = SkyEnemyBufferZoneRotationZVelocityReset;
            // The buffer zone is only attached here; unlike Collision, it is not passed to
            // ShapeManager.
            if (this.mSkyEnemyBufferZone.Parent == null)
            {
                this.mSkyEnemyBufferZone.AttachTo( this, true);
            }
            
            // The rectangle is hidden right after being added to the layer, so a second
            // AddToManagers call keeps it invisible.
            FlatRedBall.Math.Geometry.ShapeManager.AddToLayer(mCollision, layerToAddTo);
            mCollision.Visible = false;
            this.Collision.X = CollisionXReset;
            this.Collision.Y = CollisionYReset;
            this.Collision.Z = CollisionZReset;
            this.Collision.XVelocity = CollisionXVelocityReset;
            this.Collision.YVelocity = CollisionYVelocityReset;
            this.Collision.ZVelocity = CollisionZVelocityReset;
            this.Collision.RotationX = CollisionRotationXReset;
            this.Collision.RotationY = CollisionRotationYReset;
            this.Collision.RotationZ = CollisionRotationZReset;
            this.Collision.RotationXVelocity = CollisionRotationXVelocityReset;
            this.Collision.RotationYVelocity = CollisionRotationYVelocityReset;
            this.Collision.RotationZVelocity = CollisionRotationZVelocityReset;
            // The rectangle is attached only if it has no parent, so adding the same instance
            // again does not attach it twice.
            if (this.mCollision.Parent == null)
            {
                this.mCollision.AttachTo( this, true);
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

		public override void ConvertToManuallyUpdated ()
		{
			base.ConvertToManuallyUpdated();
			// This repeats the dependency update and conversion for the entity after the base has
			// converted the entity and the sprite.
			this.ForceUpdateDependenciesDeep();
			FlatRedBall.SpriteManager.ConvertToManuallyUpdated(this);

		}

		#endregion


        /// <summary>
        /// SkyEnemy has its own load flags and lock, separate from Enemy's, so each class registers
        /// its own unload callback under its own name.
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
                        FlatRedBall.FlatRedBallServices.GetContentManagerByName(ContentManagerName).AddUnloadMethod("SkyEnemyStaticUnload", UnloadStaticContent);
                        mHasRegisteredUnload = true;
                    }
                }
                CustomLoadStaticContent(contentManagerName);
            }
        }
        #region Entity Methods

		/// <summary>
		/// Clears only SkyEnemy's flags; Enemy's flags are reset by Enemy's own callback.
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

        public override void SetToIgnorePausing()
        {
            base.SetToIgnorePausing();
            // The base exempts the entity, the rectangle and the sprite; the buffer zone is then
            // added, and the rectangle is exempted a second time.
            FlatRedBall.Instructions.InstructionManager.IgnorePausingFor(this.SkyEnemyBufferZone);
            FlatRedBall.Instructions.InstructionManager.IgnorePausingFor(this.Collision);
        }
        #endregion

        private static object mLockObject = new object();
        private static bool mHasRegisteredUnload = false;
        private static bool IsStaticContentLoaded = false;

        /// <summary>
        /// This hides Enemy.PointValue, so SkyEnemy keeps its own shared score value.
        /// </summary>
        public  static int PointValue = 0;

	}
}
