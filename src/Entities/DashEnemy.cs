using System;
using FlatRedBall;
using FlatRedBall.Input;
using FlatRedBall.Graphics;
using FlatRedBall.Graphics.Animation;
using FlatRedBall.Graphics.Particle;
using FlatRedBall.Math.Geometry;
using FlatRedBall.Math.Splines;
using FlatRedBall.Screens;
using FlatRedBall.Localization;
using FlatRedBall.Instructions;
using FlatRedBall.Instructions.Reflection;
using System.Collections.Generic;
using FlatRedBall.Math;
using mm.Factories;
#if XNA4 || WINDOWS_8
using Color = Microsoft.Xna.Framework.Color;
#endif
using mm.Performance;
#if FRB_XNA && !MONODROID && !IOS
using Keys = Microsoft.Xna.Framework.Input.Keys;
#endif
namespace mm.Entities
{
    // Derived Entity code below
	public partial class DashEnemy : Enemy, IDestroyable, IPoolable
	{
        // This is made global so that static lazy-loaded content can access it.
        public static new string ContentManagerName
        {
            get
            {
                return Enemy.ContentManagerName;
            }
            set
            {
                Enemy.ContentManagerName = value;
            }
        }
		#region Enums

		public static int PointValue = 1 ;

		static AnimationChainList OniAttack;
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
		AnimationChain OniAttackObject;

		static object mLockObject = new object();
		static bool mHasRegisteredUnload = false;
		static bool IsStaticContentLoaded = false;


		#region Properties
        public int Index { get; set; }
        public bool Used { get; set; }
		#endregion

		#region Initialize

        public DashEnemy(string contentManagerName)
            : this(contentManagerName, true)
        {
        }
        public DashEnemy(string contentManagerName, bool addToManagers)
            : base(contentManagerName, addToManagers)
        {
            ContentManagerName = contentManagerName;
        }
		protected override void InitializeEntity(bool addToManagers)
		{
            // Before we do an entity's InitializeEntity, we should load any content
            // referenced or used by this entity.
			LoadStaticContent(ContentManagerName);
            #region Assign Entity References

            #endregion
			mCollision = new AxisAlignedRectangle();
            OniAttackObject = OniAttack["OniAttack"];

            #region Variable Assignments
            CollisionXReset = Collision.X;
            CollisionYReset = Collision.Y;
            CollisionZReset = Collision.Z;
            CollisionXVelocityReset = Collision.XVelocity;
            CollisionYVelocityReset = Collision.YVelocity;
            CollisionZVelocityReset = Collision.ZVelocity;
            CollisionRotationXReset = Collision.RotationX;
            CollisionRotationYReset = Collision.RotationY;
            CollisionRotationZReset = Collision.RotationZ;
            CollisionRotationXVelocityReset = Collision.RotationXVelocity;
            CollisionRotationYVelocityReset = Collision.RotationYVelocity;
            CollisionRotationZVelocityReset = Collision.RotationZVelocity;
            #endregion
			base.InitializeEntity(addToManagers);
		}
		public override void AddToManagers(FlatRedBall.Graphics.Layer layerToAddTo)
		{
            LayerProvidedByContainer = layerToAddTo;
			base.AddToManagers (layerToAddTo);
			CustomInitialize();
		}
		public override void Activity()
		{

			base.Activity();
            #region Assignments
            #endregion

            #region Activity (important order!)
            #endregion
			CustomActivity();
		}

