/*
 * Defines a pooled platform entity built from a shared scene file: a sprite frame, four support
 * sprites and three detail sprites are cloned from it, and two axis-aligned rectangles are
 * created, exposed as Collision and NoFlyZone. InitializeEntity loads the scene through
 * LoadStaticContent, clones the pieces, applies PostInitialize and records each piece's starting
 * position, velocity, rotation and alpha in static reset fields. AddToManagers registers the
 * platform with the SpriteManager and calls AddToManagersBottomUp, which reapplies those values
 * and attaches every piece, so a platform reused from PlatformFactory's pool starts from the same
 * layout. Each frame Activity destroys the platform once it has scrolled past the camera's left
 * edge, and Destroy returns it to the pool and removes its sprites.
 */
using System;
using System.Collections.Generic;
using FlatRedBall;
using FlatRedBall.Instructions;
using FlatRedBall.Graphics.Animation;
using FlatRedBall.Graphics.Particle;
using FlatRedBall.Math.Geometry;
using FlatRedBall.Math.Splines;
using Microsoft.Xna.Framework.Graphics;

namespace mm.Entities
{
	/// <summary>
	/// Derives from PositionedObject directly, so it does its own SpriteManager registration in
	/// AddToManagers and its own removal in Destroy.
	/// </summary>
	public class Platform : FlatRedBall.PositionedObject, FlatRedBall.Graphics.IDestroyable, mm.Performance.IPoolable
	{
		#region Enums

        /// <summary>
        /// Values for the public JumpLength field.
        /// </summary>
        public enum JumpType
        { 
            Short,
            Medium,
            Long
        }

		#endregion 

        #region Fields

        /// <summary>
        /// Guards registration of the unload callback in LoadStaticContent.
        /// </summary>
        static object mLockObject = new object();
        /// <summary>
        /// Shared by all platforms; the template scene whose named sprite frame and sprites
        /// InitializeEntity clones.
        /// </summary>
        static FlatRedBall.Scene VisualRepresentationFile;

		/// <summary>
		/// Created in InitializeEntity; PostInitialize sizes it and CustomActivity uses its ScaleX
		/// to test whether the platform has left the screen.
		/// </summary>
		AxisAlignedRectangle mCollision;
		[System.Xml.Serialization.XmlIgnore()]
		public AxisAlignedRectangle Collision
		{
			get{ return mCollision;}
		}

		/// <summary>
		/// Reset values are static, so all platforms share one set taken from whichever instance
		/// ran InitializeEntity last; each instance clones the same scene items and sizes its
		/// rectangle the same way, so the recorded values agree between instances.
		/// </summary>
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

		/// <summary>
		/// Second rectangle attached to the platform; this class gives it no size, it only resets
		/// and attaches it.
		/// </summary>
		AxisAlignedRectangle mNoFlyZone;
		[System.Xml.Serialization.XmlIgnore()]
		public AxisAlignedRectangle NoFlyZone
		{
			get{ return mNoFlyZone;}
		}

		static float NoFlyZoneXReset;
		static float NoFlyZoneYReset;
		static float NoFlyZoneZReset;
		static float NoFlyZoneXVelocityReset;
		static float NoFlyZoneYVelocityReset;
		static float NoFlyZoneZVelocityReset;
		static float NoFlyZoneRotationXReset;
		static float NoFlyZoneRotationYReset;
		static float NoFlyZoneRotationZReset;
		static float NoFlyZoneRotationXVelocityReset;
		static float NoFlyZoneRotationYVelocityReset;
		static float NoFlyZoneRotationZVelocityReset;

		/// <summary>
		/// The main visible platform, a clone of the scene's platform1 sprite frame, and the only
		/// piece this class puts on a layer.
		/// </summary>
		FlatRedBall.ManagedSpriteGroups.SpriteFrame mVisualRepresentation;
		[System.Xml.Serialization.XmlIgnore()]
		public FlatRedBall.ManagedSpriteGroups.SpriteFrame VisualRepresentation
		{
			get{ return mVisualRepresentation;}
		}

		/// <summary>
		/// Sprite reset values also cover Alpha and AlphaRate, so a reused platform comes back at
		/// the scene's opacity and fade rate.
		/// </summary>
		static float VisualRepresentationXReset;
		static float VisualRepresentationYReset;
		static float VisualRepresentationZReset;
		static float VisualRepresentationXVelocityReset;
		static float VisualRepresentationYVelocityReset;
		static float VisualRepresentationZVelocityReset;
		static float VisualRepresentationRotationXReset;
		static float VisualRepresentationRotationYReset;
		static float VisualRepresentationRotationZReset;
		static float VisualRepresentationRotationXVelocityReset;
		static float VisualRepresentationRotationYVelocityReset;
		static float VisualRepresentationRotationZVelocityReset;
		static float VisualRepresentationAlphaReset;
		static float VisualRepresentationAlphaRateReset;

		/// <summary>
		/// One of four support sprites cloned from the scene; they are attached to the platform and
		/// removed from their lists in CustomDestroy.
		/// </summary>
		FlatRedBall.Sprite mPlatformSupport1;
		[System.Xml.Serialization.XmlIgnore()]
		public FlatRedBall.Sprite PlatformSupport1
		{
			get{ return mPlatformSupport1;}
		}

		static float PlatformSupport1XReset;
		static float PlatformSupport1YReset;
		static float PlatformSupport1ZReset;
		static float PlatformSupport1XVelocityReset;
		static float PlatformSupport1YVelocityReset;
		static float PlatformSupport1ZVelocityReset;
		static float PlatformSupport1RotationXReset;
		static float PlatformSupport1RotationYReset;
		static float PlatformSupport1RotationZReset;
		static float PlatformSupport1RotationXVelocityReset;
		static float PlatformSupport1RotationYVelocityReset;
		static float PlatformSupport1RotationZVelocityReset;
		static float PlatformSupport1AlphaReset;
		static float PlatformSupport1AlphaRateReset;

