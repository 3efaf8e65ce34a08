/*
 * A pooled scenery piece whose visible sprite is a clone of the sprite named "hills1" from a
 * static .scnx scene that all instances share. InitializeEntity loads that scene, clones the
 * sprite and records the clone's position, velocity, rotation and alpha values in static reset
 * fields. AddToManagersBottomUp later adds the clone to a layer, writes those reset values back
 * and attaches the clone to the entity. Destroy returns pooled instances to HillsPieceFactory and
 * removes the sprite, and the static scene lives until the content manager calls
 * UnloadStaticContent.
 */
using System;
using FlatRedBall.Math.Geometry;
using FlatRedBall;
using FlatRedBall.Content;
using FlatRedBall.Graphics.Model;
using FlatRedBall.Graphics;
using FlatRedBall.Input;
using FlatRedBall.IO;
using FlatRedBall.Instructions;
using FlatRedBall.Utilities;
using Keys = Microsoft.Xna.Framework.Input.Keys;
using FlatRedBall.Graphics.Particle;
using FlatRedBall.Math.Statistics;
using FlatRedBall.Graphics.Animation;
using FlatRedBall.Localization;
using FlatRedBall.Performance;
namespace mm.Entities
{
	public class HillsPiece : ArtPiece, IDestroyable, mm.Performance.IPoolable
    {
        #region Variables

        /// <summary>
        /// Shared by all instances. LoadStaticContent sets it, and UnloadStaticContent removes it
        /// from the managers and clears it.
        /// </summary>
        private static FlatRedBall.Scene VisualRepresentationFile;

        /// <summary>
        /// Same roles as in the other entities: the lock guards registration, mHasRegisteredUnload
        /// limits the HillsPieceStaticUnload callback to one per load cycle, and
        /// IsStaticContentLoaded skips repeat loads.
        /// </summary>
        private static object mLockObject = new object();
        private static bool mHasRegisteredUnload = false;
        private static bool IsStaticContentLoaded = false;

        #region ResetVariables

        /// <summary>
        /// These are static, so every instance overwrites them in InitializeEntity. Each clone
        /// comes from the same scene sprite, so the values match unless that sprite changes between
        /// creations.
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

        #endregion


        #endregion

        #region Properties

        /// <summary>
        /// Forwards to ArtPiece.ContentManagerName, so it is one value shared with the base class.
        /// </summary>
        public static string ContentManagerName
        {
            get { return ArtPiece.ContentManagerName; }
            set { ArtPiece.ContentManagerName = value; }
        }

        /// <summary>
        /// Pool bookkeeping for IPoolable. Destroy reads Used to decide whether the piece goes back
        /// to HillsPieceFactory.
        /// </summary>
        public int Index { get; set; }
        public bool Used { get; set; }

        #endregion

        public HillsPiece(string contentManagerName)
            : this(contentManagerName, true)
        {
        }

        public HillsPiece(string contentManagerName, bool addToManagers)
            : base(contentManagerName, addToManagers)
        {
            ContentManagerName = contentManagerName;
        }
		
		#region Initialize

        protected override void InitializeEntity(bool addToManagers)
        {
            // The scene must be loaded before the lookup. The sprite is cloned so that each piece
            // owns its own sprite instead of moving the one held by the shared scene.
            LoadStaticContent(ContentManagerName);
            mVisualRepresentation = VisualRepresentationFile.Sprites.FindByName("hills1").Clone();

            // Captures the freshly cloned sprite's state so that AddToManagersBottomUp can restore
            // it whenever the piece is added to a layer.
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

            base.InitializeEntity(addToManagers);
        }

		public override void PostInitialize()
        {
			 base.PostInitialize();

        }

		private void CustomInitialize()
		{
		}

		#endregion

		#region Activity

		public override void AddToManagers(FlatRedBall.Graphics.Layer layerToAddTo)
        {
			LayerProvidedByContainer = layerToAddTo;
			base.AddToManagers(layerToAddTo);
			CustomInitialize();

        }

        public override void Activity()
        {
            base.Activity();
            CustomActivity();
        }

		private void CustomActivity()
		{

		}
		#endregion

		#region Destroy


		public override void Destroy()
        {
			 base.Destroy();
			
			// The false argument matches the flag that, in DashTutorialFactory's MakeUnused,
			// decides whether Destroy runs again. The sprite is removed afterwards whether or not
			// the piece was pooled.
			if(Used)
			 {
					Factories.HillsPieceFactory.MakeUnused(this, false);
			 }
			if (VisualRepresentation != null)
            {
                SpriteManager.RemoveSprite(VisualRepresentation);
            }
			CustomDestroy();

		}


		private void CustomDestroy()
		{

		}
		#endregion

		#region Loading StaticContent and Content Manager


        private static void CustomLoadStaticContent(string contentManagerName)
        {

        }

        #endregion

        #region AddToManagers

