using System;
using System.Collections.Generic;
using System.Linq;
using FlatRedBall;
using FlatRedBall.Instructions;
using FlatRedBall.Graphics;

namespace mm.Entities
{
	//Entity used to dispaly the monk in tutorial mode
	public class TutorialMonk : FlatRedBall.PositionedObject, FlatRedBall.Graphics.IDestroyable
	{
        /// <summary>
        /// Created in InitializeEntity before PostInitialize, which sets its size through
        /// CollisionScaleX and CollisionScaleY. Reading those before then throws.
        /// </summary>
        private FlatRedBall.Math.Geometry.AxisAlignedRectangle mCollision;


        /// <summary>
        /// The static member that manages which content manager is used to load textures.
        /// Setting this will effect objects of all types.
        /// </summary>
        public static string ContentManagerName
        {
            get;
            set;
        }
		
        /// <summary>
        /// This initial value is replaced by 0.5 in PostInitialize.
        /// </summary>
        public double PauseDuration = .5f;
        
        public FlatRedBall.Math.Geometry.AxisAlignedRectangle Collision
        { 
            get
            {
                return mCollision;
            }
        }
        /// <summary>
        /// Forwards to Collision, so mCollision must exist first. ScaleX is half the width.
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

        public double TimePauseStarted;
        public bool IsPaused;

        protected FlatRedBall.Graphics.Layer LayerProvidedByContainer = null;
        protected bool mIsPaused;
        /// <summary>
        /// Index which tells where the object is in memory
        /// </summary>
        public int Index
        {
            get;
            set;
        }


        /// <summary>
        /// Bool used to indicate that the object is in use
        /// </summary>
        public bool Used
        {
            get;
            set;
        }

        public TutorialMonk(string contentManagerName) 
			: this(contentManagerName, true)
        {
        }


        public TutorialMonk(string contentManagerName, bool addToManagers) 
			
        {
            ContentManagerName = contentManagerName;
            InitializeEntity(addToManagers);
        }


        /// <summary>
        /// The order matters: content, then the collision shape, then defaults, then managers.
        /// Running PostInitialize before mCollision exists would throw on a null Collision.
        /// </summary>
        protected virtual void InitializeEntity(bool addToManagers)
        {
            LoadStaticContent(ContentManagerName);
			
			
            mCollision = new FlatRedBall.Math.Geometry.AxisAlignedRectangle();
            
            PostInitialize();
            
			
            // With addToManagers false, the caller must call AddToManagers later.
            if (addToManagers)
            {
                AddToManagers(null);
            }
        }

        // Called when the Entity is added to managers. If the Entity wasn't created through the FactoryManager
        // this will be called from the constructor. If the Entity was created through the FactoryManager then
        // this will be called when Factory.CreateNew is called.
        // We pass in the Layer that this Entity will belong to so that it is able to remove it if it is later
        // destroyed.
        public virtual void AddToManagers (FlatRedBall.Graphics.Layer layerToAddTo)
        {
            LayerProvidedByContainer = layerToAddTo;
            FlatRedBall.SpriteManager.AddPositionedObject(this);
            
            
            // The object is registered before its shape is added, and CustomInitialize runs last,
            // once everything is in the managers.
            AddToManagersBottomUp(layerToAddTo);
            CustomInitialize();
        }
        
        
        public virtual void Activity()
        {
            // This is called after all physics and   movement logic has been handled.
            CustomActivity();
        }


        public virtual void Destroy()
        {
            // Removes the entity and its collision rectangle from the managers. Nothing is handed
            // back to a pool here.
            FlatRedBall.SpriteManager.RemovePositionedObject(this);
            
            
            // Generated cleanup code
            if (mCollision != null)
            {
                FlatRedBall.Math.Geometry.ShapeManager.Remove(mCollision);
            }
            CustomDestroy();
        }
        
        
        public virtual void PostInitialize ()
        {
            TimePauseStarted = 0.0; 
            PauseDuration = 0.5; 
            IsPaused = false; 
            // These are half-extents, so 3 and 5 give a 6 by 10 box.
            CollisionScaleX= 3; 
            CollisionScaleY= 5; 
        }


        public virtual void AddToManagersBottomUp (FlatRedBall.Graphics.Layer layerToAddTo)
        {
            float oldRotationX = RotationX;
            float oldRotationY = RotationY;
            float oldRotationZ = RotationZ;
            
            float oldX = X;
            float oldY = Y;
            float oldZ = Z;

            // Zeroing position and rotation makes AttachTo with changeRelative true keep the
            // rectangle's own coordinates as its offset. The real values are put back afterwards.
            X = 0;
            Y = 0;
            Z = 0;

            RotationX = 0;
            RotationY = 0;
            RotationZ = 0;
            
            
            FlatRedBall.Math.Geometry.ShapeManager.AddToLayer(mCollision, layerToAddTo);
            
            
            // We want to attach to the parent before doing our set functions
            // so that the set functions are relative to the parent.
            if (this.mCollision.Parent == null)
            {
                this.mCollision.AttachTo(this, true);
            }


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
            FlatRedBall.SpriteManager.ConvertToManuallyUpdated(this);
        }
        
        
                private static object mLockObject = new object();
        private static bool mHasRegisteredUnload = false;

        /// <summary>
        /// Dictates whether static (shared) content has been loaded. If static content has not been loaded,
        /// then it should be loaded in LoadStaticContent.
        /// </summary>
        private static bool IsStaticContentLoaded = false;
        /// <summary>
        /// No files are loaded here; only the unload hook is registered, and only with a non-global
        /// content manager. Every call overwrites ContentManagerName, including the one made from
        /// the constructor.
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
                        FlatRedBall.FlatRedBallServices.GetContentManagerByName(ContentManagerName).AddUnloadMethod("TutorialMonkStaticUnload", UnloadStaticContent);
                        mHasRegisteredUnload = true;
                    }
                }
                				bool loadedAnyStaticMember = false;

                if (loadedAnyStaticMember && ContentManagerName != FlatRedBallServices.GlobalContentManager)
                {
                    
                    lock (mLockObject)
                    {
                        if (!mHasRegisteredUnload)
                        {
                            FlatRedBall.FlatRedBallServices.GetContentManagerByName(ContentManagerName).AddUnloadMethod("TutorialMonkStaticUnload", UnloadStaticContent);
                            mHasRegisteredUnload = true;
                        }
                    }
                }
				
				
                CustomLoadStaticContent(contentManagerName);
            }
        }
        /// <summary>
        /// Clears both flags so a later load re-registers the hook.
        /// </summary>
        public static void UnloadStaticContent()
        {
            IsStaticContentLoaded = false;
            mHasRegisteredUnload = false;
        }
        object GetMember(string memberName)
        {
            return null;
        }
        /// <summary>
        /// Sets the protected mIsPaused. The public IsPaused field is left unchanged.
        /// </summary>
        public override void Pause (FlatRedBall.Instructions.InstructionList instructions)
        {
            base.Pause (instructions);
            mIsPaused = true;
        }
        
        /// <summary>
        /// Both the entity and its rectangle are exempted from instruction pausing.
        /// </summary>
        public virtual void SetToIgnorePausing ()
        {
            FlatRedBall.Instructions.InstructionManager.IgnorePausingFor(this);
            FlatRedBall.Instructions.InstructionManager.IgnorePausingFor(this.Collision);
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
