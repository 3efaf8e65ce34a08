/*
 * Checks that a new GameHarness starts on FRBSplashScreen and moves through GTSplashScreen and
 * LoadingScreen to GameScreen, allowing ten seconds per change and running one more second there.
 */
using mm.Screens;
using Xunit;

namespace mm.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartReachesTheTitleThroughBothSplashesAndTheLoadingScreen()
        {
            {
                GameHarness game = new GameHarness();
                Assert.IsType<FRBSplashScreen>(GameHarness.CurrentScreen);
                game.RunUntil(() => GameHarness.CurrentScreen is GTSplashScreen, 10);
                game.RunUntil(() => GameHarness.CurrentScreen is LoadingScreen, 10);
                game.RunUntil(() => GameHarness.CurrentScreen is GameScreen, 10);
                game.Run(1);
            }
        }
    }
}
