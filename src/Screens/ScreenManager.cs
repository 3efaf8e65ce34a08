using System;
using FlatRedBall;
using FlatRedBall.Graphics;

namespace mm.Screens
{
	/// <summary>
	/// Runs the current screen. When it finishes, the screen it loaded ahead takes its place,
	/// or else the one named by NextScreen is loaded.
	/// </summary>
	public static class ScreenManager
	{
		private static Screen mCurrentScreen;

		/// <summary>
		/// The layer that the screen being built takes.
		/// </summary>
		internal static Layer NextScreenLayer;

		public static void Start(string screenTypeFullName)
		{
			mCurrentScreen = LoadScreen(screenTypeFullName, false);
		}

		public static void Activity()
		{
			mCurrentScreen.RunActivity();
			if (mCurrentScreen.IsActivityFinished)
			{
				Screen finishedScreen = mCurrentScreen;
				finishedScreen.Destroy();
				if (finishedScreen.AsyncLoadedScreen != null)
				{
					mCurrentScreen = finishedScreen.AsyncLoadedScreen;
					mCurrentScreen.AddToManagers();
				}
				else
				{
					mCurrentScreen = LoadScreen(finishedScreen.NextScreen, false);
				}
			}
		}

		internal static Screen LoadScreen(string screenTypeFullName, bool useNewLayer)
		{
			Screen screen = CreateScreen(screenTypeFullName, useNewLayer);
			screen.Initialize(true);
			return screen;
		}

		internal static Screen CreateScreen(string screenTypeFullName, bool useNewLayer)
		{
			NextScreenLayer = useNewLayer ? SpriteManager.AddLayer() : null;
			Screen screen = (Screen)Activator.CreateInstance(Type.GetType(screenTypeFullName));
			NextScreenLayer = null;
			return screen;
		}
	}
}
