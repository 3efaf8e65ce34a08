/*
 * A floating score label: an entity that creates one Text, puts it on a layer, attaches it to
 * itself, fades it in and then out, and destroys itself once faded (the fade logic is in the
 * partial ScoreSign.cs). Construction runs InitializeEntity. That method applies the
 * PostInitialize defaults, copies the text's transform into static reset fields, and can call
 * AddToManagers. AddToManagers applies the defaults again, registers the entity, attaches the text
 * through AddToManagersBottomUp and runs CustomInitialize last. Destroy undoes this and hands the
 * instance back to ScoreSignFactory when it is marked Used, so a pooled sign can go through
 * AddToManagers and Destroy many times.
 */
using FlatRedBall;
using FlatRedBall.Input;
using FlatRedBall.Instructions;
using FlatRedBall.AI.Pathfinding;
using FlatRedBall.Graphics;
using FlatRedBall.Graphics.Animation;
using FlatRedBall.Graphics.Particle;
using FlatRedBall.Graphics.Model;
using FlatRedBall.Performance.Measurement;
using FlatRedBall.Content.AI.SteeringBehaviors;
using Cursor = FlatRedBall.Gui.Cursor;
using Keys = Microsoft.Xna.Framework.Input.Keys;
using Vector2 = Microsoft.Xna.Framework.Vector2;
using Vector3 = Microsoft.Xna.Framework.Vector3;
using Matrix = Microsoft.Xna.Framework.Matrix;
using mm.Entities;

namespace mm.Entities
{
	public partial class ScoreSign : FlatRedBall.PositionedObject, FlatRedBall.Graphics.IDestroyable, mm.Performance.IPoolable
	{
        // This is made global so that static lazy-loaded content can access it.
        public static string ContentManagerName { get; set; }
        private FlatRedBall.Graphics.Text ScoreText;
        /// <summary>
        /// Passes straight through to ScoreText, so it cannot be used before InitializeEntity
        /// creates the text. PostInitialize sets it to 2, and CustomActivity derives the fade-out
        /// rate from it.
        /// </summary>
        public float ScoreTextAlphaRate
        {
            get
            {
                return ScoreText.AlphaRate;
            }
            set
            {
                ScoreText.AlphaRate = value;
            }
        }
        /// <summary>
        /// Passes through to the text's DisplayText. PostInitialize writes "Default" on every add,
        /// so a caller must set the real score after AddToManagers.
        /// </summary>
        public string ScoreTextDisplayText
        {
            get
            {
                return ScoreText.DisplayText;
            }
            set
            {
                ScoreText.DisplayText = value;
            }
        }

        /// <summary>
        /// mLockObject serializes the check-and-register of the unload callback.
        /// mHasRegisteredUnload stops that callback from being added twice. IsStaticContentLoaded
        /// lets the body of LoadStaticContent run once until UnloadStaticContent clears it.
        /// </summary>
        static object mLockObject = new object();
        static bool mHasRegisteredUnload = false;
        static bool IsStaticContentLoaded = false;

        /// <summary>
        /// These are static, so every instance records the same values from its freshly created
        /// Text. AddToManagersBottomUp writes them back on every add, which returns a reused text
        /// to its starting transform.
        /// </summary>
        private static float ScoreTextXReset;
        private static float ScoreTextYReset;
        private static float ScoreTextZReset;
        private static float ScoreTextXVelocityReset;
        private static float ScoreTextYVelocityReset;
        private static float ScoreTextZVelocityReset;
        private static float ScoreTextRotationXReset;
        private static float ScoreTextRotationYReset;
        private static float ScoreTextRotationZReset;
        private static float ScoreTextRotationXVelocityReset;
        private static float ScoreTextRotationYVelocityReset;
        private static float ScoreTextRotationZVelocityReset;
        /// <summary>
        /// Index and Used come from IPoolable; Destroy reads Used to decide whether to hand the
        /// instance back to the factory.
        /// </summary>
        public int Index { get; set; }
        public bool Used { get; set; }
        protected FlatRedBall.Graphics.Layer LayerProvidedByContainer = null;

        protected bool mIsPaused;

        /// <summary>
        /// Shortcut that always adds the new instance to managers with a null layer.
        /// </summary>
        public ScoreSign (string contentManagerName) :
			this(contentManagerName, true)
        {
        }