        public override void AddToManagersBottomUp(FlatRedBall.Graphics.Layer layerToAddTo)
        {
            base.AddToManagersBottomUp(layerToAddTo);

            // While the sprite is attached, the entity is moved to the origin with no rotation, so
            // the sprite's reset values, which are world values, become its offsets relative to
            // the entity. The saved position and rotation are put back afterwards and carry the
            // sprite along with them.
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
                // Adds the clone to the given layer, then rewrites its position, motion and alpha
                // from the reset fields, undoing any changes made since InitializeEntity.
                FlatRedBall.SpriteManager.AddToLayer(mVisualRepresentation, layerToAddTo);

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


                // Attaches only once. A sprite that already has a parent keeps that attachment and
                // is not re-parented to this entity.
                if (mVisualRepresentation.Parent == null)
                {
                    mVisualRepresentation.AttachTo(this, true);
                }
            }

            X = oldX;
            Y = oldY;
            Z = oldZ;
            RotationX = oldRotationX;
            RotationY = oldRotationY;
            RotationZ = oldRotationZ;
        }

        #endregion

        #region ConvertToManuallyUpdated 

        /// <summary>
        /// Converts both the entity and its sprite, because the sprite is a separate object held by
        /// the SpriteManager.
        /// </summary>
        public override void ConvertToManuallyUpdated()
        {
            base.ConvertToManuallyUpdated();

            ForceUpdateDependenciesDeep();
            SpriteManager.ConvertToManuallyUpdated(this);
            SpriteManager.ConvertToManuallyUpdated(this.VisualRepresentation);
        }

        #endregion

        	public static void LoadStaticContent(string contentManagerName)
        	{
            	// The load runs once until UnloadStaticContent resets IsStaticContentLoaded, while
            	// ContentManagerName is updated on every call. The HillsPieceStaticUnload callback
            	// is registered only with non-global content managers, and only while
            	// mHasRegisteredUnload is false.
            	ContentManagerName = contentManagerName;
            	if (!IsStaticContentLoaded)
            	{
			IsStaticContentLoaded = true;
            		lock (mLockObject)
                	{
                		if (mHasRegisteredUnload == false && ContentManagerName != FlatRedBallServices.GlobalContentManager)
                		{
                    			ContentManager contentManager = FlatRedBallServices.GetContentManagerByName(ContentManagerName);
                    			contentManager.AddUnloadMethod("HillsPieceStaticUnload", UnloadStaticContent);
                    			mHasRegisteredUnload = true;
                		}
                	}

			// registerUnload becomes true only when this call causes the actual load of the .scnx
			// file into the named content manager.
			bool registerUnload = false;
			
			if(!FlatRedBallServices.IsLoaded<FlatRedBall.Scene>(@"content/entities/hillspiece/visualrepresentationfile.scnx", ContentManagerName))
			{
			        registerUnload = true;
			}
            		VisualRepresentationFile = FlatRedBallServices.Load<FlatRedBall.Scene>(@"content/entities/hillspiece/visualrepresentationfile.scnx", ContentManagerName);

			if(registerUnload && ContentManagerName != FlatRedBallServices.GlobalContentManager)
			{
			            lock (mLockObject)
                	{
                		if (mHasRegisteredUnload == false && ContentManagerName != FlatRedBallServices.GlobalContentManager)
                		{
                    			ContentManager contentManager = FlatRedBallServices.GetContentManagerByName(ContentManagerName);
                    			contentManager.AddUnloadMethod("HillsPieceStaticUnload", UnloadStaticContent);
                    			mHasRegisteredUnload = true;
                		}
                	}			
			}            		
				CustomLoadStaticContent(contentManagerName);
            	}
        	}
        	
		
		public override void SetToIgnorePausing()
		{
			base.SetToIgnorePausing();
			
			// Besides the base call, the sprite is also exempted from pausing, because it is a
			// separate object from the entity.
			FlatRedBall.Instructions.InstructionManager.IgnorePausingFor(VisualRepresentation);
	
		}
					
		/// <summary>
		/// Removes the shared scene's objects from the managers, passing whether the current
		/// content manager name differs from "Global". It then clears the scene and both flags, so
		/// the next LoadStaticContent loads the scene and registers the callback again.
		/// </summary>
		public static void UnloadStaticContent()
        {
            IsStaticContentLoaded = false;

			mHasRegisteredUnload = false;
			if (VisualRepresentationFile != null)
            {
                VisualRepresentationFile.RemoveFromManagers(ContentManagerName != "Global");
                VisualRepresentationFile = null;
            }

        }

 		/// <summary>
 		/// Only "VisualRepresentationFile" is recognised; any other name returns null.
 		/// </summary>
 		public static object GetStaticMember(string memberName)
        	{
			switch (memberName)
			{
                case  "VisualRepresentationFile":
                    return VisualRepresentationFile;

			}
                return null;

        	}

        	private object GetMember(string memberName)
        	{
			switch (memberName)
			{
                case  "VisualRepresentationFile":
                    return VisualRepresentationFile;

			}
                return null;
        	}


    }
}
