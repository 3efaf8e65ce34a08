/*
 * Drives a FlatRedBall player character: a positioned object with a collision rectangle and a
 * sprite whose animation chain is picked each frame from its action status and flags. Scenes and
 * animation chain lists are loaded once into static fields by LoadStaticContent and shared by
 * every instance. InitializeEntity clones sprites from those scenes, PostInitialize resets the
 * flags and collision size, and AddToManagers attaches the children and runs CustomInitialize.
 * LoadAnimations then copies the chains onto the visible sprite so CustomActivity, run from
 * Activity each frame, can switch between them by name.
 */
using System;
using FlatRedBall;
using FlatRedBall.Graphics;
using FlatRedBall.Graphics.Animation;
using FlatRedBall.Graphics.Model;
using FlatRedBall.Math;
using FlatRedBall.Math.Geometry;
using FlatRedBall.Math.Splines;
using FlatRedBall.Instructions;
using FlatRedBall.Gui;
using FlatRedBall.Input;
using FlatRedBall.Input.InputDevices;

namespace mm.Entities
{
	/// <summary>
	/// Implements IDestroyable through Destroy; the sprites and collision shape are children
	/// attached in AddToManagersBottomUp.
	/// </summary>
	public class Monk : PositionedObject, IDestroyable
	{
		#region Enums

		/// <summary>
		/// Stored in mJumpStatus and exposed through JumpStatus; nothing in this class reads it.
		/// </summary>
		public enum MonkJumpStatus
		{ 
			ReadyToJump,
			Jumping,
			DoubleJumping
		}

		/// <summary>
		/// CustomActivity chooses the visible chain from this value; moving into Dead starts the
		/// death chain exactly once.
		/// </summary>
		public enum MonkActionStatus
		{
			Jogging,
			Dashing,
			Diving,
			InAir,
			Jumping,
			DoubleJumping,
			Hanging,
			Climbing,
			Dead
		}
		#endregion

	    #region Properties

		/// <summary>
		/// Reset to zero in PostInitialize and not read anywhere in this class.
		/// </summary>
		public float YJumpedFrom;

		/// <summary>
		/// Of these flags, CustomActivity reads only IsDashing, IsSliding and IsDiving, and it
		/// overwrites IsDiving from ActionStatus on every frame, so setting IsDiving from outside
		/// lasts only until the next Activity.
		/// </summary>
		public bool IsDashing;
		public bool IsInAir;
		public bool HasUsedDash;
		public bool IsDiving;
		public bool IsHanging;
		public bool IsClimbing;
		public bool IsDead;
		public bool IsDoubleJumping;
		public bool HasUsedDive;
		public bool IsSliding;
		
		/// <summary>
		/// Reset to zero in PostInitialize; not read in this class.
		/// </summary>
		public float SlideTime;

		public MonkJumpStatus JumpStatus
		{
			get { return mJumpStatus;}
			set { 
				mJumpStatus = value; 
			}
		}

		public MonkActionStatus ActionStatus
		{
			get { return mActionStatus;}
			set { 
				mActionStatus = value; 
			}
		}

		/// <summary>
		/// Set to the current status at the end of each CustomActivity, so during the next call it
		/// holds the previous frame's status, which is how entering Dead and leaving Climbing are
		/// detected.
		/// </summary>
		public MonkActionStatus LastActionStatus
		{
			get { return mLastActionStatus;}
			set { 
				mLastActionStatus = value; 
			}
		}

		/// <summary>
		/// Static, so one set of tuning values is shared by every Monk; none of them is read in
		/// this class.
		/// </summary>
		public static float MaxJumpHeight = 20f;
		public static float MinJumpVelocity = 100f;
		public static float JumpSpeed = 0f;
		public static float DiveVelocity = -140f;
		public static float DashVelocity = 200f;
		public static float MaxVelocity = 200f;
		public static float Acceleration = 2f;
		public static float StartingVelocity = 75f;

		MonkJumpStatus mJumpStatus;
		MonkActionStatus mActionStatus;
		MonkActionStatus mLastActionStatus;

		/// <summary>
		/// Cleared to null in CustomInitialize, each time the monk is added to managers.
		/// </summary>
		Platform mPlatformCollidedWith;
		public Platform PlatformCollidedWith 
		{
			get { return mPlatformCollidedWith; }
			set { mPlatformCollidedWith = value; } 
		}

