/*
 * Defines a pooled enemy that adds a single attack animation and a hidden axis-aligned collision
 * rectangle to the enemy it extends. Its static content, an animation chain list, is loaded once
 * per content manager by LoadStaticContent and dropped by UnloadStaticContent when that manager
 * unloads. InitializeEntity loads that content, builds the rectangle and records the rectangle's
 * starting values in static reset fields. AddToManagersBottomUp reapplies those values and
 * attaches the rectangle each time the entity is added. Activity stops the animation after one
 * full cycle, and Destroy hands a pooled instance back to DiveEnemyFactory.
 */
using System;
using System.Collections.Generic;
namespace mm.Entities
{
	public class DiveEnemy : mm.Entities.Enemy, FlatRedBall.Graphics.IDestroyable, mm.Performance.IPoolable
	{
		/// <summary>
		/// Shared by every instance; set by LoadStaticContent and cleared by UnloadStaticContent.
		/// </summary>
		private static FlatRedBall.Graphics.Animation.AnimationChainList AnimationChainListFile;
		/// <summary>
		/// Reset values for the collision rectangle, captured in InitializeEntity from a freshly
		/// created rectangle and reapplied in AddToManagersBottomUp; being static, all instances
		/// share one set and each new instance overwrites it.
		/// </summary>
		private static float CollisionXReset;
		private static float CollisionYReset;
		private static float CollisionZReset;
		private static float CollisionXVelocityReset;
		private static float CollisionYVelocityReset;
		private static float CollisionZVelocityReset;
		private static float CollisionRotationXReset;
		private static float CollisionRotationYReset;
		private static float CollisionRotationZReset;
		private static float CollisionRotationXVelocityReset;
		private static float CollisionRotationYVelocityReset;
		private static float CollisionRotationZVelocityReset;
		/// <summary>
		/// Per-instance reference into the shared chain list, looked up by name in InitializeEntity
		/// and added to the sprite in CustomInitialize.
		/// </summary>
		private FlatRedBall.Graphics.Animation.AnimationChain AttackAnimation;
		/// <summary>
		/// Guards registration of UnloadStaticContent with the content manager so it happens at
		/// most once per load cycle.
		/// </summary>
		private static object mLockObject = new object();
		private static bool mHasRegisteredUnload = false;
		private static bool IsStaticContentLoaded = false;
		