		FlatRedBall.Sprite mPlatformSupport2;
		[System.Xml.Serialization.XmlIgnore()]
		public FlatRedBall.Sprite PlatformSupport2
		{
			get{ return mPlatformSupport2;}
		}

		static float PlatformSupport2XReset;
		static float PlatformSupport2YReset;
		static float PlatformSupport2ZReset;
		static float PlatformSupport2XVelocityReset;
		static float PlatformSupport2YVelocityReset;
		static float PlatformSupport2ZVelocityReset;
		static float PlatformSupport2RotationXReset;
		static float PlatformSupport2RotationYReset;
		static float PlatformSupport2RotationZReset;
		static float PlatformSupport2RotationXVelocityReset;
		static float PlatformSupport2RotationYVelocityReset;
		static float PlatformSupport2RotationZVelocityReset;
		static float PlatformSupport2AlphaReset;
		static float PlatformSupport2AlphaRateReset;

		FlatRedBall.Sprite mPlatformSupport3;
		[System.Xml.Serialization.XmlIgnore()]
		public FlatRedBall.Sprite PlatformSupport3
		{
			get{ return mPlatformSupport3;}
		}

		static float PlatformSupport3XReset;
		static float PlatformSupport3YReset;
		static float PlatformSupport3ZReset;
		static float PlatformSupport3XVelocityReset;
		static float PlatformSupport3YVelocityReset;
		static float PlatformSupport3ZVelocityReset;
		static float PlatformSupport3RotationXReset;
		static float PlatformSupport3RotationYReset;
		static float PlatformSupport3RotationZReset;
		static float PlatformSupport3RotationXVelocityReset;
		static float PlatformSupport3RotationYVelocityReset;
		static float PlatformSupport3RotationZVelocityReset;
		static float PlatformSupport3AlphaReset;
		static float PlatformSupport3AlphaRateReset;

		FlatRedBall.Sprite mPlatformSupport4;
		[System.Xml.Serialization.XmlIgnore()]
		public FlatRedBall.Sprite PlatformSupport4
		{
			get{ return mPlatformSupport4;}
		}

		static float PlatformSupport4XReset;
		static float PlatformSupport4YReset;
		static float PlatformSupport4ZReset;
		static float PlatformSupport4XVelocityReset;
		static float PlatformSupport4YVelocityReset;
		static float PlatformSupport4ZVelocityReset;
		static float PlatformSupport4RotationXReset;
		static float PlatformSupport4RotationYReset;
		static float PlatformSupport4RotationZReset;
		static float PlatformSupport4RotationXVelocityReset;
		static float PlatformSupport4RotationYVelocityReset;
		static float PlatformSupport4RotationZVelocityReset;
		static float PlatformSupport4AlphaReset;
		static float PlatformSupport4AlphaRateReset;

		/// <summary>
		/// Detail sprites go through the same clone, reset, attach and removal cycle as the
		/// supports.
		/// </summary>
		FlatRedBall.Sprite mPlatformDetail1;
		[System.Xml.Serialization.XmlIgnore()]
		public FlatRedBall.Sprite PlatformDetail1
		{
			get{ return mPlatformDetail1;}
		}

		static float PlatformDetail1XReset;
		static float PlatformDetail1YReset;
		static float PlatformDetail1ZReset;
		static float PlatformDetail1XVelocityReset;
		static float PlatformDetail1YVelocityReset;
		static float PlatformDetail1ZVelocityReset;
		static float PlatformDetail1RotationXReset;
		static float PlatformDetail1RotationYReset;
		static float PlatformDetail1RotationZReset;
		static float PlatformDetail1RotationXVelocityReset;
		static float PlatformDetail1RotationYVelocityReset;
		static float PlatformDetail1RotationZVelocityReset;
		static float PlatformDetail1AlphaReset;
		static float PlatformDetail1AlphaRateReset;

		FlatRedBall.Sprite mPlatformDetail2;
		[System.Xml.Serialization.XmlIgnore()]
		public FlatRedBall.Sprite PlatformDetail2
		{
			get{ return mPlatformDetail2;}
		}

		static float PlatformDetail2XReset;
		static float PlatformDetail2YReset;
		static float PlatformDetail2ZReset;
		static float PlatformDetail2XVelocityReset;
		static float PlatformDetail2YVelocityReset;
		static float PlatformDetail2ZVelocityReset;
		static float PlatformDetail2RotationXReset;
		static float PlatformDetail2RotationYReset;
		static float PlatformDetail2RotationZReset;
		static float PlatformDetail2RotationXVelocityReset;
		static float PlatformDetail2RotationYVelocityReset;
		static float PlatformDetail2RotationZVelocityReset;
		static float PlatformDetail2AlphaReset;
		static float PlatformDetail2AlphaRateReset;

		FlatRedBall.Sprite mPlatformDetail3;
		[System.Xml.Serialization.XmlIgnore()]
		public FlatRedBall.Sprite PlatformDetail3
		{
			get{ return mPlatformDetail3;}
		}

		static float PlatformDetail3XReset;
		static float PlatformDetail3YReset;
		static float PlatformDetail3ZReset;
		static float PlatformDetail3XVelocityReset;
		static float PlatformDetail3YVelocityReset;
		static float PlatformDetail3ZVelocityReset;
		static float PlatformDetail3RotationXReset;
		static float PlatformDetail3RotationYReset;
		static float PlatformDetail3RotationZReset;
		static float PlatformDetail3RotationXVelocityReset;
		static float PlatformDetail3RotationYVelocityReset;
		static float PlatformDetail3RotationZVelocityReset;
		static float PlatformDetail3AlphaReset;
		static float PlatformDetail3AlphaRateReset;