		/// <summary>
		/// Guards unload registration; mHasRegisteredUnload makes it happen once per load cycle and
		/// is cleared again by UnloadStaticContent.
		/// </summary>
		private static object mLockObject = new object();
		private static bool mHasRegisteredUnload = false;
		/// <summary>
		/// Set before any asset loads, so later LoadStaticContent calls skip all loading until
		/// UnloadStaticContent clears it.
		/// </summary>
		private static bool IsStaticContentLoaded = false;

		/// <summary>
		/// Shared by all instances and set to null by UnloadStaticContent, so instances must be
		/// created while the content is loaded.
		/// </summary>
		private static FlatRedBall.Scene MonkAnimations;
		private static FlatRedBall.Scene VisibleRepresentationFile;
		private static AnimationChainList MonkDeath;
		private static AnimationChainList MonkJump;
		private static AnimationChainList MonkDive;
		private static AnimationChainList MonkClimb;
		private static AnimationChainList MonkGrabPlatform;
		private static AnimationChainList MonkDash;
		private static AnimationChainList MonkSlide;


		/// <summary>
		/// Only mVisibleRepresentation is placed on a layer; the other sprites are attached as
		/// children and serve as sources of chains for LoadAnimations.
		/// </summary>
		private AxisAlignedRectangle mCollision;
		private Sprite mVisibleRepresentation;
		private Sprite mMonkJogAnim;
		private Sprite mDefaultAnim;
		private Sprite mMonkDeathObject;
		private Sprite MonkJumpObject;
		private Sprite MonkClimbObject;
		/// <summary>
		/// These refer to entries in the shared static chain lists rather than to copies.
		/// </summary>
		private AnimationChain MonkGrabPlatformObject;
		private AnimationChain MonkDiveObject;
		private AnimationChain MonkDashObject;
		private AnimationChain MonkSlideObject;

		/// <summary>
		/// Records the layer passed to AddToManagers; the constructor passes null.
		/// </summary>
		protected Layer LayerProvidedByContainer = null;
		
		/// <summary>
		/// Static, so every constructor and every LoadStaticContent call overwrites it, and the
		/// last name given applies to all instances, including the check made in
		/// UnloadStaticContent.
		/// </summary>
		public static string ContentManagerName
		{
			get;
			set;
		}

        public AxisAlignedRectangle Collision
		{
			get{ return mCollision;}
		}
		
        public Sprite VisibleRepresentation
		{
			get{ return mVisibleRepresentation;}
		}
		
        public Sprite MonkJogAnim
		{
			get{ return mMonkJogAnim;}
		}
		
        public Sprite DefaultAnim
		{
			get{ return mDefaultAnim;}
		}

        public Sprite MonkDeathObject
		{
			get{ return mMonkDeathObject;}
		}
		
        /// <summary>
        /// Forwards to the rectangle; PostInitialize sets 4 by 7, and because an
        /// AxisAlignedRectangle scale is a half-extent the box is 8 units wide and 14 high.
        /// </summary>
        public float CollisionScaleX
		{
			get{ return Collision.ScaleX; }
			set{ Collision.ScaleX = value; }
		}
		
        public float CollisionScaleY
		{
			get{ return Collision.ScaleY; }
			set{ Collision.ScaleY = value; }
		}

		/// <summary>
		/// Not read or set inside this class.
		/// </summary>
		public int Index { get; set; }
		public bool Used { get; set; }

		/// <summary>
		/// Set by Pause; nothing in this class clears it.
		/// </summary>
		protected bool mIsPaused;

		#endregion

		#region Events

        /// <summary>
        /// Runs last in AddToManagers, after AddToManagersBottomUp has restored the position, so
        /// the Z set here is the one that stays; KeepTrackOfReal makes the engine track real
        /// velocity and acceleration.
        /// </summary>
        private void CustomInitialize()
		{
			KeepTrackOfReal = true;

			// Lets per-frame relative offsets in the chains move the sprite.
			mVisibleRepresentation.UseAnimationRelativePosition = true;
			Z = 0.01f;
			mPlatformCollidedWith = null;
		}

