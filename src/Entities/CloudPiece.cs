/*
 * A pooled art piece that shows a cloud sprite driven by animation chains, which are loaded once
 * per content manager and shared by every instance. Construction runs InitializeEntity, which
 * loads the shared chains, creates the sprite and records that sprite's default transform in
 * static reset fields. AddToManagers then puts the sprite on a layer, restores those defaults,
 * attaches the sprite to the piece and picks the Cloud1 chain. Destroy hands a piece still marked
 * Used back to CloudPieceFactory. UnloadStaticContent is registered with a non-global content
 * manager and clears the shared chains, so the next LoadStaticContent loads them again.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using FlatRedBall;
using FlatRedBall.Input;
using FlatRedBall.Instructions;
using FlatRedBall.AI.Pathfinding;
using FlatRedBall.Graphics.Animation;
using FlatRedBall.Graphics.Particle;
using FlatRedBall.Graphics.Model;
using FlatRedBall.Graphics.PostProcessing;
using FlatRedBall.Math;
using FlatRedBall.Math.Geometry;
using FlatRedBall.Math.Splines;
using FlatRedBall.Utilities;
using FlatRedBall.Content.Particle;
using FlatRedBall.Graphics;
using mm.Factories;
using Cursor = FlatRedBall.Gui.Cursor;
using Keys = Microsoft.Xna.Framework.Input.Keys;

namespace mm.Entities
{
	public class CloudPiece : ArtPiece, FlatRedBall.Graphics.IDestroyable, mm.Performance.IPoolable
	{
		#region Enums

		#endregion

		#region Fields

        /// <summary>
        /// Shared by all instances. It is null until LoadStaticContent runs, and null again after
        /// UnloadStaticContent.
        /// </summary>
        private static FlatRedBall.Graphics.Animation.AnimationChainList CloudAnimationChains;
        /// <summary>
        /// These hold the sprite's default transform, captured in InitializeEntity and written back
        /// in AddToManagersBottomUp, so a sprite reused from the pool starts from fresh values
        /// instead of wherever it moved before. Because the fields are static, each construction
        /// overwrites them with the newest sprite's defaults.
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

        /// <summary>
        /// Guards the check-and-set of mHasRegisteredUnload, so the unload method is added to a
        /// content manager at most once.
        /// </summary>
        static object mLockObject = new object();
        static bool mHasRegisteredUnload = false;
        /// <summary>
        /// Set by the first LoadStaticContent and cleared by UnloadStaticContent. While it is true,
        /// further loads only update ContentManagerName.
        /// </summary>
        static bool IsStaticContentLoaded = false;

		#endregion

        #region Properties

        /// <summary>
        /// Hides ArtPiece's property but reads and writes the same static value, so setting it here
        /// also changes the name ArtPiece uses.
        /// </summary>
        public static new string ContentManagerName
        {
            get { return ArtPiece.ContentManagerName; }
            set { ArtPiece.ContentManagerName = value; }
        }
        public int Index { get; set; }
        public bool Used { get; set; }

        #endregion

		#region Methods

		public CloudPiece(string contentManagerName) 
			: this(contentManagerName, true)
		{
			
		}

		public CloudPiece(string contentManagerName, bool addToManagers)
			: base(contentManagerName, addToManagers)
		{
			// Stores the name after the base constructor has run. The value is static and shared
			// with ArtPiece, so the last constructed piece decides it.
			ContentManagerName = contentManagerName;
		}

		private void CustomInitialize()
		{
			// Needs CloudAnimationChains, which InitializeEntity loads before AddToManagers calls
			// this method. The piece starts on Cloud1 whether it is new or reused.
			VisualRepresentation.SetAnimationChain(CloudAnimationChains["Cloud1"]);
			// A pooled piece runs this on every reuse, so the chains are added once.
			if (!VisualRepresentation.AnimationChains.Contains(CloudAnimationChains["Cloud2"]))
			{
				VisualRepresentation.AnimationChains.Add(CloudAnimationChains["Cloud2"]);
				VisualRepresentation.AnimationChains.Add(CloudAnimationChains["Cloud3"]);
			}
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

		protected override void InitializeEntity(bool addToManagers)
		{
			// The shared chains are loaded before the sprite exists, because CustomInitialize
			// later looks them up by name.
			LoadStaticContent(ContentManagerName);
			mVisualRepresentation = new FlatRedBall.Sprite();
			// A sprite that has just been created still has its default position, velocity and
			// rotation, and AddToManagersBottomUp restores these values on every add.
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


            // Runs after mVisualRepresentation is assigned, so any base setup that reaches the
            // sprite finds it.
            base.InitializeEntity(addToManagers);

		}

		public override void AddToManagers (FlatRedBall.Graphics.Layer layerToAddTo)
		{
            // Stores the layer the container supplied, then lets ArtPiece add the piece before
            // CustomInitialize sets the animation.
            LayerProvidedByContainer = layerToAddTo;
			base.AddToManagers (layerToAddTo);
            CustomInitialize();

		}

		public override void Activity ()
		{
			base.Activity ();

			// After base activity:
            CustomActivity();

		}

		public override void Destroy ()
		{
			base.Destroy ();
            // Used marks a piece that is out of the pool. It goes back to CloudPieceFactory with
            // false, which in SmokeJumpPieceFactory and TutorialArrowFactory means Destroy is not
            // called; here Destroy is already running.
            if (Used)
            {
                CloudPieceFactory.MakeUnused(this, false);
            }
            // Removes the sprite from the engine. The sprite object itself stays on the piece, so
            // a later AddToManagers can add the same sprite again.
            if (VisualRepresentation != null) FlatRedBall.SpriteManager.RemoveSprite(VisualRepresentation);
            CustomDestroy();
		}

        public override void PostInitialize()
        {
            base.PostInitialize();

        }

        public override void AddToManagersBottomUp(FlatRedBall.Graphics.Layer layerToAddTo)
        {
            base.AddToManagersBottomUp(layerToAddTo);

            // The piece's own transform is saved and zeroed so that AttachTo with true computes
            // the sprite's relative values against a parent at the origin with no rotation. For
            // example, a piece at X = 100 and a sprite at X = 0 give RelativeX = 0 rather than
            // -100, and once X is restored to 100 the sprite follows it there.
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
            // Sets the sprite back to the captured defaults. This matters for a pooled sprite that
            // kept the position, velocity and rotation from its last use.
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
			// A reused piece's sprite is still attached from its first add, so it is attached only
			// once.
			if (mVisualRepresentation.Parent == null)
			{
				mVisualRepresentation.AttachTo(this, true);
			}

            X = oldX;
            Y = oldY;
            Z = oldZ;

            RotationX = oldRotationX;
            RotationY = oldRotationY;
            RotationZ = oldRotationZ;
        }

        public override void ConvertToManuallyUpdated()
        {
            // Dependencies are updated first, so positions reflect the current parent chain before
            // the engine stops updating the piece and its sprite.
            base.ConvertToManuallyUpdated();
            this.ForceUpdateDependenciesDeep();
            FlatRedBall.SpriteManager.ConvertToManuallyUpdated(this);
            FlatRedBall.SpriteManager.ConvertToManuallyUpdated(VisualRepresentation);
        }
        public static new void LoadStaticContent(string contentManagerName)
        {
            // The name is updated on every call. The loading below runs only on the first call, or
            // on the first call after UnloadStaticContent.
            ContentManagerName = contentManagerName;
            if (!IsStaticContentLoaded)
            {
            IsStaticContentLoaded = true;
            lock (mLockObject)
            {
                // The unload callback is tied only to a named, non-global manager, so unloading
                // that manager resets this class's static state.
                if (!mHasRegisteredUnload && ContentManagerName != FlatRedBall.FlatRedBallServices.GlobalContentManager)
                {
                    FlatRedBallServices.GetContentManagerByName(ContentManagerName).AddUnloadMethod("CloudPieceStaticUnload", UnloadStaticContent);
                    mHasRegisteredUnload = true;
                }
            }
            // registerUnload is true only when the chain file was not yet in the content manager
            // before this Load. For that case the second lock repeats the once-only check.
            bool registerUnload = false;
            if (!FlatRedBallServices.IsLoaded<FlatRedBall.Graphics.Animation.AnimationChainList>(@"content/entities/cloudpiece/cloudanimationchains.achx", ContentManagerName))
            {
                registerUnload = true;
            }
            CloudAnimationChains = FlatRedBallServices.Load<FlatRedBall.Graphics.Animation.AnimationChainList>(@"content/entities/cloudpiece/cloudanimationchains.achx", ContentManagerName);
            
            if (registerUnload && ContentManagerName != FlatRedBallServices.GlobalContentManager)
            {
                lock (mLockObject)
                {
                    if (!mHasRegisteredUnload && ContentManagerName != FlatRedBallServices.GlobalContentManager)
                    {
                        FlatRedBallServices.GetContentManagerByName(ContentManagerName).AddUnloadMethod("CloudPieceStaticUnload", UnloadStaticContent);
                        mHasRegisteredUnload = true;
                    }
                }
            }
			CustomLoadStaticContent(contentManagerName);

            }
        }

        /// <summary>
        /// Clearing both flags lets the next LoadStaticContent load the chains and register the
        /// callback again.
        /// </summary>
        public static new void UnloadStaticContent()
        {
            IsStaticContentLoaded = false;
            mHasRegisteredUnload = false;
            if (CloudAnimationChains != null)
            {
                CloudAnimationChains = null;
            }
        }

		/// <summary>
		/// Looks up static members by name. Only "CloudAnimationChains" is recognised; any other
		/// name returns null.
		/// </summary>
		public static new object GetStaticMember(string memberName)
		{
            switch(memberName)
            {
                case "CloudAnimationChains":
                    return CloudAnimationChains;
            }
			return null;
		}

		/// <summary>
		/// Does the same lookup as GetStaticMember, called from an instance.
		/// </summary>
		private object GetMember(string memberName)
		{
            switch(memberName)
            {
                case "CloudAnimationChains":
                    return CloudAnimationChains;
            }
			return null;
		}


        public override void SetToIgnorePausing()
        {
			base.SetToIgnorePausing();
            // The sprite is also exempted, so it ignores pausing along with the piece.
            InstructionManager.IgnorePausingFor(VisualRepresentation);
        }
		#endregion
    }
}
