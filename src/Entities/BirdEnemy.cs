/*
 * A pooled flying enemy that plays a flying animation and switches to a stepped-on animation while
 * it has vertical velocity, then snaps back to its saved height once it rises past it. Its
 * animation chains come from one static .achx list that all instances share. InitializeEntity
 * loads that list, and AddToManagers then runs CustomInitialize, which adds the chains to the
 * sprite and starts the flying chain. Destroy hands pooled instances back to BirdEnemyFactory, and
 * the static list stays loaded until the content manager calls UnloadStaticContent.
 */
using FlatRedBall;
using FlatRedBall.Graphics;
using FlatRedBall.Graphics.Animation;

namespace mm.Entities
{
    public class BirdEnemy : mm.Entities.SkyEnemy, IDestroyable, mm.Performance.IPoolable
    {
        /// <summary>
        /// Shared by every BirdEnemy. LoadStaticContent fills it and UnloadStaticContent sets it to
        /// null, so reading it before a load yields null.
        /// </summary>
        private static AnimationChainList AnimationChainListFile;
        private AnimationChain FlyingAnimation;
        private AnimationChain SteppedOnAnimation;
        /// <summary>
        /// YBeforePush is the height that CustomActivity returns the bird to once a push carries it
        /// back up above that height. PostInitialize resets it to 0 and resets Kissed to false.
        /// </summary>
        public bool Kissed;
        public float YBeforePush;

        /// <summary>
        /// mLockObject guards the unload registration, and mHasRegisteredUnload keeps it to one
        /// BirdEnemyStaticUnload callback until UnloadStaticContent clears it.
        /// IsStaticContentLoaded makes later calls skip the load.
        /// </summary>
        private static object mLockObject = new object();
        private static bool mHasRegisteredUnload = false;
        private static bool IsStaticContentLoaded = false;

        public static int PointValue = 1;
        public static int KissPoints = 2;

        /// <summary>
        /// Reads and writes Enemy.ContentManagerName, so this is one value shared with Enemy rather
        /// than a setting that belongs only to BirdEnemy.
        /// </summary>
        public static string ContentManagerName
        {
            get
            {
                return Enemy.ContentManagerName;
            }
            set
            {
                Enemy.ContentManagerName = value;
            }
        }
        /// <summary>
        /// These forward to the Collision shape's scale. CustomInitialize writes Collision directly
        /// and does not go through them.
        /// </summary>
        public float CollisionScaleX
        {
            get
            {
                return Collision.ScaleX;
            }
            set
            {
                Collision.ScaleX = value;
            }
        }
        public float CollisionScaleY
        {
            get
            {
                return Collision.ScaleY;
            }
            set
            {
                Collision.ScaleY = value;
            }
        }
        /// <summary>
        /// Pool bookkeeping for IPoolable. Destroy reads Used to decide whether to give the
        /// instance back to the factory.
        /// </summary>
        public int Index { get; set; }
        public bool Used { get; set; }

        public BirdEnemy(string contentManagerName)
            : this(contentManagerName, true)
        {
        }

        public BirdEnemy(string contentManagerName, bool addToManagers)
            : base(contentManagerName, addToManagers)
        {
            ContentManagerName = contentManagerName;
        }

        /// <summary>
        /// LoadStaticContent must run first because the chains are looked up by name in the static
        /// list. They are stored before anything else so that LoadAnimations, which runs later
        /// through AddToManagers and CustomInitialize, adds non-null chains.
        /// </summary>
        protected override void InitializeEntity(bool addToManagers)
        {
            LoadStaticContent(ContentManagerName);
            FlyingAnimation = AnimationChainListFile["FlyingAnimation"];
            SteppedOnAnimation = AnimationChainListFile["SteppedOnAnimation"];
            base.InitializeEntity(addToManagers);
        }

        public override void AddToManagers(Layer layerToAddTo)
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

        public override void Destroy()
        {
            base.Destroy();

            // Only pooled instances are handed back to BirdEnemyFactory. The false argument is the
            // same flag that, in DashTutorialFactory's MakeUnused, decides whether Destroy is
            // called again.
            if (Used)
            {
                mm.Factories.BirdEnemyFactory.MakeUnused(this, false);
            }
            CustomDestroy();
        }

        public override void PostInitialize()
        {
            base.PostInitialize();
            // CustomInitialize also writes the collision scale (10 by 4), so whichever of the two
            // runs last decides the collision size.
            CollisionScaleX = 1.4f;
            CollisionScaleY = 0.7f;
            Kissed = false;
            YBeforePush = 0f;
        }

        private void CustomInitialize()
        {
			// Sizes the collision shape at 10 by 4 and gives the buffer zone a radius of 40.
			Collision.ScaleX = 10;
			Collision.ScaleY = 4;
			
			SkyEnemyBufferZone.Radius = 40;
			
			// The chains are added before the chain name is set, because the name is resolved
			// against the sprite's AnimationChains list.
			LoadAnimations();
			
			this.VisibleRepresentation.CurrentChainName = "FlyingAnimation";
			this.VisibleRepresentation.PixelSize = 0.02f;
			this.VisibleRepresentation.Visible = true;
			this.VisibleRepresentation.Animate = true;
        }