		/// <summary>
		/// Chooses the visible chain by a fixed precedence (dive, leaving a dive, dash, slide,
		/// hang, climb, jog, jump), then freezes one-shot chains when they cycle, and last records
		/// the status for the next frame.
		/// </summary>
		private void CustomActivity()
		{
			// The game marks a dive through ActionStatus; the dive chain follows IsDiving.
			IsDiving = mActionStatus == MonkActionStatus.Diving;

			// Fires only on the frame the status first becomes Dead; while the status stays Dead
			// the else branch is skipped, so nothing replaces the death chain.
			if (mActionStatus == MonkActionStatus.Dead && mLastActionStatus != MonkActionStatus.Dead)
			{
				mVisibleRepresentation.CurrentChainName = "MonkDeath";
				mVisibleRepresentation.Animate = true;
				mVisibleRepresentation.PixelSize = .12f;
			}
			else if (mActionStatus != MonkActionStatus.Dead)
			{
				// The dive chain is set only when it is not already current; otherwise it would be
				// assigned again every frame.
				if (IsDiving && mVisibleRepresentation.CurrentChainName != "MonkDive")
				{
					mVisibleRepresentation.CurrentChainName = "MonkDive";
					mVisibleRepresentation.Animate = true;
					mVisibleRepresentation.PixelSize = .11f;
				}
				else if (mVisibleRepresentation.CurrentChainName == "MonkDive" &&
						 !IsDiving && ActionStatus != MonkActionStatus.Hanging)
				{
					// The dive has ended but its chain is still showing, held at frame 0 below;
					// animating again lets it run to its end, where the JustCycled branch moves to
					// jog.
					mVisibleRepresentation.Animate = true;
				}

				else if (IsDashing)
				{
					// Dash and slide are assigned with no check on the current chain, and each
					// chain sets its own PixelSize to match its frames' scale.
					mVisibleRepresentation.CurrentChainName = "MonkDash";
					mVisibleRepresentation.Animate = true;
					mVisibleRepresentation.PixelSize = .08f;
				}
				else if (IsSliding)
				{
					mVisibleRepresentation.CurrentChainName = "MonkSlide";
					mVisibleRepresentation.Animate = true;
					mVisibleRepresentation.PixelSize = .1f;
				}

				else if (mActionStatus == MonkActionStatus.Hanging
						 && mVisibleRepresentation.CurrentChainName != "MonkGrabPlatform"
				 	    )
				{
					// Set once on entering a hang; the JustCycled branch later holds it on its
					// last frame.
					mVisibleRepresentation.CurrentChainName = "MonkGrabPlatform";
					mVisibleRepresentation.Animate = true;
					mVisibleRepresentation.PixelSize = .08f;
				}
				else if (mActionStatus == MonkActionStatus.Climbing
				 	     && mVisibleRepresentation.CurrentChainName != "MonkClimb") 
				{
					// Set once on entering a climb; when it cycles the JustCycled branch moves to
					// jog.
					mVisibleRepresentation.CurrentChainName = "MonkClimb";
					mVisibleRepresentation.Animate = true;
					mVisibleRepresentation.PixelSize = .08f;
				}
				else if ((mActionStatus == MonkActionStatus.Jogging
						 && mLastActionStatus != MonkActionStatus.Climbing
						 && mVisibleRepresentation.CurrentChainName != "MonkDive")) 
				{
					// On the first Jogging frame after Climbing, LastActionStatus is still
					// Climbing, so the chain is left alone for that frame; the next frame starts
					// jog.
					mVisibleRepresentation.CurrentChainName = "MonkJog";
					mVisibleRepresentation.Animate = true;
					mVisibleRepresentation.PixelSize = .11f;
				}
				else if (mActionStatus == MonkActionStatus.Jumping || mActionStatus == MonkActionStatus.InAir)
				{
					// While diving, the dive chain keeps precedence even when the status is
					// Jumping or InAir. A jump chain already playing is left to finish and hold.
					if (!IsDiving && mVisibleRepresentation.CurrentChainName != "MonkJump")
					{
						mVisibleRepresentation.CurrentChainName = "MonkJump";
						mVisibleRepresentation.Animate = true;
						mVisibleRepresentation.PixelSize = .1f;
					}
				}
			}
			// Runs after the selection, so on the frame a dive begins, Animate set true above is
			// turned off at once and the dive holds its first frame while IsDiving stays true.
			if (IsDiving && mActionStatus != MonkActionStatus.Dead && mVisibleRepresentation.CurrentFrameIndex == 0)
			{
				mVisibleRepresentation.Animate = false;
			}

            // JustCycled is true on the frame a chain wraps; one-shot chains are then stopped on
            // their last frame, so a chain of six frames is held at index 5.
            if (VisibleRepresentation.JustCycled)
			{


				// LastActionStatus has not yet been updated, so it still holds the previous
				// frame's status here.
				if (LastActionStatus == MonkActionStatus.Dead && 
					(VisibleRepresentation.CurrentChainName == "MonkDeath"))
				{
					VisibleRepresentation.Animate = false;
					mVisibleRepresentation.CurrentFrameIndex = mVisibleRepresentation.CurrentChain.Count - 1;
				}
				else if (mVisibleRepresentation.CurrentChainName == "MonkDash")
				{
					VisibleRepresentation.Animate = false;
					mVisibleRepresentation.CurrentFrameIndex = mVisibleRepresentation.CurrentChain.Count - 1;
				}
				else if (mVisibleRepresentation.CurrentChainName == "MonkSlide")
				{
					VisibleRepresentation.Animate = false;
					mVisibleRepresentation.CurrentFrameIndex = mVisibleRepresentation.CurrentChain.Count - 1;
				}
				else if (VisibleRepresentation.CurrentChainName == "MonkJump")
				{
					VisibleRepresentation.Animate = false;
					mVisibleRepresentation.CurrentFrameIndex = mVisibleRepresentation.CurrentChain.Count - 1;
				}
				else if (mVisibleRepresentation.CurrentChainName == "MonkClimb")
				{
					// Climb plays one cycle and then moves to jog; Animate is left true as it was.
					mVisibleRepresentation.CurrentChainName = "MonkJog";
				}

				else if (mVisibleRepresentation.CurrentChainName == "MonkGrabPlatform")
				{
					mVisibleRepresentation.Animate = false;
					mVisibleRepresentation.CurrentFrameIndex = mVisibleRepresentation.CurrentChain.Count - 1;
				}

				else if (mVisibleRepresentation.CurrentChainName == "MonkDive")
				{
					// Reached only when the dive chain was animating, which happens after the dive
					// ended, so the monk returns to jogging.
					mVisibleRepresentation.CurrentChainName = "MonkJog";
					mVisibleRepresentation.Animate = true;
				}
			}

			// Must stay last, so every check above compares against the previous frame's status.
			mLastActionStatus = mActionStatus;
		}

