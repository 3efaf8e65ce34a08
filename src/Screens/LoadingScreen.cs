/*
 * Fades the loading image in and out and finishes once the background load of GameScreen is done.
 */
using FlatRedBall;

namespace mm.Screens
{
	public partial class LoadingScreen
	{
		void CustomInitialize()
		{
			LoadingImage.Alpha = 0;
		}

		void CustomActivity(bool firstTimeCalled)
		{
			UpdateLoadingImage();
			UpdateAsyncLoading();
		}

		void CustomDestroy()
		{
		}

        static void CustomLoadStaticContent(string contentManagerName)
        {
        }

		void UpdateLoadingImage()
		{
			if (LoadingImage.Alpha == 0)
			{
				LoadingImage.AlphaRate = 1;
			}
			else if (LoadingImage.Alpha == 1)
			{
				LoadingImage.AlphaRate = -1;
			}
		}

		void UpdateAsyncLoading()
		{
			// The first frame starts loading GameScreen by its full type name, and a later frame
			// sees Done and ends this screen.
			if (this.AsyncLoadingState == mm.Screens.AsyncLoadingState.NotStarted)
			{
				StartAsyncLoad(typeof(GameScreen).FullName);
			}
			else if (this.AsyncLoadingState == mm.Screens.AsyncLoadingState.Done)
			{
				IsActivityFinished = true;
			}
		}
	}
}
