/*
 * Fades the scene file's logo in and loads LoadingScreen ahead on the first unfinished frame.
 * LoadTime counts down by each frame's time, and once it is spent the logo fades out. The screen
 * finishes only when the logo's alpha is 0, the load is done and LoadTime is spent. AddToManagers
 * sets mLogo, so it must run before Activity.
 */
using FlatRedBall;

namespace mm.Screens
{
	/// <summary>
	/// The second splash, in FRBSplashScreen's pattern: the logo fades in, then out after
	/// LoadTime, while LoadingScreen is loaded ahead.
	/// </summary>
	public class GTSplashScreen : Screen
	{
		#region Fields
		FlatRedBall.Scene SceneFile;
		FlatRedBall.Sprite mLogo;

		public float LoadTime = 3;
		#endregion

		public GTSplashScreen() : base("GTSplashScreen")
		{
		}

		#region Methods

		public override void Initialize(bool addToManagers)
		{
			SceneFile = FlatRedBallServices.Load<FlatRedBall.Scene>(@"content/screens/gtsplashscreen/scenefile.scnx", ContentManagerName);
			base.Initialize(addToManagers);
			if (addToManagers)
			{
				AddToManagers();
			}
		}

		public override void AddToManagers()
		{
			SceneFile.AddToManagers(mLayer);
			mLogo = SceneFile.Sprites.FindByName("logo");
			mLogo.Alpha = 0;
			mLogo.AlphaRate = 1;
		}

		public override void Activity(bool firstTimeCalled)
		{
			base.Activity(firstTimeCalled);
			if (!IsActivityFinished)
			{
				if (AsyncLoadingState == AsyncLoadingState.NotStarted)
				{
					StartAsyncLoad(typeof(LoadingScreen).FullName);
				}
				if (LoadTime <= 0)
				{
					mLogo.AlphaRate = -1;
				}
				else
				{
					LoadTime -= TimeManager.LastSecondDifference;
				}
				IsActivityFinished = mLogo.Alpha == 0 && AsyncLoadingState == AsyncLoadingState.Done && LoadTime <= 0;
			}
			SceneFile.ManageAll();
		}

		public override void Destroy()
		{
			// ContentManagerName is "GTSplashScreen" here, not "Global", so true is passed and the
			// scene is cleared as well as leaving the managers.
			SceneFile.RemoveFromManagers(ContentManagerName != "Global");
			base.Destroy();
		}

		#endregion
	}
}