		/// <summary>
		/// Hides the base property and forwards to Enemy's static name, so this class and Enemy
		/// always read and write the same value.
		/// </summary>
		public static new string ContentManagerName
		{
			get
			{
				return mm.Entities.Enemy.ContentManagerName;
			}
			set
			{
				mm.Entities.Enemy.ContentManagerName = value;
			}
		}
		/// <summary>
		/// Index and Used are the IPoolable members; Destroy reads Used to decide whether to return
		/// this instance to the factory.
		/// </summary>
		public int Index {get; set;}
		public bool Used {get; set;}
		public static int PointValue = 1;
		public DiveEnemy (string contentManagerName) : 
				this(contentManagerName, true)
		{
		}
		public DiveEnemy (string contentManagerName, bool addToManagers) : 
				base(contentManagerName, addToManagers)
		{
			// Runs after the base constructor, so the shared name ends up as the value passed
			// here.
			ContentManagerName = contentManagerName;
		}
		protected override void InitializeEntity (bool addToManagers)
		{
			// Static content has to be loaded first because the lookup of AttackAnimation below
			// reads from it.
			LoadStaticContent(ContentManagerName);
			this.mCollision = new FlatRedBall.Math.Geometry.AxisAlignedRectangle();
			AttackAnimation = AnimationChainListFile["MaskedGuardAttack"];
			// The rectangle is brand new here, so these are its default values; they are stored
			// before base.InitializeEntity runs, so they are set by the time anything in that call
			// uses them.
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
			base.InitializeEntity(addToManagers);
		}
		public override void AddToManagers (FlatRedBall.Graphics.Layer layerToAddTo)
		{
			// CustomInitialize runs after the base has added the entity, so the animation setup is
			// applied on every call, including each reuse of a pooled instance.
			LayerProvidedByContainer = layerToAddTo;
			base.AddToManagers(layerToAddTo);
			CustomInitialize();
		}
		public override void Activity ()
		{
			base.Activity();
			CustomActivity();
		}
		public override void Destroy ()
		{
			// The base is torn down first; a pooled instance is then handed back with false as the
			// second argument, which in the factories shown here is the callDestroy flag that
			// would otherwise enter Destroy again.
			base.Destroy();
			if (Used)
			{
				mm.Factories.DiveEnemyFactory.MakeUnused(this, false);
			}
			// The rectangle was put on a layer by AddToManagersBottomUp, so it is removed from the
			// ShapeManager separately.
			if (this.Collision != null)
			{
				FlatRedBall.Math.Geometry.ShapeManager.Remove(this.Collision);
			}
			CustomDestroy();
		}
		public override void PostInitialize ()
		{
			base.PostInitialize();
			// Keeps the rectangle from ever being drawn.
			this.Collision.Visible = false;
		}
		public override void AddToManagersBottomUp (FlatRedBall.Graphics.Layer layerToAddTo)
		{
			base.AddToManagersBottomUp(layerToAddTo);
			// The entity's position and rotation are saved and zeroed so that the rectangle, set
			// to its reset values and then attached with changeRelative true, takes those values
			// as its relative offsets; the entity is moved back at the end.
			float oldRotationX = RotationX;
			float oldRotationY = RotationY;
			float oldRotationZ = RotationZ;
			float oldPositionX = X;
			float oldPositionY = Y;
			float oldPositionZ = Z;
			this.X = 0;
			this.Y = 0;
			this.Z = 0;
			this.RotationX = 0;
			this.RotationY = 0;
			this.RotationZ = 0;
			// Init Shape mCollision
			FlatRedBall.Math.Geometry.ShapeManager.AddToLayer(mCollision, layerToAddTo);
			// End Shape Creation
			this.mCollision.Visible = false;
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
			// A pooled instance's rectangle is still attached from an earlier use, so the attach
			// is skipped and its existing offsets remain.
			if (mCollision.Parent == null)
			{
				this.mCollision.AttachTo(this, true);
			}
			X = oldPositionX;
			Y = oldPositionY;
			Z = oldPositionZ;
			RotationX = oldRotationX;
			RotationY = oldRotationY;
			RotationZ = oldRotationZ;
		}
		public override void ConvertToManuallyUpdated ()
		{
			base.ConvertToManuallyUpdated();
			// Attached children are brought to their final positions before the entity stops being
			// updated automatically.
			this.ForceUpdateDependenciesDeep();
			FlatRedBall.SpriteManager.ConvertToManuallyUpdated(this);
		}
		public static new void LoadStaticContent (string contentManagerName)
		{
			
			// The name is updated on every call, even when the content is already loaded and
			// nothing else happens.
			ContentManagerName = contentManagerName;
			if (!IsStaticContentLoaded)
			{
				// Set before the load, so later calls skip the whole block until
				// UnloadStaticContent clears it.
				IsStaticContentLoaded = true;
				lock(mLockObject)
				{
					// No unload callback is registered for the global content manager.
					if (!mHasRegisteredUnload && ContentManagerName != FlatRedBall.FlatRedBallServices.GlobalContentManager)
					{
						FlatRedBall.FlatRedBallServices.GetContentManagerByName(ContentManagerName).AddUnloadMethod("DiveEnemyStaticUnload", UnloadStaticContent);
						mHasRegisteredUnload = true;
					}
				}
				bool registerUnload = false;
				// registerUnload becomes true only when this call is the one that brings the chain
				// list into the manager.
				if (!FlatRedBall.FlatRedBallServices.IsLoaded<FlatRedBall.Graphics.Animation.AnimationChainList>(@"content/entities/diveenemy/animationchainlistfile.achx", ContentManagerName))
				{
					registerUnload = true;
				}
				AnimationChainListFile = FlatRedBall.FlatRedBallServices.Load<FlatRedBall.Graphics.Animation.AnimationChainList>(@"content/entities/diveenemy/animationchainlistfile.achx", ContentManagerName);
				// Guarded by the same flag as the first block, so at most one registration happens
				// between unloads.
				if (registerUnload && ContentManagerName != FlatRedBall.FlatRedBallServices.GlobalContentManager)
				{
					lock(mLockObject)
					{
						if (!mHasRegisteredUnload && ContentManagerName != FlatRedBall.FlatRedBallServices.GlobalContentManager)
						{
							FlatRedBall.FlatRedBallServices.GetContentManagerByName(ContentManagerName).AddUnloadMethod("DiveEnemyStaticUnload", UnloadStaticContent);
							mHasRegisteredUnload = true;
						}
					}
				}
				CustomLoadStaticContent(contentManagerName);
			}
		}
		public static void UnloadStaticContent ()
		{
			// Clearing both flags lets the next LoadStaticContent reload the file and register the
			// callback again.
			IsStaticContentLoaded = false;
			mHasRegisteredUnload = false;
			if (AnimationChainListFile != null)
			{
				AnimationChainListFile = null;
			}
			
		}
		/// <summary>
		/// Name-based access to static content; any name other than AnimationChainListFile gives
		/// null.
		/// </summary>
		public static object GetStaticMember (string memberName)
		{
			switch(memberName)
			{
				case  "AnimationChainListFile":
					return AnimationChainListFile;
			}
			return null;
		}
		private object GetMember (string memberName)
		{
			switch(memberName)
			{
				case  "AnimationChainListFile":
					return AnimationChainListFile;
			}
			return null;
		}
		public override void SetToIgnorePausing ()
		{
			base.SetToIgnorePausing();
			FlatRedBall.Instructions.InstructionManager.IgnorePausingFor(this.Collision);
		}
		private void CustomInitialize()
		{
			//adds the animation chains (just one for now) to the list of chains for the sprite
			VisibleRepresentation.AnimationChains.Add(AttackAnimation);
			// Must match the name used to look up AttackAnimation in InitializeEntity.
			VisibleRepresentation.CurrentChainName = "MaskedGuardAttack";
			VisibleRepresentation.PixelSize = 0.13f;
			VisibleRepresentation.UseAnimationRelativePosition = true;
			// Starts stopped; CustomActivity stops it again after one complete cycle, so each time
			// something sets Animate to true the attack plays once.
			VisibleRepresentation.Animate = false;
		}
		private void CustomActivity()
		{
			
			if(VisibleRepresentation.JustCycled)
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