		/// <summary>
		/// Layer passed to the most recent AddToManagers call; null when none was given.
		/// </summary>
		protected FlatRedBall.Graphics.Layer LayerProvidedByContainer = null;

		#endregion

		#region Properties

		/// <summary>
		/// These three forward to Collision, so using them before InitializeEntity creates the
		/// rectangle throws a NullReferenceException.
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

		public float CollisionZ
		{
			get{ return Collision.Z; }
			set{ Collision.Z = value; }
		}

		/// <summary>
		/// Static: the most recent constructor or LoadStaticContent call sets it for every
		/// platform.
		/// </summary>
		public static string ContentManagerName{get;set;}

		/// <summary>
		/// IPoolable members; Destroy reads Used to decide whether to hand the platform back to
		/// PlatformFactory.
		/// </summary>
		public int Index {get;set;}
		public bool Used {get;set;}

		#endregion

		public Platform(string contentManagerName) :
			this(contentManagerName, true)
		{

		}

		/// <summary>
		/// The static name is set first because InitializeEntity passes it to LoadStaticContent;
		/// with addToManagers false, as PlatformFactory passes, the platform is built but not added
		/// to any manager until AddToManagers is called.
		/// </summary>
		public Platform(string contentManagerName, bool addToManagers)
		{
			ContentManagerName = contentManagerName;

			InitializeEntity(addToManagers);
		}

        /// <summary>
        /// Set to true by Pause.
        /// </summary>
        protected bool mIsPaused;