	    /// <summary>
	    /// Empty hook called at the end of Destroy.
	    /// </summary>
	    private void CustomDestroy()
		{


		}

        /// <summary>
        /// Empty hook called after the static assets are loaded.
        /// </summary>
        private static void CustomLoadStaticContent(string contentManagerName)
		{


		}

		/// <summary>
		/// Takes the first chain of each cloned sprite plus the four chains picked from the static
		/// lists, so it must run after construction; it finishes with the jog chain current.
		/// </summary>
		public void LoadAnimations()
		{
			mVisibleRepresentation.AnimationChains.Add(MonkJogAnim.AnimationChains[0]);
			mVisibleRepresentation.AnimationChains.Add(MonkJumpObject.AnimationChains[0]);
			mVisibleRepresentation.AnimationChains.Add(MonkClimbObject.AnimationChains[0]);
			mVisibleRepresentation.AnimationChains.Add(MonkDeathObject.AnimationChains[0]);
			mVisibleRepresentation.AnimationChains.Add(MonkDiveObject);
			mVisibleRepresentation.AnimationChains.Add(MonkGrabPlatformObject);
			mVisibleRepresentation.AnimationChains.Add(MonkDashObject);
			mVisibleRepresentation.AnimationChains.Add(MonkSlideObject);
			mVisibleRepresentation.CurrentChainName = "MonkJog";
		}

        #endregion

		/// <summary>
		/// Adds the monk to the managers at once, on no layer.
		/// </summary>
		public Monk(string contentManagerName) : 
			this(contentManagerName, true)
		{
		}


		/// <summary>
		/// Sets the shared ContentManagerName before InitializeEntity loads content with it.
		/// </summary>
		public Monk(string contentManagerName, bool addToManagers) 
		{
			ContentManagerName = contentManagerName;
			
			InitializeEntity(addToManagers);
		}

