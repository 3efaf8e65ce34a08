/*
 * Shows a splash scene whose logo sprites fade in while drifting, then fade out after a countdown,
 * while the next splash screen loads in the background. Initialize loads the scene and resets the
 * countdown, then AddToManagers places the scene on the layer and sets up the sprites. Each frame,
 * Activity runs the countdown logic and manages the scene. The screen reports finished only when
 * both sprites are invisible, the background load is Done and the countdown has run out.
 */
#region Using Statements

using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Media;
using FlatRedBall;
using FlatRedBall.Instructions;
using FlatRedBall.Audio;
using FlatRedBall.Math.Splines;
using mm.Entities;
using FlatRedBall.Screens;
using System.Xml.Serialization;
// Generated Usings
using FlatRedBall.Math;
using FlatRedBall.Graphics.Particle;
using FlatRedBall.Graphics.Animation;
using mm.Performance;
#endregion

namespace mm.Screens
{
	public class FRBSplashScreen : Screen
	{
		// Generated Fields
		#region Fields
	    FlatRedBall.Scene SceneFile;
		FlatRedBall.Scene FRBSplash;
		FlatRedBall.Sprite mLogo;
		FlatRedBall.Sprite mPoweredBy;

        public float LoadTime = 3;
		#endregion
		
		public FRBSplashScreen() : base("FRBSplashScreen")
		{
		}

		// Generated Methods
		#region Methods
		
		public override void Initialize(bool addToManagers)
		{
			// After the line below this comment, Glue manages to
			// load static content for this screen.  Everything between this
			// comment and the line below may be destroyed and regenerated.
			LoadStaticContent(ContentManagerName);

			FlatRedBallServices.IsLoaded<FlatRedBall.Scene>(@"content/screens/frbsplashscreen/scenefile.scnx", ContentManagerName);
			
            SceneFile = FlatRedBallServices.Load<FlatRedBall.Scene>(@"content/screens/frbsplashscreen/scenefile.scnx", ContentManagerName);
			// Both fields refer to the same loaded Scene, so sprite lookups through FRBSplash see
			// its contents.
			FRBSplash = SceneFile;
			for (int i = 0; i < FRBSplash.Texts.Count; i++)
			{
				FRBSplash.Texts[i].AdjustPositionForPixelPerfectDrawing = true;
			}

			// Runs before base.Initialize, so LoadTime is reset to 3 every time the screen
			// initializes.
			PostInitialize();
			base.Initialize(addToManagers);
			if (addToManagers)
			{
				AddToManagers();
			}

		}

        public override void AddToManagers()
		{
			// The scene is added to the layer before CustomInitialize sets up its sprites.
			AddToManagersBottomUp();
			CustomInitialize();
		}

		public override void Activity(bool firstTimeCalled)
		{
			base.Activity(firstTimeCalled);
			// Countdown and fade logic stop once the screen is finished, but ManageAll below still
			// runs every frame.
			if (!IsActivityFinished)
			{
				CustomActivity(firstTimeCalled);
			}
            SceneFile.ManageAll();
		}

		public override void Destroy()
		{
            SceneFile.RemoveFromManagers(this.ContentManagerName != "Global");
			if (FRBSplash != null)
			{
				FRBSplash.RemoveFromManagers(ContentManagerName != "Global");
			}
			base.Destroy();
			CustomDestroy();
		}

		public virtual void PostInitialize()
		{
			LoadTime = 3;
		}

		public virtual void AddToManagersBottomUp()
		{
			SceneFile.AddToManagers(mLayer);
		}

		public virtual void ConvertToManuallyUpdated()
		{
			SceneFile.ConvertToManuallyUpdated();
			FRBSplash.ConvertToManuallyUpdated();
		}
		public static void LoadStaticContent(string contentManagerName)
		{
			CustomLoadStaticContent(contentManagerName);
		}
		/// <summary>
		/// Returns SceneFile for "SceneFile" and null for any other name.
		/// </summary>
		private object GetMember(string memberName)
		{
			switch(memberName)
			{
				case  "SceneFile":
					return SceneFile;
			}
			return null;
		}

		#endregion

		// User Code Methods

		#region Fields

		#endregion

		#region Methods
		
		void CustomInitialize()
		{
			// Expects sprites named "logo" and "poweredby" in the scene.
			mLogo = this.FRBSplash.Sprites.FindByName("logo");
		    this.mLogo.Alpha = 0;
            // Alpha rises at 1 per second, so each sprite fades in over about one second.
            this.mLogo.AlphaRate = 1;
            this.mLogo.XVelocity = -0.5f;

		    this.mPoweredBy = this.FRBSplash.Sprites.FindByName("poweredby");
		    this.mPoweredBy.Alpha = 0;
            this.mPoweredBy.AlphaRate = 1;
            this.mPoweredBy.XVelocity = 2;
		    
		}

		void CustomActivity(bool firstTimeCalled)
		{
		    // Requests the GTSplashScreen load; the check stops it from being requested again once
		    // the state moves on.
		    if (this.AsyncLoadingState == AsyncLoadingState.NotStarted)
            {
                StartAsyncLoad(typeof (GTSplashScreen).FullName);
            }

            if (LoadTime <= 0)
            {
                this.mLogo.AlphaRate = -1f;
                this.mPoweredBy.AlphaRate = -1f;
            }else
            {
                // Starting from 3, at 60 frames per second each frame subtracts about 0.0167, so
                // the fade-out starts after about 180 frames.
                LoadTime -= TimeManager.LastSecondDifference;
            }

		    bool isFinished = mLogo.Alpha == 0 && mPoweredBy.Alpha == 0 &&
                AsyncLoadingState == AsyncLoadingState.Done && 
                this.LoadTime <= 0;

            if (isFinished)
            {
                IsActivityFinished = true;
            }

		}

		void CustomDestroy()
		{
			
		}

        static void CustomLoadStaticContent(string contentManagerName)
		{


		}
		#endregion
	}
}