        public JumpType JumpLength;
        /// <summary>
        /// Extra sprites supplied from outside through PlatformDetails; CustomDestroy removes each
        /// of them from its lists along with the platform's own pieces.
        /// </summary>
        List<FlatRedBall.Sprite> mPlatformDetails = new List<FlatRedBall.Sprite>();

		
		protected virtual void InitializeEntity(bool addToManagers)
		{
            // Loads or reuses the shared scene; every clone below reads from it.
            LoadStaticContent(ContentManagerName);
			mCollision = new AxisAlignedRectangle();
			mNoFlyZone = new AxisAlignedRectangle();
			// Cloning gives each platform its own pieces, so moving or attaching them leaves the
			// shared scene items untouched; each named item must exist in the scene for the Clone
			// call to succeed.
			mVisualRepresentation = VisualRepresentationFile.SpriteFrames.FindByName("platform1").Clone();
			mPlatformSupport1 = VisualRepresentationFile.Sprites.FindByName("platformsupport1").Clone();
			mPlatformSupport2 = VisualRepresentationFile.Sprites.FindByName("platformsupport2").Clone();
			mPlatformSupport3 = VisualRepresentationFile.Sprites.FindByName("platformsupport3").Clone();
			mPlatformSupport4 = VisualRepresentationFile.Sprites.FindByName("platformsupport4").Clone();
			mPlatformDetail1 = VisualRepresentationFile.Sprites.FindByName("platformdetail1").Clone();
			mPlatformDetail2 = VisualRepresentationFile.Sprites.FindByName("platformdetail2").Clone();
			mPlatformDetail3 = VisualRepresentationFile.Sprites.FindByName("platformdetail3").Clone();

			// PostInitialize runs before the values are recorded, so the collision Z of 0 it sets
			// is the value captured.
			PostInitialize();
			// Position, velocity, rotation and rotation velocity are recorded for all ten pieces,
			// and alpha and alpha rate as well for the sprite frame and the seven sprites.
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
			NoFlyZoneXReset = NoFlyZone.X;
			NoFlyZoneYReset = NoFlyZone.Y;
			NoFlyZoneZReset = NoFlyZone.Z;
			NoFlyZoneXVelocityReset = NoFlyZone.XVelocity;
			NoFlyZoneYVelocityReset = NoFlyZone.YVelocity;
			NoFlyZoneZVelocityReset = NoFlyZone.ZVelocity;
			NoFlyZoneRotationXReset = NoFlyZone.RotationX;
			NoFlyZoneRotationYReset = NoFlyZone.RotationY;
			NoFlyZoneRotationZReset = NoFlyZone.RotationZ;
			NoFlyZoneRotationXVelocityReset = NoFlyZone.RotationXVelocity;
			NoFlyZoneRotationYVelocityReset = NoFlyZone.RotationYVelocity;
			NoFlyZoneRotationZVelocityReset = NoFlyZone.RotationZVelocity;
			VisualRepresentationXReset = VisualRepresentation.X;
			VisualRepresentationYReset = VisualRepresentation.Y;
			VisualRepresentationZReset = VisualRepresentation.Z;
			VisualRepresentationXVelocityReset = VisualRepresentation.XVelocity;
			VisualRepresentationYVelocityReset = VisualRepresentation.YVelocity;
			VisualRepresentationZVelocityReset = VisualRepresentation.ZVelocity;
			VisualRepresentationRotationXReset = VisualRepresentation.RotationX;
			VisualRepresentationRotationYReset = VisualRepresentation.RotationY;
			VisualRepresentationRotationZReset = VisualRepresentation.RotationZ;
			VisualRepresentationRotationXVelocityReset = VisualRepresentation.RotationXVelocity;
			VisualRepresentationRotationYVelocityReset = VisualRepresentation.RotationYVelocity;
			VisualRepresentationRotationZVelocityReset = VisualRepresentation.RotationZVelocity;
			VisualRepresentationAlphaReset = VisualRepresentation.Alpha;
			VisualRepresentationAlphaRateReset = VisualRepresentation.AlphaRate;
			PlatformSupport1XReset = PlatformSupport1.X;
			PlatformSupport1YReset = PlatformSupport1.Y;
			PlatformSupport1ZReset = PlatformSupport1.Z;
			PlatformSupport1XVelocityReset = PlatformSupport1.XVelocity;
			PlatformSupport1YVelocityReset = PlatformSupport1.YVelocity;
			PlatformSupport1ZVelocityReset = PlatformSupport1.ZVelocity;
			PlatformSupport1RotationXReset = PlatformSupport1.RotationX;
			PlatformSupport1RotationYReset = PlatformSupport1.RotationY;
			PlatformSupport1RotationZReset = PlatformSupport1.RotationZ;
			PlatformSupport1RotationXVelocityReset = PlatformSupport1.RotationXVelocity;
			PlatformSupport1RotationYVelocityReset = PlatformSupport1.RotationYVelocity;
			PlatformSupport1RotationZVelocityReset = PlatformSupport1.RotationZVelocity;
			PlatformSupport1AlphaReset = PlatformSupport1.Alpha;
			PlatformSupport1AlphaRateReset = PlatformSupport1.AlphaRate;
			PlatformSupport2XReset = PlatformSupport2.X;
			PlatformSupport2YReset = PlatformSupport2.Y;
			PlatformSupport2ZReset = PlatformSupport2.Z;
			PlatformSupport2XVelocityReset = PlatformSupport2.XVelocity;
			PlatformSupport2YVelocityReset = PlatformSupport2.YVelocity;
			PlatformSupport2ZVelocityReset = PlatformSupport2.ZVelocity;
			PlatformSupport2RotationXReset = PlatformSupport2.RotationX;
			PlatformSupport2RotationYReset = PlatformSupport2.RotationY;
			PlatformSupport2RotationZReset = PlatformSupport2.RotationZ;
			PlatformSupport2RotationXVelocityReset = PlatformSupport2.RotationXVelocity;
			PlatformSupport2RotationYVelocityReset = PlatformSupport2.RotationYVelocity;
			PlatformSupport2RotationZVelocityReset = PlatformSupport2.RotationZVelocity;
			PlatformSupport2AlphaReset = PlatformSupport2.Alpha;
			PlatformSupport2AlphaRateReset = PlatformSupport2.AlphaRate;
			PlatformSupport3XReset = PlatformSupport3.X;
			PlatformSupport3YReset = PlatformSupport3.Y;
			PlatformSupport3ZReset = PlatformSupport3.Z;
			PlatformSupport3XVelocityReset = PlatformSupport3.XVelocity;
			PlatformSupport3YVelocityReset = PlatformSupport3.YVelocity;
			PlatformSupport3ZVelocityReset = PlatformSupport3.ZVelocity;
			PlatformSupport3RotationXReset = PlatformSupport3.RotationX;
			PlatformSupport3RotationYReset = PlatformSupport3.RotationY;
			PlatformSupport3RotationZReset = PlatformSupport3.RotationZ;
			PlatformSupport3RotationXVelocityReset = PlatformSupport3.RotationXVelocity;
			PlatformSupport3RotationYVelocityReset = PlatformSupport3.RotationYVelocity;
			PlatformSupport3RotationZVelocityReset = PlatformSupport3.RotationZVelocity;
			PlatformSupport3AlphaReset = PlatformSupport3.Alpha;
			PlatformSupport3AlphaRateReset = PlatformSupport3.AlphaRate;
			PlatformSupport4XReset = PlatformSupport4.X;
			PlatformSupport4YReset = PlatformSupport4.Y;
			PlatformSupport4ZReset = PlatformSupport4.Z;
			PlatformSupport4XVelocityReset = PlatformSupport4.XVelocity;
			PlatformSupport4YVelocityReset = PlatformSupport4.YVelocity;
			PlatformSupport4ZVelocityReset = PlatformSupport4.ZVelocity;
			PlatformSupport4RotationXReset = PlatformSupport4.RotationX;
			PlatformSupport4RotationYReset = PlatformSupport4.RotationY;
			PlatformSupport4RotationZReset = PlatformSupport4.RotationZ;
			PlatformSupport4RotationXVelocityReset = PlatformSupport4.RotationXVelocity;
			PlatformSupport4RotationYVelocityReset = PlatformSupport4.RotationYVelocity;
			PlatformSupport4RotationZVelocityReset = PlatformSupport4.RotationZVelocity;
			PlatformSupport4AlphaReset = PlatformSupport4.Alpha;
			PlatformSupport4AlphaRateReset = PlatformSupport4.AlphaRate;
			PlatformDetail1XReset = PlatformDetail1.X;
			PlatformDetail1YReset = PlatformDetail1.Y;
			PlatformDetail1ZReset = PlatformDetail1.Z;
			PlatformDetail1XVelocityReset = PlatformDetail1.XVelocity;
			PlatformDetail1YVelocityReset = PlatformDetail1.YVelocity;
			PlatformDetail1ZVelocityReset = PlatformDetail1.ZVelocity;
			PlatformDetail1RotationXReset = PlatformDetail1.RotationX;
			PlatformDetail1RotationYReset = PlatformDetail1.RotationY;
			PlatformDetail1RotationZReset = PlatformDetail1.RotationZ;
			PlatformDetail1RotationXVelocityReset = PlatformDetail1.RotationXVelocity;
			PlatformDetail1RotationYVelocityReset = PlatformDetail1.RotationYVelocity;
			PlatformDetail1RotationZVelocityReset = PlatformDetail1.RotationZVelocity;
			PlatformDetail1AlphaReset = PlatformDetail1.Alpha;
			PlatformDetail1AlphaRateReset = PlatformDetail1.AlphaRate;
			PlatformDetail2XReset = PlatformDetail2.X;
			PlatformDetail2YReset = PlatformDetail2.Y;
			PlatformDetail2ZReset = PlatformDetail2.Z;
			PlatformDetail2XVelocityReset = PlatformDetail2.XVelocity;
			PlatformDetail2YVelocityReset = PlatformDetail2.YVelocity;
			PlatformDetail2ZVelocityReset = PlatformDetail2.ZVelocity;
			PlatformDetail2RotationXReset = PlatformDetail2.RotationX;
			PlatformDetail2RotationYReset = PlatformDetail2.RotationY;
			PlatformDetail2RotationZReset = PlatformDetail2.RotationZ;
			PlatformDetail2RotationXVelocityReset = PlatformDetail2.RotationXVelocity;
			PlatformDetail2RotationYVelocityReset = PlatformDetail2.RotationYVelocity;
			PlatformDetail2RotationZVelocityReset = PlatformDetail2.RotationZVelocity;
			PlatformDetail2AlphaReset = PlatformDetail2.Alpha;
			PlatformDetail2AlphaRateReset = PlatformDetail2.AlphaRate;
			PlatformDetail3XReset = PlatformDetail3.X;
			PlatformDetail3YReset = PlatformDetail3.Y;
			PlatformDetail3ZReset = PlatformDetail3.Z;
			PlatformDetail3XVelocityReset = PlatformDetail3.XVelocity;
			PlatformDetail3YVelocityReset = PlatformDetail3.YVelocity;
			PlatformDetail3ZVelocityReset = PlatformDetail3.ZVelocity;
			PlatformDetail3RotationXReset = PlatformDetail3.RotationX;
			PlatformDetail3RotationYReset = PlatformDetail3.RotationY;
			PlatformDetail3RotationZReset = PlatformDetail3.RotationZ;
			PlatformDetail3RotationXVelocityReset = PlatformDetail3.RotationXVelocity;
			PlatformDetail3RotationYVelocityReset = PlatformDetail3.RotationYVelocity;
			PlatformDetail3RotationZVelocityReset = PlatformDetail3.RotationZVelocity;
			PlatformDetail3AlphaReset = PlatformDetail3.Alpha;
			PlatformDetail3AlphaRateReset = PlatformDetail3.AlphaRate;

			// The factory passes false, so pooled platforms are only built here and wait until
			// CreateNew calls AddToManagers with a layer.
			if (addToManagers)
			{
				AddToManagers(null);
			}
		}

