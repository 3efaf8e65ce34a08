/*
 * Defines a pooled scenery piece that extends ArtPiece with a single sprite cloned from the tree1
 * entry of a shared scene file. InitializeEntity loads that scene through LoadStaticContent,
 * clones the sprite and records its starting position, velocity, rotation and alpha in static
 * reset fields before handing over to the base. AddToManagersBottomUp puts the sprite on the given
 * layer, reapplies those values and attaches it, so a reused piece starts from the same layout.
 * Destroy removes the sprite and returns a pooled piece to TreePieceFactory, and
 * UnloadStaticContent clears the shared scene so the next load fetches it again.
 */
using System;
namespace mm.Entities
{
	public class TreePiece : mm.Entities.ArtPiece, FlatRedBall.Graphics.IDestroyable, mm.Performance.IPoolable
	{
		/// <summary>
		/// Shared by all tree pieces; only its tree1 sprite is used.
		/// </summary>
		private static FlatRedBall.Scene VisualRepresentationFile;
		/// <summary>
		/// Static, so all instances share these values and each InitializeEntity overwrites them
		/// with those of its fresh clone.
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
		private static float VisualRepresentationAlphaReset;
		private static float VisualRepresentationAlphaRateReset;
		private static object mLockObject = new object();
		private static bool mHasRegisteredUnload = false;
		private static bool IsStaticContentLoaded = false;

