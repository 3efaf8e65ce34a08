using System.Collections.Generic;
using FlatRedBall;
using FlatRedBall.Graphics;
using mm.Data;

namespace mm.Screens
{
	/// <summary>
	/// Base of every screen. A screen runs the popups it opens from its own Activity and destroys
	/// each one once it finishes. StartAsyncLoad prepares the screen that follows, which
	/// ScreenManager makes current when this one finishes; otherwise NextScreen is loaded.
	/// </summary>
	public class Screen
	{
		#region Fields

		protected Layer mLayer;
		private List<Screen> mPopups = new List<Screen>();
		private bool mActivityCalled;

		#endregion

		#region Properties

		public string ContentManagerName { get; private set; }

		public Layer Layer
		{
			get { return mLayer; }
		}

		/// <summary>
		/// Set while the sign-in checks hold the game.
		/// </summary>
		public bool IsPaused
		{
			get { return GlobalData.Instance.IsPaused; }
		}

		public bool IsActivityFinished { get; set; }

		public string NextScreen { get; set; }

		public AsyncLoadingState AsyncLoadingState { get; private set; }

		internal Screen AsyncLoadedScreen { get; private set; }

		#endregion

		#region Methods

		public Screen(string contentManagerName)
		{
			ContentManagerName = contentManagerName;
			mLayer = ScreenManager.NextScreenLayer;
		}

		public virtual void Initialize(bool addToManagers)
		{
		}

		public virtual void AddToManagers()
		{
		}

		/// <summary>
		/// Runs the open popups; a finished popup is destroyed and closed.
		/// </summary>
		public virtual void Activity(bool firstTimeCalled)
		{
			foreach (Screen popup in mPopups.ToArray())
			{
				popup.RunActivity();
				if (popup.IsActivityFinished)
				{
					popup.Destroy();
					mPopups.Remove(popup);
				}
			}
		}

		public virtual void Destroy()
		{
			for (int i = mPopups.Count - 1; i > -1; i--)
			{
				mPopups[i].Destroy();
			}
			mPopups.Clear();
			if (mLayer != null)
			{
				SpriteManager.RemoveLayer(mLayer);
			}
		}

		/// <summary>
		/// The state leaves NotStarted at once; the screen is built without joining the managers.
		/// </summary>
		public void StartAsyncLoad(string screenTypeFullName)
		{
			AsyncLoadingState = AsyncLoadingState.LoadingScreen;
			AsyncLoadedScreen = ScreenManager.CreateScreen(screenTypeFullName, false);
			AsyncLoadedScreen.Initialize(false);
			AsyncLoadingState = AsyncLoadingState.Done;
		}

		/// <summary>
		/// useNewLayer gives the popup a layer of its own.
		/// </summary>
		public void LoadPopup(string screenTypeFullName, bool useNewLayer)
		{
			mPopups.Add(ScreenManager.LoadScreen(screenTypeFullName, useNewLayer));
		}

		internal void RunActivity()
		{
			Activity(!mActivityCalled);
			mActivityCalled = true;
		}

		#endregion
	}
}