		public virtual void AddToManagers (FlatRedBall.Graphics.Layer layerToAddTo)
		{
			// Running PostInitialize again restores the collision size and Z each time a pooled
			// platform is handed out, even if they were changed during an earlier use.
			PostInitialize();
			LayerProvidedByContainer = layerToAddTo;
            // Registers the platform for the SpriteManager's per-frame updates; Destroy undoes
            // this with RemovePositionedObject.
            FlatRedBall.SpriteManager.AddPositionedObject(this);
			// Pieces are reset and attached before CustomInitialize, so custom setup sees the
			// finished layout.
			AddToManagersBottomUp(layerToAddTo);
			CustomInitialize();
		}


        /// <summary>
        /// All per-frame work is the off-screen check in CustomActivity.
        /// </summary>
        public virtual void Activity()
		{
                CustomActivity();

		}

		public virtual void Destroy()
		{
            // Stops the SpriteManager updating this platform before it goes back to the pool.
            FlatRedBall.SpriteManager.RemovePositionedObject(this);


			// Passes false so PlatformFactory.MakeUnused does not call Destroy, which would run
			// this method a second time.
			if(this.Used)
			{
				mm.Factories.PlatformFactory.MakeUnused(this, false);
			}
            
			// Only the sprite frame is removed from the SpriteManager here; the other sprites are
			// handled in CustomDestroy.
			if(this.VisualRepresentation != null)
			{
				FlatRedBall.SpriteManager.RemoveSpriteFrame(this.VisualRepresentation);
			}
				CustomDestroy();

		}

		public virtual void PostInitialize()
		{
			// ScaleX and ScaleY are half of the rectangle's width and height, so the collision
			// area is 20 by 8 units.
			this.CollisionScaleX = 10f;
			this.CollisionScaleY = 4f;
			this.CollisionZ = 0f;
		}