		/// <summary>
		/// Static content is loaded first because the clones and chain lookups below read the
		/// static scenes and lists. PostInitialize sets the collision size before AddToManagers
		/// attaches it.
		/// </summary>
		protected virtual void InitializeEntity(bool addToManagers)
		{
			LoadStaticContent(ContentManagerName);

            mCollision = new AxisAlignedRectangle();
			
			// mVisibleRepresentation and mDefaultAnim are separate clones of the same scene
			// sprite.
			mVisibleRepresentation = VisibleRepresentationFile.Sprites.FindByName("redball1").Clone();
			
			mMonkJogAnim = MonkAnimations.Sprites.FindByName("monkjog.0011").Clone();
			
			mDefaultAnim = VisibleRepresentationFile.Sprites.FindByName("redball1").Clone();
			
			mMonkDeathObject = MonkAnimations.Sprites.FindByName("monkdeath.0011").Clone();
			MonkJumpObject = MonkAnimations.Sprites.FindByName("monkjump.0041").Clone();
			MonkClimbObject = MonkAnimations.Sprites.FindByName("monkclimb.0191").Clone();
			// Looks up each chain by name in its list; the fields keep the list's own chain
			// objects.
			MonkGrabPlatformObject = MonkGrabPlatform["MonkGrabPlatform"];
			MonkDiveObject = MonkDive["MonkDive"];
			MonkDashObject = MonkDash["MonkDash"];
			MonkSlideObject = MonkSlide["MonkSlide"];
				
			PostInitialize();
			if (addToManagers)
			{
				AddToManagers(null);
			}
		}
        
		/// <summary>
		/// Registers this object, attaches and layers its children, then applies CustomInitialize,
		/// in that order.
		/// </summary>
		public virtual void AddToManagers (Layer layerToAddTo)
		{
			LayerProvidedByContainer = layerToAddTo;
			SpriteManager.AddPositionedObject(this);
			AddToManagersBottomUp(layerToAddTo);
            CustomInitialize();
		}
        public virtual void Activity()
		{
            CustomActivity();
		}

		/// <summary>
		/// Removes this object and the visible sprite from the SpriteManager, then calls the
		/// CustomDestroy hook.
		/// </summary>
		public virtual void Destroy()
		{			
			SpriteManager.RemovePositionedObject(this);
			
			if (VisibleRepresentation != null)
			{
				SpriteManager.RemoveSprite(VisibleRepresentation);
			}
            CustomDestroy();
		}

		/// <summary>
		/// Restores every gameplay flag to its starting value and sets the collision half-extents.
		/// </summary>
		public virtual void PostInitialize()
		{
			CollisionScaleX = 4f;
			CollisionScaleY = 7f;
			YJumpedFrom = 0f;
			IsDashing = false;
			IsInAir = false;
			HasUsedDash = false;
			IsDiving = false;
			IsHanging = false;
			IsClimbing = false;
			IsDead = false;
			IsDoubleJumping = false;
			HasUsedDive = false;
			IsSliding = false;
			SlideTime = 0f;
		}

		/// <summary>
		/// Moves the parent to the origin with no rotation so that AttachTo with changeRelative
		/// true stores each child's current absolute placement as its relative offset; the saved
		/// position and rotation are then restored, carrying the children along.
		/// </summary>
		public virtual void AddToManagersBottomUp (Layer layerToAddTo)
		{
			float oldRotationX = RotationX;
			float oldRotationY = RotationY;
			float oldRotationZ = RotationZ;
			float oldX = X;
			float oldY = Y;
			float oldZ = Z;
			RotationX = 0;
			RotationY = 0;
			RotationZ = 0;
			X = 0;
			Y = 0;
			Z = 0;
			if (mCollision.Parent == null)
			{
				mCollision.AttachTo(this, true);
			}

			// Only the visible sprite is put on a layer; the other sprites are only attached as
			// children.
			SpriteManager.AddToLayer(mVisibleRepresentation, layerToAddTo);
			if (mVisibleRepresentation.Parent == null)
			{
				mVisibleRepresentation.AttachTo(this, true);
			}

			if (mMonkJogAnim.Parent == null)
			{
				mMonkJogAnim.AttachTo(this, true);
			}
			
			if (mDefaultAnim.Parent == null)
			{
				mDefaultAnim.AttachTo(this, true);
			}
			
			if (mMonkDeathObject.Parent == null)
			{
				mMonkDeathObject.AttachTo(this, true);
			}
			
			if (MonkJumpObject.Parent == null)
			{
				MonkJumpObject.AttachTo(this, true);
			}
			
			if (MonkClimbObject.Parent == null)
			{
				MonkClimbObject.AttachTo(this, true);
			}
			X = oldX;
			Y = oldY;
			Z = oldZ;
			RotationX = oldRotationX;
			RotationY = oldRotationY;
			RotationZ = oldRotationZ;
		}

