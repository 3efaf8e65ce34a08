/*
 * Checks the title screen's inputs through GameHarness. Q starts a run; pad X and Y open the
 * instructions and credits popups, which close again; pad B either leaves for the purchase screen
 * or sets the quit flag. Each test starts from GameHarness.AtTitle and inspects GlobalData and the
 * screen's popups.
 */
using FlatRedBall;
using mm.Data;
using mm.Screens;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace mm.Tests
{
    public class TitleTests
    {
        [Fact]
        public void AKeyBeginsARunThatBringsTheCameraDownAndSpeedsTheWorldUp()
        {
            {
                GameHarness game = GameHarness.AtTitle();
                // The title camera height is kept to show that starting the run lowers the camera.
                float titleY = SpriteManager.Camera.Y;
                Assert.False(GameScreen.GameStarted);
                game.Press(Keys.Q);
                game.RunUntil(() => GameScreen.GameStarted, 5);
                Assert.True(SpriteManager.Camera.Y < titleY);
                float startSpeed = Generators.SpeedManager.Instance.CurrentVelocity;
                Assert.True(startSpeed < 0);
                game.Run(0.5f);
                // The world speed is negative at the start and grows more negative over the next
                // half second.
                Assert.True(Generators.SpeedManager.Instance.CurrentVelocity < startSpeed);
                Assert.True(((FlatRedBall.Graphics.Text)GameHarness.Get(GameHarness.Screen, "ScoreDisplay")).Alpha > 0);
            }
        }

        [Fact]
        public void PadXOpensInstructionsAndBClosesThem()
        {
            {
                GameHarness game = GameHarness.AtTitle();
                game.Press(Buttons.X);
                Assert.Equal(GlobalData.VisibleScreenState.InstructionsScreen, GlobalData.Instance.VisibleScreen);
                Assert.IsType<InstructionsScreen>(Assert.Single(GameHarness.Popups(GameHarness.Screen)));
                game.Press(Buttons.B);
                // One more step passes before the popup list is expected to be empty.
                game.Step();
                Assert.Empty(GameHarness.Popups(GameHarness.Screen));
                Assert.Equal(GlobalData.VisibleScreenState.GameScreen, GlobalData.Instance.VisibleScreen);
                Assert.False(GameScreen.GameStarted);
            }
        }

        [Fact]
        public void PadYOpensCreditsAndAKeyClosesThem()
        {
            {
                GameHarness game = GameHarness.AtTitle();
                game.Press(Buttons.Y);
                Assert.IsType<CreditsScreen>(Assert.Single(GameHarness.Popups(GameHarness.Screen)));
                // Half a second passes with the credits open before Q is pressed to close them.
                game.Run(0.5f);
                game.Press(Keys.Q);
                game.Step();
                Assert.Empty(GameHarness.Popups(GameHarness.Screen));
            }
        }

        [Fact]
        public void PadBInTrialModeLeavesForThePleasePurchaseScreenAndOtherwiseQuits()
        {
            {
                GameHarness game = GameHarness.AtTitle();
                // In the first block, AtTitle is expected to leave trial mode simulated, so B goes
                // to PleasePurchaseGameScreen without setting the quit flag.
                game.Press(Buttons.B);
                Assert.IsType<PleasePurchaseGameScreen>(GameHarness.CurrentScreen);
                Assert.False(GlobalData.Instance.PlayerWantsToQuit);
            }
            {
                GameHarness game = GameHarness.AtTitle();
                // With trial simulation off, B sets the quit flag and the game screen stays
                // current.
                Guide.SimulateTrialMode = false;
                game.Press(Buttons.B);
                Assert.True(GlobalData.Instance.PlayerWantsToQuit);
                Assert.IsType<GameScreen>(GameHarness.CurrentScreen);
            }
        }
    }
}