		public virtual void AddToManagersBottomUp (FlatRedBall.Graphics.Layer layerToAddTo)
		{
			// The platform's position and rotation are saved and set to zero so that each piece,
			// set to its reset values and attached with changeRelative true, takes those values as
			// its relative offsets; the platform is moved back at the end.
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
			// A pooled platform's pieces are still attached from an earlier use, so the attach is
			// skipped and their existing offsets remain.
			if (Collision.Parent == null)
			{
				Collision.AttachTo(this, true);
			}


			// The no-fly rectangle gets the same reset and attach; it is not added to any layer or
			// manager here.
			NoFlyZone.X = NoFlyZoneXReset;
			NoFlyZone.Y = NoFlyZoneYReset;
			NoFlyZone.Z = NoFlyZoneZReset;
			NoFlyZone.XVelocity = NoFlyZoneXVelocityReset;
			NoFlyZone.YVelocity = NoFlyZoneYVelocityReset;
			NoFlyZone.ZVelocity = NoFlyZoneZVelocityReset;
			NoFlyZone.RotationX = NoFlyZoneRotationXReset;
			NoFlyZone.RotationY = NoFlyZoneRotationYReset;
			NoFlyZone.RotationZ = NoFlyZoneRotationZReset;
			NoFlyZone.RotationXVelocity = NoFlyZoneRotationXVelocityReset;
			NoFlyZone.RotationYVelocity = NoFlyZoneRotationYVelocityReset;
			NoFlyZone.RotationZVelocity = NoFlyZoneRotationZVelocityReset;
			if (NoFlyZone.Parent == null)
			{
				NoFlyZone.AttachTo(this, true);
			}


			// Added to the layer on every call, including when a pooled platform is re-added.
			FlatRedBall.SpriteManager.AddToLayer(VisualRepresentation, layerToAddTo);
			VisualRepresentation.X = VisualRepresentationXReset;
			VisualRepresentation.Y = VisualRepresentationYReset;
			VisualRepresentation.Z = VisualRepresentationZReset;
			VisualRepresentation.XVelocity = VisualRepresentationXVelocityReset;
			VisualRepresentation.YVelocity = VisualRepresentationYVelocityReset;
			VisualRepresentation.ZVelocity = VisualRepresentationZVelocityReset;
			VisualRepresentation.RotationX = VisualRepresentationRotationXReset;
			VisualRepresentation.RotationY = VisualRepresentationRotationYReset;
			VisualRepresentation.RotationZ = VisualRepresentationRotationZReset;
			VisualRepresentation.RotationXVelocity = VisualRepresentationRotationXVelocityReset;
			VisualRepresentation.RotationYVelocity = VisualRepresentationRotationYVelocityReset;
			VisualRepresentation.RotationZVelocity = VisualRepresentationRotationZVelocityReset;
			VisualRepresentation.Alpha = VisualRepresentationAlphaReset;
			VisualRepresentation.AlphaRate = VisualRepresentationAlphaRateReset;
			if (VisualRepresentation.Parent == null)
			{
				VisualRepresentation.AttachTo(this, true);
			}


			// The supports and details are reset and attached but not added to the SpriteManager
			// or to a layer here.
			PlatformSupport1.X = PlatformSupport1XReset;
			PlatformSupport1.Y = PlatformSupport1YReset;
			PlatformSupport1.Z = PlatformSupport1ZReset;
			PlatformSupport1.XVelocity = PlatformSupport1XVelocityReset;
			PlatformSupport1.YVelocity = PlatformSupport1YVelocityReset;
			PlatformSupport1.ZVelocity = PlatformSupport1ZVelocityReset;
			PlatformSupport1.RotationX = PlatformSupport1RotationXReset;
			PlatformSupport1.RotationY = PlatformSupport1RotationYReset;
			PlatformSupport1.RotationZ = PlatformSupport1RotationZReset;
			PlatformSupport1.RotationXVelocity = PlatformSupport1RotationXVelocityReset;
			PlatformSupport1.RotationYVelocity = PlatformSupport1RotationYVelocityReset;
			PlatformSupport1.RotationZVelocity = PlatformSupport1RotationZVelocityReset;
			PlatformSupport1.Alpha = PlatformSupport1AlphaReset;
			PlatformSupport1.AlphaRate = PlatformSupport1AlphaRateReset;
			if (PlatformSupport1.Parent == null)
			{
				PlatformSupport1.AttachTo(this, true);
			}


			PlatformSupport2.X = PlatformSupport2XReset;
			PlatformSupport2.Y = PlatformSupport2YReset;
			PlatformSupport2.Z = PlatformSupport2ZReset;
			PlatformSupport2.XVelocity = PlatformSupport2XVelocityReset;
			PlatformSupport2.YVelocity = PlatformSupport2YVelocityReset;
			PlatformSupport2.ZVelocity = PlatformSupport2ZVelocityReset;
			PlatformSupport2.RotationX = PlatformSupport2RotationXReset;
			PlatformSupport2.RotationY = PlatformSupport2RotationYReset;
			PlatformSupport2.RotationZ = PlatformSupport2RotationZReset;
			PlatformSupport2.RotationXVelocity = PlatformSupport2RotationXVelocityReset;
			PlatformSupport2.RotationYVelocity = PlatformSupport2RotationYVelocityReset;
			PlatformSupport2.RotationZVelocity = PlatformSupport2RotationZVelocityReset;
			PlatformSupport2.Alpha = PlatformSupport2AlphaReset;
			PlatformSupport2.AlphaRate = PlatformSupport2AlphaRateReset;
			if (PlatformSupport2.Parent == null)
			{
				PlatformSupport2.AttachTo(this, true);
			}


			PlatformSupport3.X = PlatformSupport3XReset;
			PlatformSupport3.Y = PlatformSupport3YReset;
			PlatformSupport3.Z = PlatformSupport3ZReset;
			PlatformSupport3.XVelocity = PlatformSupport3XVelocityReset;
			PlatformSupport3.YVelocity = PlatformSupport3YVelocityReset;
			PlatformSupport3.ZVelocity = PlatformSupport3ZVelocityReset;
			PlatformSupport3.RotationX = PlatformSupport3RotationXReset;
			PlatformSupport3.RotationY = PlatformSupport3RotationYReset;
			PlatformSupport3.RotationZ = PlatformSupport3RotationZReset;
			PlatformSupport3.RotationXVelocity = PlatformSupport3RotationXVelocityReset;
			PlatformSupport3.RotationYVelocity = PlatformSupport3RotationYVelocityReset;
			PlatformSupport3.RotationZVelocity = PlatformSupport3RotationZVelocityReset;
			PlatformSupport3.Alpha = PlatformSupport3AlphaReset;
			PlatformSupport3.AlphaRate = PlatformSupport3AlphaRateReset;
			if (PlatformSupport3.Parent == null)
			{
				PlatformSupport3.AttachTo(this, true);
			}


			PlatformSupport4.X = PlatformSupport4XReset;
			PlatformSupport4.Y = PlatformSupport4YReset;
			PlatformSupport4.Z = PlatformSupport4ZReset;
			PlatformSupport4.XVelocity = PlatformSupport4XVelocityReset;
			PlatformSupport4.YVelocity = PlatformSupport4YVelocityReset;
			PlatformSupport4.ZVelocity = PlatformSupport4ZVelocityReset;
			PlatformSupport4.RotationX = PlatformSupport4RotationXReset;
			PlatformSupport4.RotationY = PlatformSupport4RotationYReset;
			PlatformSupport4.RotationZ = PlatformSupport4RotationZReset;
			PlatformSupport4.RotationXVelocity = PlatformSupport4RotationXVelocityReset;
			PlatformSupport4.RotationYVelocity = PlatformSupport4RotationYVelocityReset;
			PlatformSupport4.RotationZVelocity = PlatformSupport4RotationZVelocityReset;
			PlatformSupport4.Alpha = PlatformSupport4AlphaReset;
			PlatformSupport4.AlphaRate = PlatformSupport4AlphaRateReset;
			if (PlatformSupport4.Parent == null)
			{
				PlatformSupport4.AttachTo(this, true);
			}


			PlatformDetail1.X = PlatformDetail1XReset;
			PlatformDetail1.Y = PlatformDetail1YReset;
			PlatformDetail1.Z = PlatformDetail1ZReset;
			PlatformDetail1.XVelocity = PlatformDetail1XVelocityReset;
			PlatformDetail1.YVelocity = PlatformDetail1YVelocityReset;
			PlatformDetail1.ZVelocity = PlatformDetail1ZVelocityReset;
			PlatformDetail1.RotationX = PlatformDetail1RotationXReset;
			PlatformDetail1.RotationY = PlatformDetail1RotationYReset;
			PlatformDetail1.RotationZ = PlatformDetail1RotationZReset;
			PlatformDetail1.RotationXVelocity = PlatformDetail1RotationXVelocityReset;
			PlatformDetail1.RotationYVelocity = PlatformDetail1RotationYVelocityReset;
			PlatformDetail1.RotationZVelocity = PlatformDetail1RotationZVelocityReset;
			PlatformDetail1.Alpha = PlatformDetail1AlphaReset;
			PlatformDetail1.AlphaRate = PlatformDetail1AlphaRateReset;
			if (PlatformDetail1.Parent == null)
			{
				PlatformDetail1.AttachTo(this, true);
			}


			PlatformDetail2.X = PlatformDetail2XReset;
			PlatformDetail2.Y = PlatformDetail2YReset;
			PlatformDetail2.Z = PlatformDetail2ZReset;
			PlatformDetail2.XVelocity = PlatformDetail2XVelocityReset;
			PlatformDetail2.YVelocity = PlatformDetail2YVelocityReset;
			PlatformDetail2.ZVelocity = PlatformDetail2ZVelocityReset;
			PlatformDetail2.RotationX = PlatformDetail2RotationXReset;
			PlatformDetail2.RotationY = PlatformDetail2RotationYReset;
			PlatformDetail2.RotationZ = PlatformDetail2RotationZReset;
			PlatformDetail2.RotationXVelocity = PlatformDetail2RotationXVelocityReset;
			PlatformDetail2.RotationYVelocity = PlatformDetail2RotationYVelocityReset;
			PlatformDetail2.RotationZVelocity = PlatformDetail2RotationZVelocityReset;
			PlatformDetail2.Alpha = PlatformDetail2AlphaReset;
			PlatformDetail2.AlphaRate = PlatformDetail2AlphaRateReset;
			if (PlatformDetail2.Parent == null)
			{
				PlatformDetail2.AttachTo(this, true);
			}


			PlatformDetail3.X = PlatformDetail3XReset;
			PlatformDetail3.Y = PlatformDetail3YReset;
			PlatformDetail3.Z = PlatformDetail3ZReset;
			PlatformDetail3.XVelocity = PlatformDetail3XVelocityReset;
			PlatformDetail3.YVelocity = PlatformDetail3YVelocityReset;
			PlatformDetail3.ZVelocity = PlatformDetail3ZVelocityReset;
			PlatformDetail3.RotationX = PlatformDetail3RotationXReset;
			PlatformDetail3.RotationY = PlatformDetail3RotationYReset;
			PlatformDetail3.RotationZ = PlatformDetail3RotationZReset;
			PlatformDetail3.RotationXVelocity = PlatformDetail3RotationXVelocityReset;
			PlatformDetail3.RotationYVelocity = PlatformDetail3RotationYVelocityReset;
			PlatformDetail3.RotationZVelocity = PlatformDetail3RotationZVelocityReset;
			PlatformDetail3.Alpha = PlatformDetail3AlphaReset;
			PlatformDetail3.AlphaRate = PlatformDetail3AlphaRateReset;
			if (PlatformDetail3.Parent == null)
			{
				PlatformDetail3.AttachTo(this, true);
			}

			// Restoring the saved values moves the platform back, and with it every piece now
			// attached at its reset offset.
			X = oldX;
			Y = oldY;
			Z = oldZ;

			RotationX = oldRotationX;
			RotationY = oldRotationY;
			RotationZ = oldRotationZ;

		}
		
