// Stand-in for the FlatRedBall engine (not rebuilt): keyboard, gamepads and the cursor, read from
// MonoGame's devices once a frame. The Read* delegates are the one place the states come from, so
// a test can hand in its own.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace FlatRedBall.Input
{
    public static class InputManager
    {
        public static Func<KeyboardState> ReadKeyboard = Microsoft.Xna.Framework.Input.Keyboard.GetState;
        public static Func<PlayerIndex, GamePadState> ReadGamePad = index => GamePad.GetState(index);
        public static Func<MouseState> ReadMouse = Mouse.GetState;

        internal static int mFrame;

        public static Keyboard Keyboard { get; } = new Keyboard();

        public static Xbox360GamePad[] Xbox360GamePads { get; } =
        {
            new Xbox360GamePad(PlayerIndex.One), new Xbox360GamePad(PlayerIndex.Two),
            new Xbox360GamePad(PlayerIndex.Three), new Xbox360GamePad(PlayerIndex.Four)
        };

        /// <summary>What was pushed or typed this frame no longer counts.</summary>
        public static void ClearAllInput()
        {
            Keyboard.Clear();
            foreach (Xbox360GamePad gamePad in Xbox360GamePads)
            {
                gamePad.Clear();
            }
        }

        internal static void Update()
        {
            mFrame++;
            Keyboard.Update(ReadKeyboard());
            foreach (Xbox360GamePad gamePad in Xbox360GamePads)
            {
                gamePad.Update(ReadGamePad(gamePad.mIndex));
            }
            Gui.GuiManager.Cursor.Update(ReadMouse());
        }
    }

    public class Keyboard
    {
        const double RepeatDelay = 0.5;
        const double RepeatInterval = 0.05;

        KeyboardState mLast;
        KeyboardState mCurrent;
        readonly Dictionary<Keys, double> mNextRepeat = new Dictionary<Keys, double>();
        readonly HashSet<Keys> mRepeated = new HashSet<Keys>();
        string mTyped = "";

        internal void Update(KeyboardState state)
        {
            mLast = mCurrent;
            mCurrent = state;
            mRepeated.Clear();
            double now = TimeManager.CurrentTime;
            foreach (Keys key in mCurrent.GetPressedKeys())
            {
                if (KeyPushed(key))
                {
                    mNextRepeat[key] = now + RepeatDelay;
                }
                else if (mNextRepeat.ContainsKey(key) && now >= mNextRepeat[key])
                {
                    mRepeated.Add(key);
                    mNextRepeat[key] = now + RepeatInterval;
                }
            }
            mTyped = "";
            bool shift = mCurrent.IsKeyDown(Keys.LeftShift) || mCurrent.IsKeyDown(Keys.RightShift);
            foreach (Keys key in mCurrent.GetPressedKeys())
            {
                if (KeyTyped(key))
                {
                    mTyped += Character(key, shift);
                }
            }
        }

        /// <summary>
        /// Only letters, digits and the space make a character in this stub, and shift changes
        /// letters only; FlatRedBall's typed string also takes punctuation and shifted symbols.
        /// </summary>
        static string Character(Keys key, bool shift)
        {
            if (key >= Keys.A && key <= Keys.Z)
            {
                string letter = key.ToString();
                return shift ? letter : letter.ToLowerInvariant();
            }
            if (key >= Keys.D0 && key <= Keys.D9)
            {
                return ((int)(key - Keys.D0)).ToString();
            }
            if (key >= Keys.NumPad0 && key <= Keys.NumPad9)
            {
                return ((int)(key - Keys.NumPad0)).ToString();
            }
            return key == Keys.Space ? " " : "";
        }

        internal void Clear()
        {
            mLast = mCurrent;
            mRepeated.Clear();
            mTyped = "";
        }

        public bool KeyDown(Keys key) { return mCurrent.IsKeyDown(key); }

        public bool KeyPushed(Keys key) { return mCurrent.IsKeyDown(key) && mLast.IsKeyUp(key); }

        public bool KeyReleased(Keys key) { return mCurrent.IsKeyUp(key) && mLast.IsKeyDown(key); }

        /// <summary>Pushed this frame, or held long enough to repeat.</summary>
        public bool KeyTyped(Keys key) { return KeyPushed(key) || mRepeated.Contains(key); }

        public string GetStringTyped() { return mTyped; }
    }

    public class Xbox360GamePad
    {
        /// <summary>
        /// This stub has only these five buttons; FlatRedBall's gamepad also has back, shoulder and
        /// directional-pad buttons, among others.
        /// </summary>
        public enum Button
        {
            A,
            B,
            X,
            Y,
            Start
        }

        internal readonly PlayerIndex mIndex;
        GamePadState mLast;
        GamePadState mCurrent;
        readonly Dictionary<Button, int> mIgnoredUntilFrame = new Dictionary<Button, int>();

        internal Xbox360GamePad(PlayerIndex index)
        {
            mIndex = index;
        }

        public bool IsConnected { get { return mCurrent.IsConnected; } }

        internal void Update(GamePadState state)
        {
            mLast = mCurrent;
            mCurrent = state;
        }

        internal void Clear()
        {
            mLast = mCurrent;
        }

        static Buttons ToButtons(Button button)
        {
            switch (button)
            {
                case Button.A: return Buttons.A;
                case Button.B: return Buttons.B;
                case Button.X: return Buttons.X;
                case Button.Y: return Buttons.Y;
                default: return Buttons.Start;
            }
        }

        bool Ignored(Button button)
        {
            int until;
            return mIgnoredUntilFrame.TryGetValue(button, out until) && InputManager.mFrame <= until;
        }

        public bool ButtonDown(Button button)
        {
            return !Ignored(button) && mCurrent.IsButtonDown(ToButtons(button));
        }

        public bool ButtonPushed(Button button)
        {
            return ButtonDown(button) && mLast.IsButtonUp(ToButtons(button));
        }

        public bool ButtonReleased(Button button)
        {
            return !Ignored(button) && mCurrent.IsButtonUp(ToButtons(button)) && mLast.IsButtonDown(ToButtons(button));
        }

        /// <summary>
        /// Only the five buttons of the enum above are checked, so in this stub any other pushed
        /// button never counts.
        /// </summary>
        public bool AnyButtonPushed()
        {
            foreach (Button button in Enum.GetValues(typeof(Button)))
            {
                if (ButtonPushed(button))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>The button reads as up for the rest of this frame and the next.</summary>
        public void IgnoreButtonForOneFrame(Button button)
        {
            mIgnoredUntilFrame[button] = InputManager.mFrame + 1;
        }
    }
}

namespace FlatRedBall.Gui
{
    public class Cursor
    {
        MouseState mLast;

        public bool PrimaryPush, PrimaryDown, PrimaryClick;
        public bool SecondaryPush, SecondaryDown, SecondaryClick;
        public bool MiddlePush, MiddleDown, MiddleClick;

        internal void Update(MouseState state)
        {
            Read(state.LeftButton, mLast.LeftButton, out PrimaryPush, out PrimaryDown, out PrimaryClick);
            Read(state.RightButton, mLast.RightButton, out SecondaryPush, out SecondaryDown, out SecondaryClick);
            Read(state.MiddleButton, mLast.MiddleButton, out MiddlePush, out MiddleDown, out MiddleClick);
            mLast = state;
        }

        static void Read(ButtonState now, ButtonState last, out bool push, out bool down, out bool click)
        {
            down = now == ButtonState.Pressed;
            push = down && last == ButtonState.Released;
            click = !down && last == ButtonState.Pressed;
        }
    }

    public static class GuiManager
    {
        public static Cursor Cursor { get; } = new Cursor();
        public static bool DrawCursorEvenIfThereIsNoUI;
    }
}
