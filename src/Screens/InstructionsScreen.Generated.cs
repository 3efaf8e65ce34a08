/*
 * Builds the instructions screen from a loaded scene file plus two entities, a button prompt and a
 * blackout filter, and runs them through the screen lifecycle. Initialize loads static content,
 * takes the Page1 sprite from the scene and creates both entities, and AddToManagers then puts
 * everything on a new layer before the custom setup runs. Each frame the entities update unless
 * paused, the custom hook runs until the screen finishes, and the scene is managed. Destroy
 * removes the scene and both entities before the custom cleanup.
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
	public partial class InstructionsScreen : Screen
	{
		#region Screen References
		private FlatRedBall.Scene InstructionsFile;
		private FlatRedBall.Sprite Page1;
		private mm.Entities.Button PressWhenDone;
		private mm.Entities.BlackoutFilter BlackFilter;
		#endregion
        private mm.Data.GlobalData mGlobalData;

		public InstructionsScreen()
			: base("InstructionsScreen")
		{
		}

		public override void Initialize(bool addToManagers)
		{
            // Entity static content is loaded first so the entities constructed below can use it.
            LoadStaticContent(ContentManagerName);
            InstructionsFile = FlatRedBallServices.Load<FlatRedBall.Scene>(@"content/screens/instructionsscreen/instructionsfile.scnx", ContentManagerName);
            Page1 = InstructionsFile.Sprites.FindByName("mm instructions1");
			// Both entities are built with false and are added to the screen's layer later in
			// AddToManagersBottomUp.
			PressWhenDone = new mm.Entities.Button(ContentManagerName, false);
			PressWhenDone.Name = "PressWhenDone";
			BlackFilter = new mm.Entities.BlackoutFilter(ContentManagerName, false);
			BlackFilter.Name = "BlackFilter";
			
			
			PostInitialize();
            base.Initialize(addToManagers);
            if (addToManagers)
            {
                AddToManagers();
            }

		}
		public override void AddToManagers () 
		{
			// A new layer is created before AddToManagersBottomUp, which places the scene and both
			// entities on it.
			mLayer = SpriteManager.AddLayer();
			AddToManagersBottomUp();
			CustomInitialize();
		}
		public override void Activity(bool firstTimeCalled)
		{
            #region Activity entities (important order!)
			if (!IsPaused)
			{
				PressWhenDone.Activity();
				BlackFilter.Activity();
			}
			#endregion
			
			base.Activity(firstTimeCalled);
			// The custom hook stops once IsActivityFinished is set, but the scene is still managed
			// on that frame.
			if (!IsActivityFinished)
			{
				CustomActivity(firstTimeCalled);
			}
			InstructionsFile.ManageAll();

		}
		public override void Destroy()
		{
			// Passes true only when the screen does not use the global content manager.
			InstructionsFile.RemoveFromManagers(ContentManagerName != FlatRedBall.FlatRedBallServices.GlobalContentManager);


			#region Remove Entities

			if (PressWhenDone != null)
			{
				PressWhenDone.Destroy();
			}
			if (BlackFilter != null)
			{
				BlackFilter.Destroy();
			}

			#endregion


			base.Destroy();

			CustomDestroy();

		}

		public virtual void PostInitialize () 
		{
		}
		public virtual void AddToManagersBottomUp () 
		{
			InstructionsFile.AddToManagers(mLayer);
			PressWhenDone.AddToManagers(mLayer);
			BlackFilter.AddToManagers(mLayer);
		}
		public virtual void ConvertToManuallyUpdated () 
		{
			InstructionsFile.ConvertToManuallyUpdated();
			PressWhenDone.ConvertToManuallyUpdated();
			BlackFilter.ConvertToManuallyUpdated();
		}
		public static void LoadStaticContent (string contentManagerName)
		{
			mm.Entities.Button.LoadStaticContent(contentManagerName);
			mm.Entities.BlackoutFilter.LoadStaticContent(contentManagerName);
			CustomLoadStaticContent(contentManagerName);
		}
        private object GetMember(string memberName)
        {
			switch(memberName)
			{
				case  "InstructionsFile":
					return InstructionsFile;
			}
			return null;
		}

	}
}
