/*
 * Button entity: a positioned object that owns a hidden collision rectangle, a text, a background
 * sprite frame and a button-icon sprite. The frame and the sprite are cloned from two scenes that
 * all buttons share. Construction runs InitializeEntity, which calls LoadStaticContent first so
 * the scenes exist, then clones the children and hides the collision. When asked, it also calls
 * AddToManagers, which attaches every child to the button before running CustomInitialize. The
 * scenes and ContentManagerName are static, so the last button built decides which content manager
 * owns them. Destroy removes the button and each child from the engine managers before
 * CustomDestroy.
 */
using System;
using FlatRedBall;
using FlatRedBall.Graphics;
using FlatRedBall.Math.Geometry;
using FlatRedBall.ManagedSpriteGroups;
using FlatRedBall.Instructions;

namespace mm.Entities
{
    public partial class Button : PositionedObject, IDestroyable
    {
        /// <summary>
        /// All buttons share this scene, and each instance clones its "textbackground1" frame from
        /// it, so it must be loaded before any instance is built.
        /// </summary>
        public static Scene VisualRepresentationFile;
        /// <summary>
        /// All buttons share this scene too; each instance clones its "AButton" sprite from it.
        /// </summary>
        public static Scene SceneFile;

        /// <summary>
        /// Serializes the one-time registration of UnloadStaticContent with the content manager.
        /// </summary>
        private static object mLockObject = new object();
        private static bool mHasRegisteredUnload = false;
        /// <summary>
        /// Set before the scenes load, so later LoadStaticContent calls skip loading until
        /// UnloadStaticContent clears it.
        /// </summary>
        private static bool IsStaticContentLoaded = false;

        private AxisAlignedRectangle mCollision;
        private FlatRedBall.Graphics.Text mText;
        private SpriteFrame mVisualRepresentation;
        private Sprite mXBoxButtonVisual;

        /// <summary>
        /// Remembers the layer passed to AddToManagers; null means the children were added without
        /// a layer.
        /// </summary>
        protected Layer LayerProvidedByContainer = null;
        protected bool mIsPaused;

        public static string ContentManagerName { get; set; }

        public AxisAlignedRectangle Collision
        {
            get { return mCollision; }
        }

        public FlatRedBall.Graphics.Text Text
        {
            get { return mText; }
        }

        public SpriteFrame VisualRepresentation
        {
            get { return mVisualRepresentation; }
        }

        public Sprite XBoxButtonVisual
        {
            get { return mXBoxButtonVisual; }
        }

        public int Index { get; set; }
        public bool Used { get; set; }

        /// <summary>
        /// Same as passing true: the button goes into the managers at once.
        /// </summary>
        public Button(string contentManagerName)
            : this(contentManagerName, true)
        {
        }

        public Button(string contentManagerName, bool addToManagers)
        {
            // The property is static, so this overwrites the content manager name for every
            // Button.
            ContentManagerName = contentManagerName;
            InitializeEntity(addToManagers);
        }

        /// <summary>
        /// The order matters: static content first, then clones, then PostInitialize, then the
        /// managers. Cloning needs the loaded scenes, and CustomInitialize, run from AddToManagers,
        /// reads the cloned children.
        /// </summary>
        protected virtual void InitializeEntity(bool addToManagers)
        {
            LoadStaticContent(ContentManagerName);
            mCollision = new AxisAlignedRectangle();
            mText = new FlatRedBall.Graphics.Text();
            // Each button gets its own clone, so moving or fading one button leaves the shared
            // scene and other buttons unchanged.
            mVisualRepresentation = VisualRepresentationFile.SpriteFrames.FindByName("textbackground1").Clone();
            mXBoxButtonVisual = SceneFile.Sprites.FindByName("AButton").Clone();

            PostInitialize();
            if (addToManagers)
            {
                AddToManagers(null);
            }
        }

        /// <summary>
        /// The button itself goes to SpriteManager before its children are attached.
        /// CustomInitialize runs last, so it sees children already attached.
        /// </summary>
        public virtual void AddToManagers(Layer layerToAddTo)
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
        /// Each child is removed only if it exists. The custom teardown runs after everything has
        /// left the managers.
        /// </summary>
        public virtual void Destroy()
        {
            SpriteManager.RemovePositionedObject(this);

            if (Collision != null)
            {
                ShapeManager.Remove(Collision);
            }
            if (Text != null)
            {
                TextManager.RemoveText(Text);
            }
            if (VisualRepresentation != null)
            {
                SpriteManager.RemoveSpriteFrame(VisualRepresentation);
            }
            if (XBoxButtonVisual != null)
            {
                SpriteManager.RemoveSprite(XBoxButtonVisual);
            }

            CustomDestroy();
        }

        public virtual void PostInitialize()
        {
            Collision.Visible = false;
        }

