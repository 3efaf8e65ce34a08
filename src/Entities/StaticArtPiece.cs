/*
 * Builds a pooled art entity whose sprite shows animation chains loaded from a shared .achx file.
 * The constructor runs the overridden InitializeEntity, which loads that file once, creates the
 * sprite and records its starting position, rotation and velocities in static fields before
 * handing over to ArtPiece. Each time the piece is added to managers, AddToManagersBottomUp
 * restores those recorded values and attaches the sprite, and CustomInitialize then sets its
 * chains. Destroy hands a used piece back to StaticArtPieceFactory without a second destroy and
 * removes the sprite. The animation chains, reset values and load flags are static and shared by
 * every instance.
 */
using System;
using FlatRedBall;
using FlatRedBall.Instructions;
using FlatRedBall.Graphics.Animation;
using FlatRedBall.Graphics;
using FlatRedBall.Math;
using mm.Performance;
using mm.Entities;
using mm.Factories;


namespace mm.Entities
{
	public class StaticArtPiece : ArtPiece, FlatRedBall.Graphics.IDestroyable, IPoolable
	{
        #region Static Variables

        /// <summary>
        /// Loaded by LoadStaticContent and cleared by UnloadStaticContent. CustomInitialize reads
        /// it by chain name, so it must be loaded before a piece is added to managers.
        /// </summary>
        public static AnimationChainList StaticArtChains;

        /// <summary>
        /// Holds the values of a freshly made Sprite, copied in InitializeEntity. Every instance
        /// overwrites the same static fields, and AddToManagersBottomUp copies them back, so a
        /// reused sprite starts with no leftover offset, spin or motion.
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

        static object mLockObject = new object();
        static bool mHasRegisteredUnload = false;
        static bool IsStaticContentLoaded = false;

        #endregion

        #region Public Properties
        /// <summary>
        /// Forwards to ArtPiece.ContentManagerName, so both classes read and write the one shared
        /// value.
        /// </summary>
        public static string ContentManagerName
        {
            get { return ArtPiece.ContentManagerName; }
            set { ArtPiece.ContentManagerName = value; }
        }

        public int Index { get; set; }
        public bool Used { get; set; }

        #endregion

        public StaticArtPiece(string contentManagerName)
            : this(contentManagerName, true)
		{
		}

        public StaticArtPiece(string contentManagerName, bool addToManagers)
            : base (contentManagerName, addToManagers)
		{
            ContentManagerName = contentManagerName;
		}

        /// <summary>
        /// The sprite must exist before base.InitializeEntity runs, because that call may go on to
        /// AddToManagers and AddToManagersBottomUp, which both use VisualRepresentation.
        /// </summary>
        protected override void InitializeEntity(bool addToManagers)
        {
          	LoadStaticContent(ContentManagerName);

            VisualRepresentation = new Sprite();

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



            base.InitializeEntity(addToManagers);
        }

        /// <summary>
        /// The base call registers the object and runs AddToManagersBottomUp, which puts the sprite
        /// on a layer and attaches it. Only after that does this class's CustomInitialize run to
        /// set the sprite's chains.
        /// </summary>
        public override void AddToManagers(Layer layerToAddTo)
        {
            LayerProvidedByContainer = layerToAddTo;
      		base.AddToManagers(layerToAddTo);

			CustomInitialize();
        }

        /// <summary>
        /// base.Activity may already have destroyed the piece because it went off screen;
        /// CustomActivity still runs afterwards.
        /// </summary>
        public override void Activity()
        {
            base.Activity();
            CustomActivity();
        }

        public override void Destroy()
		{
			base.Destroy();

            if (Used)
                StaticArtPieceFactory.MakeUnused(this, false);  //we'll have to destroy the item ourself 
                                                                //so the Factory doesn't try to Destroy it
            

            if (VisualRepresentation != null)
            {
                // The sprite is removed here because base.Destroy only removes the positioned
                // object itself.
                FlatRedBall.SpriteManager.RemoveSprite(VisualRepresentation);
            }

            
            CustomDestroy();
		}




        public override void PostInitialize()
        {
            base.PostInitialize();
        }