		public virtual void ConvertToManuallyUpdated()
		{
		    // Brings attached pieces to their final positions before the SpriteManager stops
		    // updating the platform automatically.
		    this.ForceUpdateDependenciesDeep();
		    FlatRedBall.SpriteManager.ConvertToManuallyUpdated(this);
		}

		public static void LoadStaticContent(string contentManagerName)
		{
            // Stored on every call, so UnloadStaticContent tests the name passed in most recently,
            // even if the scene was loaded under another.
            ContentManagerName = contentManagerName;
			if (!IsStaticContentLoaded)
			{
				// Set before the load, so later calls skip the whole block until
				// UnloadStaticContent clears it.
				IsStaticContentLoaded = true;

                lock (mLockObject)
                {
                    // No unload callback is registered for the global content manager; any other
                    // manager gets UnloadStaticContent under the name PlatformStaticUnload.
                    if (mHasRegisteredUnload == false && ContentManagerName != FlatRedBall.FlatRedBallServices.GlobalContentManager)
                    {
                        FlatRedBallServices.GetContentManagerByName(ContentManagerName).AddUnloadMethod("PlatformStaticUnload", UnloadStaticContent);
                        mHasRegisteredUnload = true;
                    }
                }

                bool registerUnload = false;

                // Only a call that actually brings the scene into this manager sets
                // registerUnload.
                if (!FlatRedBallServices.IsLoaded<FlatRedBall.Scene>(@"content/entities/platform/visualrepresentationfile.scnx", ContentManagerName))
                {registerUnload = true;
}

                // The content manager hands back the copy it already holds when the scene is
                // loaded, so all platforms clone from one scene object.
                VisualRepresentationFile = FlatRedBallServices.Load<FlatRedBall.Scene>(@"content/entities/platform/visualrepresentationfile.scnx", ContentManagerName);

                // Guarded by the same flag as the first block, so the callback is registered at
                // most once per load cycle.
                if (registerUnload && ContentManagerName != FlatRedBallServices.GlobalContentManager)
                {
                    lock (mLockObject)
                    {
                        if (mHasRegisteredUnload == false && ContentManagerName != FlatRedBallServices.GlobalContentManager)
                        {
                            FlatRedBallServices.GetContentManagerByName(ContentManagerName).AddUnloadMethod("PlatformStaticUnload", UnloadStaticContent);
                            mHasRegisteredUnload = true;
                        }
                    }
                }
                // Hook for extra static loading; empty in this class.
                CustomLoadStaticContent(contentManagerName);
			}
		}

