/*
 * Sets up and tears down the purchase-thanks screen: a loaded scene with a background sprite, a
 * text object and a button entity. Initialize loads static content and the scene and builds the
 * objects without registering them. It then adds them to managers when asked, and AddToManagers
 * registers scene, text and button before CustomInitialize lays them out. Each frame, Activity
 * updates the button unless paused, runs the custom activity until the screen finishes, and
 * manages the scene. Destroy removes everything before CustomDestroy runs.
 */
using FlatRedBall;
using FlatRedBall.Graphics;
using FlatRedBall.Screens;
using FlatRedBall.Instructions;
using FlatRedBall.Graphics.Animation;
using Microsoft.Xna.Framework;


namespace mm.Screens
{
	public partial class PurchaseThanksScreen : Screen
	{

        #region Fields

        Scene SceneFile;

		FlatRedBall.Sprite Background;
		FlatRedBall.Graphics.Text ThankYouText;
		mm.Entities.Button ContinueButton;

        #endregion

        #region Properties
        #endregion

        #region Events

        #endregion

        #region Methods

        public PurchaseThanksScreen () : base("PurchaseThanksScreen")
		{
		}

		public override void Initialize(bool addToManagers)
		{
			// Go through and load all static content used on this screen.
            LoadStaticContent(ContentManagerName);

            SceneFile = FlatRedBallServices.Load<Scene>(@"content/screens/timesuppleasebuyscreen/scenefile.scnx", ContentManagerName);
			// The background is looked up by name in the loaded scene.
			Background = SceneFile.Sprites.FindByName("timesupbuynow1");
            ThankYouText = new FlatRedBall.Graphics.Text();
            // Created with addToManagers false so that registration waits for
            // AddToManagersBottomUp.
            ContinueButton = new mm.Entities.Button(ContentManagerName, false);
			ContinueButton.Name = "ContinueButton";


            // PostInitialize runs before anything is registered; AddToManagers then triggers
            // CustomInitialize.
            PostInitialize();
            base.Initialize(addToManagers);
            if (addToManagers)
            {
                AddToManagers();
            }
			
		}

		public override void AddToManagers()
		{
			AddToManagersBottomUp();
            CustomInitialize();
		}

		public override void Activity(bool firstTimeCalled)
		{
            if (!IsPaused)
            {
                ContinueButton.Activity();
            }



            #region Tunnel through SceneFile's Layers to call their Activity methods.

            #endregion



            base.Activity(firstTimeCalled);
			// Custom logic stops once the screen marks its activity finished.
			if (!IsActivityFinished)
			{
				CustomActivity(firstTimeCalled);
			}
			
			SceneFile.ManageAll();
		}

		public override void Destroy()
		{
            // The flag passed is true only when this screen's content manager is not the global
            // one.
            SceneFile.RemoveFromManagers(ContentManagerName != FlatRedBall.FlatRedBallServices.GlobalContentManager);
			
			if (Background != null)
			{
				SpriteManager.RemoveSprite(Background);
			}
			if (ThankYouText != null)
			{
				TextManager.RemoveText(ThankYouText);
			}
			if (ContinueButton != null)
			{
				ContinueButton.Destroy();
			}
			base.Destroy();
			
			// CustomDestroy runs last, after all objects have been removed.
			CustomDestroy();
		}
		
		public virtual void PostInitialize()
		{

            {
            }
		}

		public virtual void AddToManagersBottomUp()
		{
			#region Tunnel through SceneFile's Layers to add them to managers
			#endregion


			SceneFile.AddToManagers(mLayer);
			TextManager.AddText(ThankYouText);
			ContinueButton.AddToManagers(mLayer);
		}

        public virtual void ConvertToManuallyUpdated()
        {
			SceneFile.ConvertToManuallyUpdated();

			SpriteManager.ConvertToManuallyUpdated(Background);
			TextManager.ConvertToManuallyUpdated(ThankYouText);
			ContinueButton.ConvertToManuallyUpdated();

        }

        public static void LoadStaticContent(string contentManagerName)
        {
            // Button static content is loaded here because the custom layout reads the Button's
            // static scene for its icon.
            mm.Entities.Button.LoadStaticContent(contentManagerName);
            CustomLoadStaticContent(contentManagerName);
        }
		
		private object GetMember(string memberName)
		{
            switch (memberName)
			{

                case  "SceneFile":
                    // Only SceneFile is exposed by name; any other name returns null.
                    return SceneFile;


			}
			return null;
		}

        #endregion
	}
}