        public override void AddToManagersBottomUp(Layer layerToAddTo)
        {
            base.AddToManagersBottomUp(layerToAddTo);

            // The parent's position and rotation are zeroed while the sprite is attached with
            // changeRelative true, which makes the sprite's relative values equal the reset
            // values. For example, a reset X of 0 leaves the sprite centred on the piece once X is
            // restored below.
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

            {

                SpriteManager.AddToLayer(VisualRepresentation, layerToAddTo);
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
                // A pooled piece is added to managers on every reuse but keeps its parent, so it
                // is attached only the first time.
                if (VisualRepresentation.Parent == null)
                {
                    VisualRepresentation.AttachTo(this, true);
                }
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
            base.ConvertToManuallyUpdated();

			this.ForceUpdateDependenciesDeep();
            SpriteManager.ConvertToManuallyUpdated(this);
			SpriteManager.ConvertToManuallyUpdated(this.VisualRepresentation);
		}

		public static void LoadStaticContent (string contentManagerName) 
		{
            ContentManagerName = contentManagerName;


		    if (!IsStaticContentLoaded)
		    {
                IsStaticContentLoaded = true;
		        // Set when the chain file was not yet in the content manager, so the second block
		        // below can register the unload callback if the first block did not.
		        bool registerUnload = false;
                lock (mLockObject)
                {
                    if (!mHasRegisteredUnload && ContentManagerName != FlatRedBallServices.GlobalContentManager)
                    {
                        FlatRedBallServices.GetContentManagerByName(ContentManagerName).AddUnloadMethod("StaticArtPieceStaticUnload", UnloadStaticContent);
                        mHasRegisteredUnload = true;
                    }
                }

				if(FlatRedBall.FlatRedBallServices.IsLoaded<AnimationChainList>(@"content/entities/staticartpiece/staticartchains.achx", ContentManagerName))
				{
				}
				else
				{

					registerUnload = true;
				}
				// IsLoaded above only decides registerUnload; the list is fetched through Load in
				// both cases.
				StaticArtChains = FlatRedBallServices.Load<AnimationChainList>(@"content/entities/staticartpiece/staticartchains.achx", ContentManagerName);


            if (registerUnload && ContentManagerName != FlatRedBallServices.GlobalContentManager)
            {
                lock (mLockObject)
                {
                    if (!mHasRegisteredUnload && ContentManagerName != FlatRedBallServices.GlobalContentManager)
                    {
                        FlatRedBallServices.GetContentManagerByName(ContentManagerName).AddUnloadMethod("StaticArtPieceStaticUnload", UnloadStaticContent);
                        mHasRegisteredUnload = true;
                    }
                }
            }



                CustomLoadStaticContent(contentManagerName);
			}

		}

		/// <summary>
		/// Clearing the flags and the chain list makes the next LoadStaticContent fetch the file
		/// again and register this callback again.
		/// </summary>
		public static void UnloadStaticContent()
		{
            IsStaticContentLoaded = false;
            mHasRegisteredUnload = false;

			if(StaticArtChains != null)
			{
				StaticArtChains = null;
			
			}
        }

        /// <summary>
        /// Looks members up by name. Any name other than "StaticArtChains" gives null.
        /// </summary>
        public static object GetStaticMember (string memberName)
        {
			switch(memberName)
			{
			
				case  "StaticArtChains":
					return StaticArtChains;
			
			}
			return null;
            
        }

        private object GetMember (string memberName)
        {
			switch(memberName)
			{			
				case  "StaticArtChains":
					return StaticArtChains;
			
			}
			return null;
        }

        /// <summary>
        /// Adds the sprite to the objects the InstructionManager keeps running during a pause;
        /// base.SetToIgnorePausing covers the piece itself.
        /// </summary>
        public override void SetToIgnorePausing()
        {
            base.SetToIgnorePausing();
            FlatRedBall.Instructions.InstructionManager.IgnorePausingFor(VisualRepresentation);
        }

        private void CustomInitialize()
        {
            VisualRepresentation.SetAnimationChain(StaticArtChains["Sky"]);
            // A pooled piece runs this on every reuse, so "Sun" is added once.
            if (!VisualRepresentation.AnimationChains.Contains(StaticArtChains["Sun"]))
            {
                VisualRepresentation.AnimationChains.Add(StaticArtChains["Sun"]);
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
	}
}