        public virtual void AddToManagersBottomUp(Layer layerToAddTo)
        {
            // Position and rotation are zeroed while the children attach, because AttachTo with
            // true derives each child's relative offset from its current world position. Against a
            // parent at the origin, that offset is just the child's own position. Example: a child
            // at X 5 attached to a button at X 100 would otherwise get RelativeX -95.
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
            // A child that already has a parent keeps it. Only free children are attached to the
            // button.
            if (mCollision.Parent == null)
            {
                mCollision.AttachTo(this, true);
            }

            TextManager.AddToLayer(mText, layerToAddTo);
            if (mText.Parent == null)
            {
                mText.AttachTo(this, true);
            }

            SpriteManager.AddToLayer(mVisualRepresentation, layerToAddTo);
            if (mVisualRepresentation.Parent == null)
            {
                mVisualRepresentation.AttachTo(this, true);
            }

            SpriteManager.AddToLayer(mXBoxButtonVisual, layerToAddTo);
            if (mXBoxButtonVisual.Parent == null)
            {
                mXBoxButtonVisual.AttachTo(this, true);
            }

            // The saved transform is put back, so the attached children follow the button from its
            // real position.
            X = oldX;
            Y = oldY;
            Z = oldZ;
            RotationX = oldRotationX;
            RotationY = oldRotationY;
            RotationZ = oldRotationZ;
        }

        /// <summary>
        /// Brings attachment positions up to date once before the button, its text and its icon
        /// stop being updated automatically.
        /// </summary>
        public virtual void ConvertToManuallyUpdated()
        {
            this.ForceUpdateDependenciesDeep();
            SpriteManager.ConvertToManuallyUpdated(this);
            TextManager.ConvertToManuallyUpdated(Text);
            SpriteManager.ConvertToManuallyUpdated(XBoxButtonVisual);
        }

        /// <summary>
        /// Loads both scenes at most once while the static flag is set. It ties UnloadStaticContent
        /// to a non-global content manager so the scenes are dropped when that manager unloads.
        /// </summary>
        public static void LoadStaticContent(string contentManagerName)
        {
            ContentManagerName = contentManagerName;
            if (IsStaticContentLoaded == false)
            {
                IsStaticContentLoaded = true;

                lock (mLockObject)
                {
                    if (!mHasRegisteredUnload && ContentManagerName != FlatRedBallServices.GlobalContentManager)
                    {
                        FlatRedBallServices.GetContentManagerByName(ContentManagerName).AddUnloadMethod("ButtonStaticUnload", UnloadStaticContent);
                        mHasRegisteredUnload = true;
                    }
                }

                // registerUnload becomes true if either scene was not yet in this content manager,
                // meaning this call actually loaded it.
                bool registerUnload = false;
                if (!FlatRedBallServices.IsLoaded<Scene>(@"content/entities/tutorialsign/visualrepresentationfile.scnx", ContentManagerName))
                {
                    registerUnload = true;
                }
                VisualRepresentationFile = FlatRedBallServices.Load<Scene>(@"content/entities/tutorialsign/visualrepresentationfile.scnx", ContentManagerName);

                if (!FlatRedBallServices.IsLoaded<Scene>(@"content/entities/button/scenefile.scnx", ContentManagerName))
                {
                    registerUnload = true;
                }
                SceneFile = FlatRedBallServices.Load<Scene>(@"content/entities/button/scenefile.scnx", ContentManagerName);

                if (registerUnload && ContentManagerName != FlatRedBallServices.GlobalContentManager)
                {
                    lock (mLockObject)
                    {
                        // The flag is re-checked inside the lock, so the unload method is added at
                        // most once even if the earlier block already added it.
                        if (!mHasRegisteredUnload && ContentManagerName != FlatRedBallServices.GlobalContentManager)
                        {
                            FlatRedBallServices.GetContentManagerByName(ContentManagerName).AddUnloadMethod("ButtonStaticUnload", UnloadStaticContent);
                            mHasRegisteredUnload = true;
                        }
                    }
                }

                CustomLoadStaticContent(contentManagerName);
            }
        }

        /// <summary>
        /// Clears both flags first, so the next LoadStaticContent reloads and registers again.
        /// </summary>
        public static void UnloadStaticContent()
        {
            IsStaticContentLoaded = false;
            mHasRegisteredUnload = false;

            if (VisualRepresentationFile != null)
            {
                // The argument is true for any content manager other than the one named "Global".
                VisualRepresentationFile.RemoveFromManagers(ContentManagerName != "Global");
                VisualRepresentationFile = null;
            }
            if (SceneFile != null)
            {
                SceneFile.RemoveFromManagers(ContentManagerName != "Global");
                SceneFile = null;
            }
        }

        /// <summary>
        /// Returns a static scene by its member name; any other name yields null.
        /// </summary>
        public static object GetStaticMember(string memberName)
        {
            switch (memberName)
            {
                case "VisualRepresentationFile":
                    return VisualRepresentationFile;
                case "SceneFile":
                    return SceneFile;
            }
            return null;
        }

        private object GetMember(string memberName)
        {
            switch (memberName)
            {
                case "VisualRepresentationFile":
                    return VisualRepresentationFile;
                case "SceneFile":
                    return SceneFile;
            }
            return null;
        }

        public override void Pause(InstructionList instructions)
        {
            base.Pause(instructions);
            // Records the pause after the base class has handled the instruction list.
            mIsPaused = true;
        }

        /// <summary>
        /// Covers the button and all four children, so none of them is frozen when instructions are
        /// paused.
        /// </summary>
        public virtual void SetToIgnorePausing()
        {
            InstructionManager.IgnorePausingFor(this);
            InstructionManager.IgnorePausingFor(Collision);
            InstructionManager.IgnorePausingFor(Text);
            InstructionManager.IgnorePausingFor(VisualRepresentation);
            InstructionManager.IgnorePausingFor(XBoxButtonVisual);
        }
    }
}