		public override void Destroy()
		{
			base.Destroy();
			if (Used)
			{
				mm.Factories.DashEnemyFactory.MakeUnused(this, false);
			}
			#region Custom Destroy
			if (Collision != null)
			{
				ShapeManager.Remove(Collision);
			}
			#endregion
			CustomDestroy();

		}
		public override void PostInitialize()
		{
			base.PostInitialize();
			#region Custom Post Initialize
			Collision.Visible = false;
			#endregion

		}
		public override void AddToManagersBottomUp(FlatRedBall.Graphics.Layer layerToAddTo)
		{
            base.AddToManagersBottomUp(layerToAddTo);

			#region Add to Managers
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

            ShapeManager.AddToLayer(mCollision, layerToAddTo);
            mCollision.Visible = false;
			Collision.X = CollisionXReset;
			Collision.Y = CollisionYReset;
			Collision.Z = CollisionZReset;
			Collision.XVelocity = CollisionXVelocityReset;
			Collision.YVelocity = CollisionYVelocityReset;
			Collision.ZVelocity = CollisionZVelocityReset;
			Collision.RotationX = CollisionRotationXReset;
			Collision.RotationY = CollisionRotationYReset;
			Collision.RotationZ = CollisionRotationZReset;
			Collision.RotationXVelocity = CollisionRotationXVelocityReset;
			Collision.RotationYVelocity = CollisionRotationYVelocityReset;
			Collision.RotationZVelocity = CollisionRotationZVelocityReset;
			if(mCollision.Parent == null)
			{
				mCollision.AttachTo(this, true);
			}
            X = oldX;
            Y = oldY;
            Z = oldZ;
            RotationX = oldRotationX;
            RotationY = oldRotationY;
            RotationZ = oldRotationZ;
			#endregion
		}
		public override void ConvertToManuallyUpdated()
		{
            base.ConvertToManuallyUpdated();
            this.ForceUpdateDependenciesDeep();
			SpriteManager.ConvertToManuallyUpdated(this);
		}
		public static new void LoadStaticContent(string contentManagerName)
		{
			ContentManagerName = contentManagerName;
			if (!IsStaticContentLoaded)
			{
				lock (mLockObject)
				{
                    if (!mHasRegisteredUnload && ContentManagerName != FlatRedBallServices.GlobalContentManager)
                    {
                        FlatRedBallServices.GetContentManagerByName(ContentManagerName).AddUnloadMethod("DashEnemyStaticUnload", UnloadStaticContent);
                        mHasRegisteredUnload = true;
                    }
				}
                bool registerUnload = false;
                if(!FlatRedBallServices.IsLoaded<AnimationChainList>(@"content/entities/dashenemy/oniattack.achx", ContentManagerName))
                {
                    registerUnload = true;
                }
                OniAttack = FlatRedBallServices.Load<AnimationChainList>(@"content/entities/dashenemy/oniattack.achx", ContentManagerName);
				IsStaticContentLoaded = true;
				if (registerUnload && ContentManagerName != FlatRedBallServices.GlobalContentManager)
				{
					lock (mLockObject)
					{
                        if (!mHasRegisteredUnload && ContentManagerName != FlatRedBallServices.GlobalContentManager)
                        {
                            FlatRedBallServices.GetContentManagerByName(ContentManagerName).AddUnloadMethod("DashEnemyStaticUnload", UnloadStaticContent);
                            mHasRegisteredUnload = true;
                        }
					}
				}
				CustomLoadStaticContent(contentManagerName);
			}

		}
		public static new void UnloadStaticContent()
		{
			IsStaticContentLoaded = false;
            mHasRegisteredUnload = false;
            if (OniAttack != null)
            {
                OniAttack= null;
            }
		}
		public static new object GetStaticMember(string memberName)
		{
			switch(memberName)
			{
				case  "OniAttack":
					return OniAttack;
			}
			return null;
		}
		private new object GetMember(string memberName)
		{
			switch(memberName)
			{
				case  "OniAttack":
					return OniAttack;
			}
			return null;
		}
		public override void SetToIgnorePausing()
		{
			base.SetToIgnorePausing();
            InstructionManager.IgnorePausingFor(this.Collision);
		}

		#endregion
		#endregion

		private void CustomInitialize()
		{
			VisibleRepresentation.AnimationChains.Add(OniAttackObject);
			VisibleRepresentation.CurrentChainName = "OniAttack";
			VisibleRepresentation.PixelSize = 0.1f;
			VisibleRepresentation.RelativeY = 2;
			VisibleRepresentation.UseAnimationRelativePosition = true;
		}

		private void CustomActivity()
		{
			if (VisibleRepresentation.JustCycled)
			{
				VisibleRepresentation.Animate = false;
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
