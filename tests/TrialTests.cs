/*
 * Checks the trial-mode flow of a run: the times-up popup at the trial limit and its engine pause,
 * the sign-in popup nested in it, the purchase thanks popup, and the purchase screen reached from
 * the title. RunNearTheTrialLimit starts a run with the pad and sets TrialTimePlayed half a second
 * short of TrialTimeMax, so each test needs only a fraction of a second to reach the limit.
 */
using FlatRedBall.Instructions;
using mm.Data;
using mm.Entities;
using mm.Screens;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace mm.Tests
{
    public class TrialTests
    {
        /// <summary>A run in trial mode, with the pad chosen, brought to its last half second.</summary>
        static GameHarness RunNearTheTrialLimit()
        {
            GameHarness game = GameHarness.AtTitle();
            game.Press(Buttons.Start);
            game.RunUntil(() => GameScreen.GameStarted, 5);
            GameScreen screen = GameHarness.Screen;
            screen.TrialTimePlayed = screen.TrialTimeMax - 0.5f;
            return game;
        }

        [Fact]
        public void ThirtySecondsOfARunBringTheTimesUpPopupThatPausesTheEngineAndPadBEndsTheRun()
        {
            GameHarness game = RunNearTheTrialLimit();
            // 0.2 s leaves 0.3 s of trial time, so there is no popup yet; 0.5 s more passes the
            // limit.
            game.Run(0.2f);
            Assert.Empty(GameHarness.Popups(GameHarness.Screen));
            game.Run(0.5f);
            Assert.IsType<TimesUpPleaseBuyScreen>(Assert.Single(GameHarness.Popups(GameHarness.Screen)));
            Assert.True(InstructionManager.IsEnginePaused);
            Monk monk = GameHarness.Monk;
            float y = monk.Y;
            // While the engine is paused, half a second leaves the monk's Y unchanged.
            game.Run(0.5f);
            Assert.Equal(y, monk.Y);

            // B on the popup resumes the engine and kills the monk; 3.5 s later the game-over
            // popup shows.
            game.Press(Buttons.B);
            game.Step();
            Assert.False(InstructionManager.IsEnginePaused);
            Assert.Equal(Monk.MonkActionStatus.Dead, monk.ActionStatus);
            game.Run(3.5f);
            Assert.IsType<GameOverScreen>(Assert.Single(GameHarness.Popups(GameHarness.Screen)));
        }

        [Fact]
        public void PadAOffLiveOpensTheSignIntoLivePopupAndBReturns()
        {
            GameHarness game = RunNearTheTrialLimit();
            game.Run(0.7f);
            TimesUpPleaseBuyScreen timesUp = Assert.IsType<TimesUpPleaseBuyScreen>(Assert.Single(GameHarness.Popups(GameHarness.Screen)));
            game.Press(Buttons.A);
            // The sign-in popup is a child of the times-up popup, not of the screen, and the
            // engine stays paused while it is open.
            Assert.IsType<SignIntoLiveScreen>(Assert.Single(GameHarness.Popups(timesUp)));
            Assert.Equal(GlobalData.VisibleScreenState.SignInLiveScreen, GlobalData.Instance.VisibleScreen);
            Assert.True(InstructionManager.IsEnginePaused);
            game.Press(Buttons.B);
            game.Step();
            Assert.Empty(GameHarness.Popups(timesUp));
            // Closing it returns to the times-up state, still in trial mode.
            Assert.Equal(GlobalData.VisibleScreenState.TimesUpPleaseBuyScreen, GlobalData.Instance.VisibleScreen);
            Assert.True(Guide.IsTrialMode);
        }

        [Fact]
        public void OnlyABoughtGameReachesThePurchaseThanksScreen()
        {
            GameHarness game = RunNearTheTrialLimit();
            game.Run(0.7f);
            // Leaving trial simulation while times-up shows puts the thanks popup in its place
            // within 0.1 s, with the engine still paused.
            Guide.SimulateTrialMode = false;
            game.Run(0.1f);
            Assert.IsType<PurchaseThanksScreen>(Assert.Single(GameHarness.Popups(GameHarness.Screen)));
            Assert.True(InstructionManager.IsEnginePaused);
        }

        [Fact]
        public void ThePleasePurchaseScreenOffersSignInOnAAndQuitsOnB()
        {
            GameHarness game = GameHarness.AtTitle();
            game.Press(Buttons.B);
            PleasePurchaseGameScreen please = Assert.IsType<PleasePurchaseGameScreen>(GameHarness.CurrentScreen);
            // The pause is only expected after one step on the new screen.
            game.Step();
            Assert.True(InstructionManager.IsEnginePaused);
            game.Press(Buttons.A);
            Assert.IsType<SignIntoLiveScreen>(Assert.Single(GameHarness.Popups(please)));
            game.Press(Buttons.B);
            game.Step();
            Assert.Empty(GameHarness.Popups(please));
            game.Press(Buttons.B);
            Assert.True(GlobalData.Instance.PlayerWantsToQuit);
            // The quit is confirmed through the base Game's private _shouldExit field, read by
            // reflection.
            Assert.True((bool)GameHarness.Get(typeof(Microsoft.Xna.Framework.Game), game, "_shouldExit"));
        }
    }
}
