#if FRB_MDX || FRB_XNA || SILVERLIGHT
using FlatRedBall.Graphics.Animation;
using FlatRedBall.Graphics;
using FlatRedBall;
using FlatRedBall.Input;
using FlatRedBall.Math.Geometry;
using FlatRedBall.Instructions;
using FlatRedBall.Screens;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using mm.Entities;
using mm.Input; 
using BitmapFont = FlatRedBall.Graphics.BitmapFont;
using ScreenManager = FlatRedBall.Screens.ScreenManager;


namespace mm.Screens
{
	public partial class GameOverScreen : Screen
	{
        private FlatRedBall.Scene TextAreaFile;
        private FlatRedBall.Scene CursorVisual;

		private FlatRedBall.Graphics.Text MessageDisplay;
		private FlatRedBall.Graphics.Text ScoreDisplay;
		private mm.Entities.Button mRestartMessage;

		public mm.Entities.Button RestartMessage
		{
			get { return mRestartMessage;}
		}
		private FlatRedBall.Graphics.Text PlayerNameInputField;
		private FlatRedBall.Sprite TextAreaGraphic;
		private FlatRedBall.Sprite BlinkingCursor;

		public string MessageDisplayDisplayText
		{
			get { return MessageDisplay.DisplayText; }
			set { MessageDisplay.DisplayText = value; }
		}
		public bool FirstInput = true;

        public GameOverScreen() : base("GameOverScreen")
        { }

		public override void Initialize(bool addToManagers)
		{

            LoadStaticContent(ContentManagerName);


            FlatRedBall.FlatRedBallServices.IsLoaded<FlatRedBall.Scene>("content/screens/gameoverscreen/textareafile.scnx", ContentManagerName);


            TextAreaFile = FlatRedBall.FlatRedBallServices.Load<FlatRedBall.Scene>("content/screens/gameoverscreen/textareafile.scnx", ContentManagerName);


            FlatRedBall.FlatRedBallServices.IsLoaded<FlatRedBall.Scene>("content/screens/gameoverscreen/cursorvisual.scnx", ContentManagerName);


            CursorVisual = FlatRedBall.FlatRedBallServices.Load<FlatRedBall.Scene>("content/screens/gameoverscreen/cursorvisual.scnx", ContentManagerName);


            MessageDisplay = new Text();
			ScoreDisplay = new Text();
			mRestartMessage = new Entities.Button(ContentManagerName, false);
			mRestartMessage.Name = "mRestartMessage";
			PlayerNameInputField = new Text();
			TextAreaGraphic = (FlatRedBall.Sprite)TextAreaFile.Sprites.FindByName("border_tile1");
			BlinkingCursor = (FlatRedBall.Sprite)CursorVisual.Sprites.FindByName("cursor1");
			
			
			PostInitialize();
			base.Initialize(addToManagers);
			if (addToManagers)
			{
				AddToManagers();
			}
		}
		
		public override void AddToManagers ()
		{
			mLayer = SpriteManager.AddLayer();
			AddToManagersBottomUp();
			CustomInitialize();
		}
		
		public override void Activity(bool firstTimeCalled)
		{
			if (!IsPaused)
			{
				RestartMessage.Activity();
			}
			base.Activity(firstTimeCalled);
			if (!IsActivityFinished)
			{
				CustomActivity(firstTimeCalled);
			}
			
			
            TextAreaFile.ManageAll();
			
            CursorVisual.ManageAll();
			

		}
		
		public override void Destroy()
		{
			TextAreaFile.RemoveFromManagers(ContentManagerName != "Global");
			CursorVisual.RemoveFromManagers(ContentManagerName != "Global");
			if (MessageDisplay != null)
			{
				TextManager.RemoveText(MessageDisplay);
			}
			if (ScoreDisplay != null)
			{
				TextManager.RemoveText(ScoreDisplay);
			}
			if (RestartMessage != null)
			{
				RestartMessage.Destroy();
			}
			if (PlayerNameInputField != null)
			{
				TextManager.RemoveText(PlayerNameInputField);
			}
			
			base.Destroy();
			
			CustomDestroy();
		}

		public virtual void PostInitialize ()
		{
			MessageDisplayDisplayText = "Oh Snap! You Died!";
			FirstInput = true;
		}

        public virtual void AddToManagersBottomUp()
        {




			
            TextAreaFile.AddToManagers(mLayer);
			
            CursorVisual.AddToManagers(mLayer);
			

			TextManager.AddToLayer(MessageDisplay, mLayer);
			TextManager.AddToLayer(ScoreDisplay, mLayer);
			
			mRestartMessage.AddToManagers(mLayer);
			TextManager.AddToLayer(PlayerNameInputField, mLayer);
			
		}
		public virtual void ConvertToManuallyUpdated()
		{




			
			
            TextAreaFile.ConvertToManuallyUpdated();
			
			
            CursorVisual.ConvertToManuallyUpdated();
			
			TextManager.ConvertToManuallyUpdated(MessageDisplay);
			TextManager.ConvertToManuallyUpdated(ScoreDisplay);
			RestartMessage.ConvertToManuallyUpdated();
			TextManager.ConvertToManuallyUpdated(PlayerNameInputField);
		}
		
		public static void LoadStaticContent(string contentManagerName)
		{
			Button.LoadStaticContent(contentManagerName);
			CustomLoadStaticContent(contentManagerName);
		}

		private object GetMember(string memberName)
		{
			switch (memberName)
			{
				case  "TextAreaFile":
					return TextAreaFile;
				case  "CursorVisual":
					return CursorVisual;
			}
            return null;
		}
	}
}
#endif