        public ScoreSign (string contentManagerName, bool addToManagers) 
        {
			ContentManagerName = contentManagerName;
			InitializeEntity(addToManagers);
        }
        
        /// <summary>
        /// The order is needed: static content first, then the Text, then PostInitialize so the
        /// recorded reset values include the defaults, and only then the optional AddToManagers.
        /// </summary>
        protected virtual void InitializeEntity (bool addToManagers) 
        {
			LoadStaticContent(ContentManagerName);
            this.ScoreText = new FlatRedBall.Graphics.Text();


			
			PostInitialize();
            ScoreTextXReset = this.ScoreText.X;
            ScoreTextYReset = this.ScoreText.Y;
            ScoreTextZReset = this.ScoreText.Z;
            ScoreTextXVelocityReset = this.ScoreText.XVelocity;
            ScoreTextYVelocityReset = this.ScoreText.YVelocity;
            ScoreTextZVelocityReset = this.ScoreText.ZVelocity;
            ScoreTextRotationXReset = this.ScoreText.RotationX;
            ScoreTextRotationYReset = this.ScoreText.RotationY;
            ScoreTextRotationZReset = this.ScoreText.RotationZ;
            ScoreTextRotationXVelocityReset = this.ScoreText.RotationXVelocity;
            ScoreTextRotationYVelocityReset = this.ScoreText.RotationYVelocity;
            ScoreTextRotationZVelocityReset = this.ScoreText.RotationZVelocity;
			
			
			
            // With false the instance is built but not registered; CustomInitialize runs only when
            // a caller later calls AddToManagers with its layer.
            if (addToManagers)
            {
                AddToManagers(null);
            }
        }
        /// <summary>
        /// PostInitialize runs again so each use starts with MinAlpha 0, alpha rate 2, YVelocity 5
        /// and the default text. CustomInitialize comes last because it reads those values.
        /// </summary>
        public virtual void AddToManagers (FlatRedBall.Graphics.Layer layerToAddTo) 
		{
            PostInitialize();
			LayerProvidedByContainer = layerToAddTo;
            FlatRedBall.SpriteManager.AddPositionedObject(this);
            this.AddToManagersBottomUp(layerToAddTo);
            CustomInitialize();
        }
        public virtual void Activity () 
		{
			
            CustomActivity();
        }
		/// <summary>
		/// Unregisters the entity, returns it to the pool with MakeUnused(this, false) when Used,
		/// and removes the text from TextManager. CustomActivity calls this when the fade-out
		/// reaches MinAlpha.
		/// </summary>
		public virtual void Destroy () 
		{
            FlatRedBall.SpriteManager.RemovePositionedObject(this);
			
			if (Used)
			{
				mm.Factories.ScoreSignFactory.MakeUnused(this, false);
			}
			if (this.ScoreText != null)
			{
				FlatRedBall.Graphics.TextManager.RemoveText(ScoreText);
			}
			CustomDestroy();
        }
        /// <summary>
        /// With rate 2 the text climbs from alpha 0 to 1. CustomActivity then sets the rate to -2/2
        /// = -1, so the fade-out takes twice as long as the fade-in.
        /// </summary>
        public virtual void PostInitialize () 
		{
			MinAlpha = 0;
			ScoreTextAlphaRate = 2;
			YVelocity = 5;
			ScoreTextDisplayText = "Default";
		}
        /// <summary>
        /// AttachTo with true works out the child's relative offset from the current absolute
        /// positions. Parking the entity at the origin with no rotation makes the text's reset X, Y
        /// and Z become its offset unchanged. The entity's own transform is restored at the end.
        /// </summary>
        public virtual void AddToManagersBottomUp (FlatRedBall.Graphics.Layer layerToAddTo) 
		{
			
			float oldX = this.X;
			float oldY = this.Y;
			float oldZ = this.Z;
			float oldRotationX = this.RotationX;
			float oldRotationY = this.RotationY;
			float oldRotationZ = this.RotationZ;
			this.X = 0;
			this.Y = 0;
			this.Z = 0;
			this.RotationX = 0;
			this.RotationY = 0;
			this.RotationZ = 0;
			FlatRedBall.Graphics.TextManager.AddToLayer(ScoreText, layerToAddTo);
			this.ScoreText.X = ScoreTextXReset;
			this.ScoreText.Y = ScoreTextYReset;
			this.ScoreText.Z = ScoreTextZReset;
			this.ScoreText.XVelocity = ScoreTextXVelocityReset;
			this.ScoreText.YVelocity = ScoreTextYVelocityReset;
			this.ScoreText.ZVelocity = ScoreTextZVelocityReset;
			this.ScoreText.RotationX = ScoreTextRotationXReset;
			this.ScoreText.RotationY = ScoreTextRotationYReset;
			this.ScoreText.RotationZ = ScoreTextRotationZReset;
			this.ScoreText.RotationXVelocity = ScoreTextRotationXVelocityReset;
			this.ScoreText.RotationYVelocity = ScoreTextRotationYVelocityReset;
			this.ScoreText.RotationZVelocity = ScoreTextRotationZVelocityReset;
            // A text that is still attached from an earlier add is not attached a second time.
            if (ScoreText.Parent == null)
            {
                this.ScoreText.AttachTo(this, true);
            }
			this.X = oldX;
			this.Y = oldY;
			this.Z = oldZ;
			this.RotationX = oldRotationX;
			this.RotationY = oldRotationY;
			this.RotationZ = oldRotationZ;
        }
		/// <summary>
		/// Dependencies are updated first, so the text's absolute position matches the entity
		/// before automatic updates stop for both.
		/// </summary>
		public virtual void ConvertToManuallyUpdated () 
		{
			
			this.ForceUpdateDependenciesDeep();
			FlatRedBall.SpriteManager.ConvertToManuallyUpdated(this);
			FlatRedBall.Graphics.TextManager.ConvertToManuallyUpdated(this.ScoreText);
		}
        /// <summary>
        /// The name is stored on every call, but the guarded body runs only on the first call after
        /// a load or an unload. The global content manager gets no unload callback.
        /// </summary>
        public static void LoadStaticContent (string contentManagerName) 
		{
			ContentManagerName = contentManagerName;
            if (!IsStaticContentLoaded)
            {
                IsStaticContentLoaded = true;
                lock (mLockObject)
                {
                    if (!mHasRegisteredUnload && ContentManagerName != FlatRedBallServices.GlobalContentManager)
                    {
                        FlatRedBallServices.GetContentManagerByName(ContentManagerName).AddUnloadMethod("ScoreSignStaticUnload", UnloadStaticContent);
                        mHasRegisteredUnload = true;
                    }
                }
				bool registerUnload = false;
                if (registerUnload && ContentManagerName != FlatRedBallServices.GlobalContentManager)
                {
                    lock (mLockObject)
                    {
                        if (!mHasRegisteredUnload && ContentManagerName != FlatRedBallServices.GlobalContentManager)
                        {
                            FlatRedBallServices.GetContentManagerByName(ContentManagerName).AddUnloadMethod("ScoreSignStaticUnload", UnloadStaticContent);
                            mHasRegisteredUnload = true;
                        }
                    }
                }
				
                CustomLoadStaticContent(contentManagerName);
            }
        }
        /// <summary>
        /// Clearing both flags lets the next LoadStaticContent register a fresh callback and run
        /// CustomLoadStaticContent again.
        /// </summary>
        public static void UnloadStaticContent () 
		{
            IsStaticContentLoaded = false;
            
            mHasRegisteredUnload = false;
			
        }
		object GetMember (string memberName) 
		{
			switch(memberName)
			{
			}
			return null;
		}
        /// <summary>
        /// Records the paused state after the base class has paused the entity.
        /// </summary>
        public override void Pause (FlatRedBall.Instructions.InstructionList instructions) 
		{
			base.Pause(instructions);
			mIsPaused = true;
		}
		/// <summary>
		/// Both the entity and its text are exempted, so instruction pausing never stops one of
		/// them while the other keeps moving.
		/// </summary>
		public virtual void SetToIgnorePausing () 
		{
			FlatRedBall.Instructions.InstructionManager.IgnorePausingFor(this);
            FlatRedBall.Instructions.InstructionManager.IgnorePausingFor(this.ScoreText);
		}
        
	}
}