		/// <summary>
		/// Updates dependents once, then stops automatic updates for this object and its visible
		/// sprite.
		/// </summary>
		public virtual void ConvertToManuallyUpdated()
		{
			this.ForceUpdateDependenciesDeep();
			SpriteManager.ConvertToManuallyUpdated(this);
			SpriteManager.ConvertToManuallyUpdated(this.VisibleRepresentation);
		}

        /// <summary>
        /// Records whether any asset was missing from the content manager in shouldLoad. Unload
        /// registration is tried both before and after loading, and mHasRegisteredUnload makes it
        /// happen at most once. The global content manager never gets one.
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
						FlatRedBallServices.GetContentManagerByName(ContentManagerName).AddUnloadMethod("MonkStaticUnload", UnloadStaticContent);
						mHasRegisteredUnload = true;
					}
				}
				bool shouldLoad = false;
				if (!FlatRedBallServices.IsLoaded<FlatRedBall.Scene>(@"content/entities/monk/monkanimations.scnx", ContentManagerName))
				{
					shouldLoad = true;
				}
				MonkAnimations = FlatRedBallServices.Load<FlatRedBall.Scene>(@"content/entities/monk/monkanimations.scnx", ContentManagerName);
				
				if (!FlatRedBallServices.IsLoaded<FlatRedBall.Scene>(@"content/entities/monk/visiblerepresentationfile.scnx", ContentManagerName))
				{
					shouldLoad = true;
				}
				VisibleRepresentationFile = FlatRedBallServices.Load<FlatRedBall.Scene>(@"content/entities/monk/visiblerepresentationfile.scnx", ContentManagerName);

				if (!FlatRedBallServices.IsLoaded<AnimationChainList>(@"content/entities/monk/monkdeath.achx", ContentManagerName))
				{
					shouldLoad = true;
				}
				MonkDeath = FlatRedBallServices.Load<AnimationChainList>(@"content/entities/monk/monkdeath.achx", ContentManagerName);

				if (!FlatRedBallServices.IsLoaded<AnimationChainList>(@"content/entities/monk/monkjump.achx", ContentManagerName))
				{
					shouldLoad = true;
				}
				MonkJump = FlatRedBallServices.Load<AnimationChainList>(@"content/entities/monk/monkjump.achx", ContentManagerName);

				if (!FlatRedBallServices.IsLoaded<AnimationChainList>(@"content/entities/monk/monkdive.achx", ContentManagerName))
				{
					shouldLoad = true;
				}
				MonkDive = FlatRedBallServices.Load<AnimationChainList>(@"content/entities/monk/monkdive.achx", ContentManagerName);

				if (!FlatRedBallServices.IsLoaded<AnimationChainList>(@"content/entities/monk/monkclimb.achx", ContentManagerName))
				{
					shouldLoad = true;
				}
				MonkClimb = FlatRedBallServices.Load<AnimationChainList>(@"content/entities/monk/monkclimb.achx", ContentManagerName);

				if (!FlatRedBallServices.IsLoaded<AnimationChainList>(@"content/entities/monk/monkgrabplatform.achx", ContentManagerName))
				{
					shouldLoad = true;
				}
				MonkGrabPlatform = FlatRedBallServices.Load<AnimationChainList>(@"content/entities/monk/monkgrabplatform.achx", ContentManagerName);

				if (!FlatRedBallServices.IsLoaded<AnimationChainList>(@"content/entities/monk/monkdash.achx", ContentManagerName))
				{
					shouldLoad = true;
				}
				MonkDash = FlatRedBallServices.Load<AnimationChainList>(@"content/entities/monk/monkdash.achx", ContentManagerName);

				if (!FlatRedBallServices.IsLoaded<AnimationChainList>(@"content/entities/monk/monkslide.achx", ContentManagerName))
				{
					shouldLoad = true;
				}
				MonkSlide = FlatRedBallServices.Load<AnimationChainList>(@"content/entities/monk/monkslide.achx", ContentManagerName);

				if (shouldLoad && ContentManagerName != FlatRedBallServices.GlobalContentManager)
				{
					lock (mLockObject)
					{
						if (!mHasRegisteredUnload && ContentManagerName != FlatRedBallServices.GlobalContentManager)
						{
							FlatRedBallServices.GetContentManagerByName(ContentManagerName).AddUnloadMethod("MonkStaticUnload", UnloadStaticContent);
							mHasRegisteredUnload = true;
						}
					}
				}

                // Receives the argument given, which is the same value just stored in
                // ContentManagerName.
                CustomLoadStaticContent(contentManagerName);
			}
        }

        /// <summary>
        /// Clears both flags so the next LoadStaticContent reloads and registers again; scenes are
        /// removed from the managers before their references are dropped.
        /// </summary>
        public static void UnloadStaticContent()
        {
            IsStaticContentLoaded = false;
			mHasRegisteredUnload = false;
			if (MonkAnimations != null)
			{
				// The argument is true for any content manager name other than "Global".
				MonkAnimations.RemoveFromManagers( ContentManagerName!= "Global");
				MonkAnimations = null;
			}
			if (VisibleRepresentationFile != null)
			{
				VisibleRepresentationFile.RemoveFromManagers( ContentManagerName!= "Global");
				VisibleRepresentationFile = null;
			}
			if (MonkDeath != null)
			{
				MonkDeath = null;
			}
			if (MonkJump != null)
			{
				MonkJump = null;
			}
			if (MonkDive != null)
			{
				MonkDive = null;
			}
			if (MonkClimb != null)
			{
				MonkClimb = null;
			}
			if (MonkGrabPlatform != null)
			{
				MonkGrabPlatform = null;
			}
			if (MonkDash != null)
			{
				MonkDash = null;
			}
			if (MonkSlide != null)
			{
				MonkSlide = null;
			}
        }

		/// <summary>
		/// Makes this object, its collision shape and each sprite keep running their instructions
		/// while the game is paused.
		/// </summary>
		public virtual void SetToIgnorePausing()
		{
			InstructionManager.IgnorePausingFor(this);
			InstructionManager.IgnorePausingFor(Collision);
			InstructionManager.IgnorePausingFor(VisibleRepresentation);
			InstructionManager.IgnorePausingFor(MonkJogAnim);
			InstructionManager.IgnorePausingFor(DefaultAnim);
			InstructionManager.IgnorePausingFor(MonkDeathObject);
			InstructionManager.IgnorePausingFor(MonkJumpObject);
			InstructionManager.IgnorePausingFor(MonkClimbObject);
		}

        /// <summary>
        /// Returns the current static field for a known name; an unknown name, or a field cleared
        /// by unload, gives null.
        /// </summary>
        public static object GetStaticMember(string memberName)
        {
            switch (memberName)
            {
                case  @"MonkAnimations":
                    return MonkAnimations;
                case  @"VisibleRepresentationFile":
                    return VisibleRepresentationFile;
                case  @"MonkDeath":
                    return MonkDeath;
                case  @"MonkJump":
                    return MonkJump;
                case  @"MonkDive":
                    return MonkDive;
                case  @"MonkClimb":
                    return MonkClimb;
                case  @"MonkGrabPlatform":
                    return MonkGrabPlatform;
                case  @"MonkDash":
                    return MonkDash;
                case  @"MonkSlide":
                    return MonkSlide;
            }
            return null;
        }
        /// <summary>
        /// Resolves the same names to the same static fields as GetStaticMember.
        /// </summary>
        private object GetMember(string memberName)
		{
            switch (memberName)
            {
                case  "MonkAnimations":
                    return MonkAnimations;
                case  "VisibleRepresentationFile":
                    return VisibleRepresentationFile;
                case  "MonkDeath":
                    return MonkDeath;
                case  "MonkJump":
                    return MonkJump;
                case  "MonkDive":
                    return MonkDive;
                case  "MonkClimb":
                    return MonkClimb;
                case  "MonkGrabPlatform":
                    return MonkGrabPlatform;
                case  "MonkDash":
                    return MonkDash;
                case  "MonkSlide":
                    return MonkSlide;
            }
            return null;
		}
		/// <summary>
		/// Pauses through the base class first, then records the paused state in mIsPaused.
		/// </summary>
		public override void Pause(InstructionList instructions)
		{
			base.Pause(instructions);
			mIsPaused = true;
		}
	}
}
