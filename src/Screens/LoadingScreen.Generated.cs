/*
 * Shows a loading image from a scene file while the next screen loads in the background.
 * Initialize loads the scene and finds the loadingimage1 sprite, and AddToManagers then adds the
 * scene and runs the custom setup. Each frame the base activity runs, the custom hook runs until
 * the screen finishes, and the scene is managed. Destroy removes the scene before the custom
 * cleanup.
 */
using FlatRedBall;
using FlatRedBall.Input;
using FlatRedBall.Graphics;
using FlatRedBall.Graphics.Animation;
using FlatRedBall.Graphics.Particle;
using FlatRedBall.Math.Geometry;
using FlatRedBall.Math.Splines;
using FlatRedBall.Localization;
using FlatRedBall.Instructions;
using FlatRedBall.Instructions.Reflection;
using FlatRedBall.Utilities;
using FlatRedBall.Gui;
using FlatRedBall.Graphics.Model;

using FlatRedBall.Math;
using FlatRedBall.Screens;

namespace mm.Screens
{
	public partial class LoadingScreen : Screen
	{
		#region Screen References
		private FlatRedBall.Scene VisualRepresentationFile;
		private FlatRedBall.Sprite LoadingImage;
		#endregion

		public LoadingScreen()
			: base("LoadingScreen")
		{
		}

		public override void Initialize(bool addToManagers)
		{
            LoadStaticContent(ContentManagerName);
            VisualRepresentationFile = FlatRedBallServices.Load<FlatRedBall.Scene>(@"content/screens/loadingscreen/visualrepresentationfile.scnx", ContentManagerName);
            LoadingImage = VisualRepresentationFile.Sprites.FindByName("loadingimage1");

			
			
			PostInitialize();
            base.Initialize(addToManagers);
            if (addToManagers)
            {
                AddToManagers();
            }

		}
		/// <summary>
		/// No layer is created here, unlike InstructionsScreen, so the scene is added using
		/// whatever mLayer already holds.
		/// </summary>
		public override void AddToManagers () 
		{
			AddToManagersBottomUp();
			CustomInitialize();
		}
		public override void Activity(bool firstTimeCalled)
		{
			
			
			base.Activity(firstTimeCalled);
			// CustomActivity, which drives the async load, stops being called once
			// IsActivityFinished is set.
			if (!IsActivityFinished)
			{
				CustomActivity(firstTimeCalled);
			}
			VisualRepresentationFile.ManageAll();

		}
		public override void Destroy()
		{
			VisualRepresentationFile.RemoveFromManagers(ContentManagerName != FlatRedBall.FlatRedBallServices.GlobalContentManager);
			base.Destroy();

			CustomDestroy();

		}

		public virtual void PostInitialize () 
		{
		}
		public virtual void AddToManagersBottomUp () 
		{
			VisualRepresentationFile.AddToManagers(mLayer);
		}
		public virtual void ConvertToManuallyUpdated () 
		{
			VisualRepresentationFile.ConvertToManuallyUpdated();
		}
		/// <summary>
		/// There are no entities, so only the custom static hook is called.
		/// </summary>
		public static void LoadStaticContent (string contentManagerName)
		{
			CustomLoadStaticContent(contentManagerName);
		}
        private object GetMember(string memberName)
        {
			switch(memberName)
			{
				case  "VisualRepresentationFile":
					return VisualRepresentationFile;
			}
			return null;
		}

	}
}
