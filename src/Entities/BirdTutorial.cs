/*
 * Runs a looping demonstration movement on top of TutorialMonk. Start puts the entity at a fixed
 * offset from its parent, gives it speed and gravity, and launches a jump. CustomActivity adds one
 * mid-run jump once RelativeX passes 0, and calls Start again once RelativeX exceeds 20. Each
 * lifecycle override runs the TutorialMonk version first and then its Custom hook.
 */
using System;
using FlatRedBall;
using FlatRedBall.Input;
using FlatRedBall.Instructions;
using FlatRedBall.Audio;
using FlatRedBall.Graphics.Animation;
using FlatRedBall.Graphics.Particle;
using FlatRedBall.Graphics;
using FlatRedBall.Math.Splines;
using FlatRedBall.Performance;
using FlatRedBall.Graphics.Model;

using Cursor = FlatRedBall.Gui.Cursor;
using GuiManager = FlatRedBall.Gui.GuiManager;
using FlatRedBall.Gui;
namespace mm.Entities
{
    public class BirdTutorial : TutorialMonk, IDestroyable
    {
        /// <summary>
        /// Forwards to TutorialMonk's static property, so both types read and write one shared
        /// content manager name.
        /// </summary>
        public static new string ContentManagerName
        {
            get
            {
                return TutorialMonk.ContentManagerName;
            }
            set
            {
                TutorialMonk.ContentManagerName = value;
            }
        }
        public int Index { get; set; }
        public bool Used { get; set; }
        /// <summary>
        /// Cleared in PostInitialize and just before each restart, so the mid-run jump fires at
        /// most once per pass.
        /// </summary>
        public bool IsDoubleJumping;

        /// <summary>
        /// Guards the one-time registration of the unload callback; these flags are static, so
        /// every BirdTutorial shares them.
        /// </summary>
        private static object mLockObject = new object();
        private static bool mHasRegisteredUnload = false;
        private static bool IsStaticContentLoaded = false;






        public BirdTutorial(string contentManagerName) : 
            this(contentManagerName, true)
        {
        }

        public BirdTutorial(string contentManagerName, bool addToManagers)
        : base(contentManagerName, addToManagers)
        {
            ContentManagerName = contentManagerName;
        }

        protected override void InitializeEntity(bool addToManagers)
        {
            LoadStaticContent(ContentManagerName);



            base.InitializeEntity(addToManagers);
        }

       

        /// <summary>
        /// Stores the layer before the base registration and runs CustomInitialize only afterwards,
        /// once the entity is in the managers.
        /// </summary>
        public override void AddToManagers (Layer layerToAddTo)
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

            CustomDestroy();
        }

        public override void PostInitialize()
        {
            base.PostInitialize();

            IsDoubleJumping = false;
        }

        /// <summary>
        /// Each rotation and position value is saved, set to 0 and written back, so the entity
        /// keeps its values, though every setter runs twice.
        /// </summary>
        public override void AddToManagersBottomUp (Layer layerToAddTo)
        {
            base.AddToManagersBottomUp (layerToAddTo);
            float tempRotation;
            tempRotation = this.RotationX;

            this.RotationX = 0;

            float tempRotationY;
            tempRotationY = this.RotationY;

            this.RotationY = 0;

            float tempRotationZ;
            tempRotationZ = this.RotationZ;

            this.RotationZ = 0;

            float tempX;
            tempX = this.X;

            this.X = 0;

            float tempY;
            tempY = this.Y;

            this.Y = 0;

            float tempZ;
            tempZ = this.Z;

            this.Z = 0;

            this.X = tempX;
            this.Y = tempY;
            this.Z = tempZ;
            this.RotationX = tempRotation;
            this.RotationY = tempRotationY;
            this.RotationZ = tempRotationZ;
        }

        /// <summary>
        /// Dependencies are updated deep first, so the absolute position reflects the parent before
        /// the SpriteManager stops updating the entity.
        /// </summary>
        public override void ConvertToManuallyUpdated()
        {
			base.ConvertToManuallyUpdated();
            this.ForceUpdateDependenciesDeep();
            SpriteManager.ConvertToManuallyUpdated(this);
        }

        public static void LoadStaticContent(string contentManagerName)
        {

            ContentManagerName = contentManagerName;
            // ContentManagerName is overwritten on every call, even when content is already
            // loaded, and the flag is set before the lock is taken.
            if (IsStaticContentLoaded == false)
            {
                IsStaticContentLoaded = true;

                // This ensures that unloading happens when necessary.
                // Notice how this is only done for non-global content.
                lock (mLockObject)
                {
                    // Registers UnloadStaticContent at most once per load cycle, and never for the
                    // global content manager.
                    if (!mHasRegisteredUnload && ContentManagerName != FlatRedBallServices.GlobalContentManager)
                    {
                        FlatRedBallServices.GetContentManagerByName(ContentManagerName).AddUnloadMethod(
                            "BirdTutorialStaticUnload", UnloadStaticContent);
                        mHasRegisteredUnload = true;
                    }
                }

                CustomLoadStaticContent(contentManagerName);

            }
        }


        /// <summary>
        /// Clearing both flags makes the next LoadStaticContent call load again and register a
        /// fresh unload callback.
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



        public override void SetToIgnorePausing()
        {
            base.SetToIgnorePausing();

        }






    private void CustomInitialize()
	{

	}

	private void CustomActivity()
	{
        // Trace: at RelativeX 25 the flag is cleared and Start moves the entity to -40, so the
        // check below fails this frame; later, when RelativeX first exceeds 0, the second jump
        // fires once.
        if(RelativeX > 20)
        {
            IsDoubleJumping = false;
            Start();
        }

        if(RelativeX > 0 && !IsDoubleJumping)
        {
            IsDoubleJumping = true;
            RelativeYVelocity = Monk.MinJumpVelocity;
        }

	}

	private void CustomDestroy()
	{


	}

    private static void CustomLoadStaticContent(string contentManagerName)
    {


    }

    public void Start()
    {
        // Each pass starts at a fixed offset from the parent. The horizontal speed is half of
        // Monk.MaxVelocity, the vertical acceleration is GameScreen.Gravity, and the launch uses
        // Monk.MinJumpVelocity.
        this.RelativeX = -40;
        this.RelativeY = -30;

        this.RelativeXVelocity = Monk.MaxVelocity / 2;

        this.RelativeYAcceleration = Screens.GameScreen.Gravity;
        this.RelativeYVelocity = Monk.MinJumpVelocity;
    }



}
}