        private void CustomActivity()
        {
			// If it's moving it's being pushed
			if(YVelocity != 0)
			{
				// While YVelocity is nonzero, the flying chain gives way to the stepped-on chain.
				// For example, with YBeforePush at 5, a push that moves the bird down and then
				// back up is stopped on the first frame where Y exceeds 5, say at 5.2. Y is set to
				// 5, velocity and acceleration are zeroed and the flying chain returns. Because
				// YVelocity is then 0, this branch does not run on later frames.
				if (this.VisibleRepresentation.CurrentChainName == "FlyingAnimation")
                    VisibleRepresentation.CurrentChainName = "SteppedOnAnimation";
					
				if(Y > YBeforePush)
				{
					Y = YBeforePush;
					YVelocity = 0;
					YAcceleration = 0;
					VisibleRepresentation.CurrentChainName = "FlyingAnimation";
				}
			}
        }

        private void CustomDestroy()
        {


        }

        private static void CustomLoadStaticContent(string contentManagerName)
        {


        }
			
		private void LoadAnimations()
		{
			this.VisibleRepresentation.AnimationChains.Add(FlyingAnimation);
			this.VisibleRepresentation.AnimationChains.Add(SteppedOnAnimation);
		}

        public override void AddToManagersBottomUp(Layer layerToAddTo)
        {
            base.AddToManagersBottomUp(layerToAddTo);

            // Saves the position and rotation, zeroes them and restores them with nothing done in
            // between, so the entity ends with the values it had after base.AddToManagersBottomUp.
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

        public override void ConvertToManuallyUpdated()
        {
            base.ConvertToManuallyUpdated();

            // Brings attached positions up to date first, because once the entity is converted the
            // SpriteManager stops updating it each frame.
            ForceUpdateDependenciesDeep();
            SpriteManager.ConvertToManuallyUpdated(this);
        }

        public static void LoadStaticContent(string contentManagerName)
        {
            // ContentManagerName is overwritten on every call, even when the content is already
            // loaded. IsStaticContentLoaded is set before the load, so repeated calls skip
            // straight past it. The unload callback is registered only with non-global content
            // managers.
            ContentManagerName = contentManagerName;
            if (!IsStaticContentLoaded)
            {
                IsStaticContentLoaded = true;
                lock (mLockObject)
                {
                    if (mHasRegisteredUnload == false && ContentManagerName != FlatRedBallServices.GlobalContentManager)
                    {
                        FlatRedBallServices.GetContentManagerByName(ContentManagerName).AddUnloadMethod("BirdEnemyStaticUnload", UnloadStaticContent);
                        mHasRegisteredUnload = true;
                    }
                }

                // registerUnload becomes true only when this call causes the actual load of the
                // .achx file into the named content manager.
                bool registerUnload = false;

                if (!FlatRedBallServices.IsLoaded<AnimationChainList>(@"content/entities/birdenemy/animationchainlistfile.achx", ContentManagerName))
                {
                    registerUnload = true;
                }
                AnimationChainListFile = FlatRedBallServices.Load<AnimationChainList>(@"content/entities/birdenemy/animationchainlistfile.achx", ContentManagerName);

                if (registerUnload && ContentManagerName != FlatRedBallServices.GlobalContentManager)
                {
                    lock (mLockObject)
                    {
                        if (mHasRegisteredUnload == false && ContentManagerName != FlatRedBallServices.GlobalContentManager)
                        {
                            FlatRedBallServices.GetContentManagerByName(ContentManagerName).AddUnloadMethod("BirdEnemyStaticUnload", UnloadStaticContent);
                            mHasRegisteredUnload = true;
                        }
                    }
                }
                CustomLoadStaticContent(contentManagerName);
            }
        }

        /// <summary>
        /// Clears both flags and drops the shared list, so the next LoadStaticContent loads the
        /// file again and registers the callback again.
        /// </summary>
        public static void UnloadStaticContent()
        {
            IsStaticContentLoaded = false;

            mHasRegisteredUnload = false;
            if (AnimationChainListFile != null)
            {
                AnimationChainListFile = null;
            }
        }

        /// <summary>
        /// Looks up a static member by name. Only "AnimationChainListFile" is recognised; any other
        /// name returns null.
        /// </summary>
        public static object GetStaticMember(string memberName)
        {
            switch (memberName)
            {
                case "AnimationChainListFile":
                    return AnimationChainListFile;
            }
            return null;
        }

        private object GetMember(string memberName)
        {
            switch (memberName)
            {
                case "AnimationChainListFile":
                    return AnimationChainListFile;
            }
            return null;
        }

        public override void SetToIgnorePausing()
        {
            base.SetToIgnorePausing();
        }
    }
}