        public static void UnloadStaticContent()
        {
            // Clearing both flags lets the next LoadStaticContent reload the scene and register
            // the callback again.
            IsStaticContentLoaded = false;
            mHasRegisteredUnload = false;
			if(VisualRepresentationFile != null)
			{
                // The argument is true for any content manager name other than Global.
                VisualRepresentationFile.RemoveFromManagers(ContentManagerName != "Global");
				VisualRepresentationFile = null;
			}

        }
		/// <summary>
		/// Looks up static content by name; only VisualRepresentationFile is recognised and any
		/// other name returns null.
		/// </summary>
		public static object GetStaticMember(string memberName) 
		{
			switch(memberName)
			{
				case  "VisualRepresentationFile":
					return VisualRepresentationFile;
			}
			return null;
		}

		/// <summary>
		/// Instance form of GetStaticMember with the same single recognised name.
		/// </summary>
		private object GetMember(string memberName)
		{
			switch(memberName)
			{
				case  "VisualRepresentationFile":
					return VisualRepresentationFile;
			}
			return null;
		}

		public override void Pause(FlatRedBall.Instructions.InstructionList instructions)
		{
			base.Pause(instructions);
			mIsPaused = true;
		}

		/// <summary>
		/// Lists the platform and all ten pieces; a piece added to this entity also has to be
		/// listed here, in the reset capture, in AddToManagersBottomUp and in CustomDestroy.
		/// </summary>
		public virtual void SetToIgnorePausing()
		{
			InstructionManager.IgnorePausingFor(this);
			InstructionManager.IgnorePausingFor(Collision);
			InstructionManager.IgnorePausingFor(NoFlyZone);
			InstructionManager.IgnorePausingFor(VisualRepresentation);
			InstructionManager.IgnorePausingFor(PlatformSupport1);
			InstructionManager.IgnorePausingFor(PlatformSupport2);
			InstructionManager.IgnorePausingFor(PlatformSupport3);
			InstructionManager.IgnorePausingFor(PlatformSupport4);
			InstructionManager.IgnorePausingFor(PlatformDetail1);
			InstructionManager.IgnorePausingFor(PlatformDetail2);
			InstructionManager.IgnorePausingFor(PlatformDetail3);
		}

        /// <summary>
        /// The setter replaces the whole list, and CustomDestroy walks whichever list is set when
        /// it runs.
        /// </summary>
        public List<FlatRedBall.Sprite> PlatformDetails
        {
            get { return mPlatformDetails; }
            set { mPlatformDetails = value; }
        }

        void CustomInitialize()
		{
		}

        void CustomActivity()
        {
            // ScaleX is half the width, so X + ScaleX is the right edge: with X at -32 and ScaleX
            // at 10 the edge is -22, which is left of a camera edge at -20, so the platform is
            // destroyed.
            if (this.X + Collision.ScaleX < FlatRedBall.SpriteManager.Camera.AbsoluteLeftXEdgeAt(this.Z))
            {
                // Destroy also returns a pooled platform to PlatformFactory, so going off screen
                // frees it for reuse.
                this.Destroy();
            }

        }

        void CustomDestroy()
		{
            // Each owned sprite is taken out of every list it belongs to.
            PlatformSupport1.RemoveSelfFromListsBelongingTo();
            PlatformSupport2.RemoveSelfFromListsBelongingTo();
            PlatformSupport3.RemoveSelfFromListsBelongingTo();
            PlatformSupport4.RemoveSelfFromListsBelongingTo();
            PlatformDetail1.RemoveSelfFromListsBelongingTo();
            PlatformDetail2.RemoveSelfFromListsBelongingTo();
            PlatformDetail3.RemoveSelfFromListsBelongingTo();
            // Goes from the last item to the first; an empty list does nothing.
            for(int i = mPlatformDetails.Count - 1; i > -1; i--)
            {
                mPlatformDetails[i].RemoveSelfFromListsBelongingTo();   
            }



		}

		/// <summary>
		/// Static, so registration state is shared by all platforms; UnloadStaticContent resets it.
		/// </summary>
		static bool mHasRegisteredUnload = false;

		static bool IsStaticContentLoaded = false;




		private static void CustomLoadStaticContent(string contentManagerName)
		{
}
	}
}
