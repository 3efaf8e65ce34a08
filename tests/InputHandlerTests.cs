/*
 * Checks a separately made InputHandler from end to end: AnyInput, key callbacks on press and on
 * release, removing a callback, and the primary click. Input comes from the harness's keyboard and
 * pad readers and a swapped mouse reader. Each game.Step refreshes the engine's input, and each
 * handler.Activity call then delivers the callbacks for that frame's changes.
 */
using System.Collections.Generic;
using mm.Input;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace mm.Tests
{
    public class InputHandlerTests
    {
        [Fact]
        public void AnyInputHotkeysAndCursorEventsReachTheirCallbacks()
        {
            GameHarness game = GameHarness.AtTitle();
            // A handler of its own, as the game-over screen makes: the title reads the shared one.
            InputHandler handler = new InputHandler();
            // Initialize is called before any key or click is registered on this handler.
            handler.Initialize();
            List<ButtonState> presses = new List<ButtonState>();
            InputHandler.KeypressCallback callback = state => presses.Add(state);
            handler.AddEventKey("G", callback);
            int clicks = 0;
            handler.PrimaryClickCallback += (sender, e) => clicks++;

            game.KeysDown = new[] { Keys.G };
            game.Step();
            // Holding G makes AnyInput true once. The second call in the same frame gives false.
            Assert.True(handler.AnyInput());
            Assert.False(handler.AnyInput());
            handler.Activity();
            game.KeysDown = new Keys[0];
            game.Step();
            handler.Activity();
            // One press and one release of G give the callback Pressed, then Released, one per
            // Activity call.
            Assert.Equal(new[] { ButtonState.Pressed, ButtonState.Released }, presses);

            // Keys that change in the same frame each reach their callback.
            List<ButtonState> others = new List<ButtonState>();
            handler.AddEventKey("H", state => others.Add(state));
            game.KeysDown = new[] { Keys.G };
            game.Step();
            handler.Activity();
            // Going from G to H in one frame delivers both the G release and the H press in a
            // single Activity call.
            game.KeysDown = new[] { Keys.H };
            game.Step();
            handler.Activity();
            Assert.Equal(new[] { ButtonState.Pressed, ButtonState.Released, ButtonState.Pressed, ButtonState.Released }, presses);
            Assert.Equal(new[] { ButtonState.Pressed }, others);
            game.KeysDown = new Keys[0];
            game.Step();

            // The callback is removed by the lowercase name "g", and the count stays at four after
            // G is pressed again. This shows that the key name matches whatever its case.
            handler.RemoveEventKey("g", callback);
            game.Press(Keys.G);
            handler.Activity();
            Assert.Equal(4, presses.Count);

            // The left button is down for one frame and up the next, which the handler counts as
            // exactly one primary click.
            FlatRedBall.Input.InputManager.ReadMouse = () => new MouseState(0, 0, 0, ButtonState.Pressed, ButtonState.Released, ButtonState.Released, ButtonState.Released, ButtonState.Released);
            game.Step();
            handler.Activity();
            FlatRedBall.Input.InputManager.ReadMouse = () => new MouseState();
            game.Step();
            handler.Activity();
            Assert.Equal(1, clicks);
        }
    }
}
