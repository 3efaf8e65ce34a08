/*
 * Provides the base for scrolling art entities: a positioned object that registers with the
 * SpriteManager, runs per-frame activity and removes itself once it has scrolled past the camera's
 * left edge. Construction runs InitializeEntity, which loads shared static content and, when
 * asked, adds the object to the managers. AddToManagers then calls AddToManagersBottomUp and
 * CustomInitialize in that order. Static load state and ContentManagerName are shared by every
 * instance, and by StaticArtPiece through its forwarding property. The class never assigns
 * VisualRepresentation itself, so activity, manual updating and pause handling rely on a subclass
 * having set it.
 */
using System;
using FlatRedBall;
using FlatRedBall.Instructions;
using FlatRedBall.Graphics.Animation;
using FlatRedBall.Graphics;
using FlatRedBall.Graphics.Particle;
using mm.Performance;


namespace mm.Entities
{
	public class ArtPiece : FlatRedBall.PositionedObject, FlatRedBall.Graphics.IDestroyable
	{

        protected Sprite mVisualRepresentation;
        protected Layer LayerProvidedByContainer;
        protected bool mIsPaused;

        /// <summary>
        /// Guards the one-time registration of UnloadStaticContent with the content manager.
        /// </summary>
        static object mLockObject = new object();
        static bool mHasRegisteredUnload = false;
        /// <summary>
        /// Set on the first LoadStaticContent and cleared by UnloadStaticContent, so static content
        /// is loaded once for each lifetime of the content manager.
        /// </summary>
        static bool IsStaticContentLoaded = false;

        public ArtPiece(string contentManagerName)
            : this(contentManagerName, true)
        {
        }

        /// <summary>
        /// With addToManagers false the object is built but not registered or drawn. The factories
        /// use this to pre-fill their pools and call AddToManagers later.
        /// </summary>
        public ArtPiece(string contentManagerName, bool addToManagers)
        {
            ContentManagerName = contentManagerName;
            InitializeEntity(addToManagers);
        }

        protected virtual void InitializeEntity(bool addToManagers)
        {
            LoadStaticContent(ContentManagerName);

            PostInitialize();
            if (addToManagers)
            {
                AddToManagers(null);
            }
        }

        public virtual void AddToManagers(Layer layerToAddTo)
        {
            PostInitialize();
            LayerProvidedByContainer = layerToAddTo;
            SpriteManager.AddPositionedObject(this);
            AddToManagersBottomUp(layerToAddTo);
            CustomInitialize();
        }

        public virtual void Activity()
        {
            CustomActivity();
        }

        public virtual void Destroy()
        {
            SpriteManager.RemovePositionedObject(this);

            CustomDestroy();
        }

        public virtual void PostInitialize()
        {
        }

        public virtual void AddToManagersBottomUp(Layer layerToAddTo)
        {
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

            X = oldX;
            Y = oldY;
            Z = oldZ;
            RotationX = oldRotationX;
            RotationY = oldRotationY;
            RotationZ = oldRotationZ;
        }

        public virtual void ConvertToManuallyUpdated()
        {
            this.ForceUpdateDependenciesDeep();
            SpriteManager.ConvertToManuallyUpdated(this);
            SpriteManager.ConvertToManuallyUpdated(this.VisualRepresentation);
        }

        /// <summary>
        /// The unload callback is registered at most once and never for the global content manager.
        /// When the named manager unloads, the callback resets both flags, so the next call loads
        /// and registers again.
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
                        FlatRedBallServices.GetContentManagerByName(ContentManagerName).AddUnloadMethod("ArtPieceStaticUnload", UnloadStaticContent);
                        mHasRegisteredUnload = true;
                    }
                }

                CustomLoadStaticContent(contentManagerName);
            }
        }

        public static void UnloadStaticContent()
        {
            IsStaticContentLoaded = false;
            mHasRegisteredUnload = false;
        }

        private object GetMember(string memberName)
        {
            return null;
        }

        public override void Pause(InstructionList instructions)
        {
            base.Pause(instructions);
            mIsPaused = true;
        }

        public virtual void SetToIgnorePausing()
        {
            InstructionManager.IgnorePausingFor(this);
            InstructionManager.IgnorePausingFor(VisualRepresentation);
        }


		#region Initialize

		private void CustomInitialize()
		{
		
		}

        #endregion

        #region Activity
        /// <summary>
        /// Destroys the piece once its right edge passes the camera's left edge at its own depth.
        /// For example, with the left edge at -40, X = -45 and ScaleX = 4 give -41 &lt; -40, so the
        /// piece is destroyed.
        /// </summary>
        private void CustomActivity()
        {
            //check to see if off screen
            if (X + VisualRepresentation.ScaleX < SpriteManager.Camera.AbsoluteLeftXEdgeAt(Z))
                Destroy();

        }
		#endregion

		#region Destroy

		private void CustomDestroy()
		{
		
		}

		private static void CustomLoadStaticContent(string contentManagerName)
		{
		
		}

		#endregion
        #region public properties
        public Sprite VisualRepresentation
        {
            get { return mVisualRepresentation; }
            protected set { mVisualRepresentation = value; }
        }

        public int Index { get; set; }
        public bool Used { get; set; }

        //Content Manager
        public static string ContentManagerName { get; set; }

        #endregion
	}

   


}