		/// <summary>
		/// Forwards to ArtPiece's static name, so both classes always hold one shared value.
		/// </summary>
		public static new string ContentManagerName
		{
			get
			{
				return mm.Entities.ArtPiece.ContentManagerName;
			}
			set
			{
				mm.Entities.ArtPiece.ContentManagerName = value;
			}
		}
		public int Index {get; set;}
		public bool Used {get; set;}
		public TreePiece (string contentManagerName) : 
				this(contentManagerName, true)
		{
		}
		public TreePiece (string contentManagerName, bool addToManagers) : 
				base(contentManagerName, addToManagers)
		{
			ContentManagerName = contentManagerName;
		}
		protected override void InitializeEntity (bool addToManagers)
		{
			LoadStaticContent(ContentManagerName);
			// Cloning keeps each piece's sprite separate from the shared scene; the sprite and its
			// reset values are in place before base.InitializeEntity runs.
			this.mVisualRepresentation = VisualRepresentationFile.Sprites.FindByName("tree1").Clone();
			VisualRepresentationXReset = this.VisualRepresentation.X;
			VisualRepresentationYReset = this.VisualRepresentation.Y;
			VisualRepresentationZReset = this.VisualRepresentation.Z;
			VisualRepresentationXVelocityReset = this.VisualRepresentation.XVelocity;
			VisualRepresentationYVelocityReset = this.VisualRepresentation.YVelocity;
			VisualRepresentationZVelocityReset = this.VisualRepresentation.ZVelocity;
			VisualRepresentationRotationXReset = this.VisualRepresentation.RotationX;
			VisualRepresentationRotationYReset = this.VisualRepresentation.RotationY;
			VisualRepresentationRotationZReset = this.VisualRepresentation.RotationZ;
			VisualRepresentationRotationXVelocityReset = this.VisualRepresentation.RotationXVelocity;
			VisualRepresentationRotationYVelocityReset = this.VisualRepresentation.RotationYVelocity;
			VisualRepresentationRotationZVelocityReset = this.VisualRepresentation.RotationZVelocity;
			VisualRepresentationAlphaReset = this.VisualRepresentation.Alpha;
			VisualRepresentationAlphaRateReset = this.VisualRepresentation.AlphaRate;
			base.InitializeEntity(addToManagers);
		}
		public override void AddToManagers (FlatRedBall.Graphics.Layer layerToAddTo)
		{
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
			// After the base teardown, a pooled piece goes back to TreePieceFactory with false as
			// the second argument, and then the sprite leaves the SpriteManager.
			base.Destroy();
			if (Used)
			{
				mm.Factories.TreePieceFactory.MakeUnused(this, false);
			}
			if (this.VisualRepresentation != null)
			{
				FlatRedBall.SpriteManager.RemoveSprite(this.VisualRepresentation);
			}
			CustomDestroy();
		}
		public override void PostInitialize ()
		{
			base.PostInitialize();
		}
		public override void AddToManagersBottomUp (FlatRedBall.Graphics.Layer layerToAddTo)
		{
			base.AddToManagersBottomUp(layerToAddTo);
			// The piece is moved to the origin with no rotation while the sprite is reset and
			// attached, so the sprite's reset position becomes its relative offset; the saved
			// values are restored at the end.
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
			// The sprite is put on the layer given to this call every time, including when a
			// pooled piece is re-added.
			FlatRedBall.SpriteManager.AddToLayer(mVisualRepresentation, layerToAddTo);
			this.VisualRepresentation.X = VisualRepresentationXReset;
			this.VisualRepresentation.Y = VisualRepresentationYReset;
			this.VisualRepresentation.Z = VisualRepresentationZReset;
			this.VisualRepresentation.XVelocity = VisualRepresentationXVelocityReset;
			this.VisualRepresentation.YVelocity = VisualRepresentationYVelocityReset;
			this.VisualRepresentation.ZVelocity = VisualRepresentationZVelocityReset;
			this.VisualRepresentation.RotationX = VisualRepresentationRotationXReset;
			this.VisualRepresentation.RotationY = VisualRepresentationRotationYReset;
			this.VisualRepresentation.RotationZ = VisualRepresentationRotationZReset;
			this.VisualRepresentation.RotationXVelocity = VisualRepresentationRotationXVelocityReset;
			this.VisualRepresentation.RotationYVelocity = VisualRepresentationRotationYVelocityReset;
			this.VisualRepresentation.RotationZVelocity = VisualRepresentationRotationZVelocityReset;
			this.VisualRepresentation.Alpha = VisualRepresentationAlphaReset;
			this.VisualRepresentation.AlphaRate = VisualRepresentationAlphaRateReset;
			// Skipped for a pooled piece whose sprite is still attached from an earlier use.
			if (mVisualRepresentation.Parent == null)
			{
				this.mVisualRepresentation.AttachTo(this, true);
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
			this.ForceUpdateDependenciesDeep();
			FlatRedBall.SpriteManager.ConvertToManuallyUpdated(this);
			// The sprite is converted too, after ForceUpdateDependenciesDeep has placed it.
			FlatRedBall.SpriteManager.ConvertToManuallyUpdated(VisualRepresentation);
		}
		public static new void LoadStaticContent (string contentManagerName)
		{
			// Updated on every call, so UnloadStaticContent tests the most recent name.
			ContentManagerName = contentManagerName;
			if (!IsStaticContentLoaded)
			{
				IsStaticContentLoaded = true;
				lock(mLockObject)
				{
					// No unload callback is registered for the global content manager.
					if (!mHasRegisteredUnload && ContentManagerName != FlatRedBall.FlatRedBallServices.GlobalContentManager)
					{
						FlatRedBall.FlatRedBallServices.GetContentManagerByName(ContentManagerName).AddUnloadMethod("TreePieceStaticUnload", UnloadStaticContent);
						mHasRegisteredUnload = true;
					}
				}
				bool registerUnload = false;
				if (!FlatRedBall.FlatRedBallServices.IsLoaded<FlatRedBall.Scene>(@"content/entities/treepiece/visualrepresentationfile.scnx", ContentManagerName))
				{
					registerUnload = true;
				}
				VisualRepresentationFile = FlatRedBall.FlatRedBallServices.Load<FlatRedBall.Scene>(@"content/entities/treepiece/visualrepresentationfile.scnx", ContentManagerName);
				if (registerUnload && ContentManagerName != FlatRedBall.FlatRedBallServices.GlobalContentManager)
				{
					lock(mLockObject)
					{
						if (!mHasRegisteredUnload && ContentManagerName != FlatRedBall.FlatRedBallServices.GlobalContentManager)
						{
							FlatRedBall.FlatRedBallServices.GetContentManagerByName(ContentManagerName).AddUnloadMethod("TreePieceStaticUnload", UnloadStaticContent);
							mHasRegisteredUnload = true;
						}
					}
				}
				CustomLoadStaticContent(contentManagerName);
			}
		}
		public static void UnloadStaticContent ()
		{
			IsStaticContentLoaded = false;
			mHasRegisteredUnload = false;
			if (VisualRepresentationFile != null)
			{
				// Passes true unless the current name is Global.
				VisualRepresentationFile.RemoveFromManagers(ContentManagerName != "Global");
				VisualRepresentationFile = null;
			}
		}
		/// <summary>
		/// Only VisualRepresentationFile is recognised; other names give null.
		/// </summary>
		public static object GetStaticMember (string memberName)
		{
			switch(memberName)
			{
				case  "VisualRepresentationFile":
					return VisualRepresentationFile;
			}
			return null;
		}
		private object GetMember (string memberName)
		{
			switch(memberName)
			{
				case  "VisualRepresentationFile":
					return VisualRepresentationFile;
			}
			return null;
		}
		public override void SetToIgnorePausing ()
		{
			base.SetToIgnorePausing();
			// Adds the sprite to whatever the base already excludes from pausing.
			FlatRedBall.Instructions.InstructionManager.IgnorePausingFor(this.VisualRepresentation);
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
	}
}
