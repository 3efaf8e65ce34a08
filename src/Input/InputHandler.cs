/*
 * Keeps one shared InputHandler that turns per-frame keyboard and cursor state into callbacks and
 * events, and reports whether any tracked key was typed. Callers bind single-letter hotkeys with
 * AddEventKey and subscribe to the cursor and scroll events. AddEventKey maps the text to a key
 * through TranslateHotkeyToKey and stores one combined delegate per key. Activity must then run
 * once per frame to dispatch everything. Initialize fills the letter, digit and extra-key tables
 * that AnyInput reads, so it must run before AnyInput can return true. Scroll changes come from
 * comparing the XNA mouse state with the one kept from the previous Activity call.
 */
#region Using Statements

using System;
using System.Collections.Generic;
using FlatRedBall.Gui;
using Microsoft.Xna.Framework.Input;
using FlatRedBall;
using FlatRedBall.Input;
using ButtonState = Microsoft.Xna.Framework.Input.ButtonState;

#endregion

namespace mm.Input
{
    /// <summary>
    /// Instance hands out one lazily created handler; a handler built separately with the default
    /// constructor keeps its own bindings and its own remembered mouse state.
    /// </summary>
    public class InputHandler
    {
        #region Fields

        /// <summary>
        /// One entry per key, whose value is a multicast delegate combining every callback bound to
        /// that key; after the last callback is removed the entry stays with a null value, which
        /// Activity skips.
        /// </summary>
        private Dictionary<Keys, KeypressCallback> keyBindings =
            new Dictionary<Keys, KeypressCallback>();

        /// <summary>
        /// Maps a single typed character to its key, letters in both cases; AnyInput looks up the
        /// string typed this frame here, and the table stays empty until Initialize runs.
        /// </summary>
        private Dictionary<string, Keys> mAlphaNumericKeys =
            new Dictionary<string, Keys>();

        private Dictionary<string, Keys> mSymbols =
            new Dictionary<string, Keys>();

        /// <summary>
        /// Besides true modifiers this list holds Space, arrows, Enter, editing keys and
        /// punctuation; a typed key from any of them makes AnyInput count input.
        /// </summary>
        private List<Keys> mModifierKeys = new List<Keys>();

        /// <summary>
        /// Mouse state from the previous Activity call, first captured when the instance is
        /// constructed; each scroll delta is measured against it.
        /// </summary>
        private MouseState mStateOld = Mouse.GetState();

        /// <summary>
        /// Minimum gap, in seconds, between two true results of AnyInput.
        /// </summary>
        private float DelayInputTime = 0.1f;

        /// <summary>
        /// Time of the last call in which AnyInput returned true, compared through
        /// TimeManager.SecondsSince; it is only written when input is accepted.
        /// </summary>
        private float DelayInput = 0;

        private bool mIsInitialized = false;

        private static InputHandler instance;

        #endregion

        #region Properties

        /// <summary>
        /// Creates the shared handler on the first read and returns that same object afterwards;
        /// Initialize is not called here, so callers still need to run it.
        /// </summary>
        public static InputHandler Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new InputHandler();
                }

                return instance;
            }
        }

        public static string InputEnabled { get; set; }

        /// <summary>
        /// Returns the live dictionary, not a copy, so entries added or removed through it change
        /// what AnyInput accepts.
        /// </summary>
        public Dictionary<string, Keys> AlphaNumericKeys
        {
            get { return mAlphaNumericKeys; }
        }

        /// <summary>
        /// Also the live list; changes made through it affect the next AnyInput call.
        /// </summary>
        public List<Keys> ModifierKeys
        {
            get { return mModifierKeys; }
        }

        #endregion

        #region Delegates

        /// <summary>
        /// Called with Pressed in the frame a bound key is pushed and with Released in the frame it
        /// is released.
        /// </summary>
        public delegate void KeypressCallback(ButtonState buttonState);

        public delegate void ScrollEventHandler(object sender, ScrollWheelEventArgs e);

        #endregion

        #region events

        #region cursor Events

        /// <summary>
        /// Each cursor event has a public On method that raises it only when it has subscribers;
        /// Activity itself raises these events directly from GuiManager.Cursor's flags.
        /// </summary>
        public event System.EventHandler PrimaryPushCallback;

        public void OnPrimaryPush(EventArgs e)
        {
            if (PrimaryPushCallback != null)
            {
                PrimaryPushCallback(this, e);
            }
        }

        public event System.EventHandler PrimaryDownCallback;

        public void OnPrimaryDown(EventArgs e)
        {
            if (PrimaryDownCallback != null)
            {
                PrimaryDownCallback(this, e);
            }
        }

        public event System.EventHandler PrimaryClickCallback;

        public void OnPrimaryClick(EventArgs e)
        {
            if (PrimaryClickCallback != null)
            {
                PrimaryClickCallback(this, e);
            }
        }

        public event System.EventHandler SecondaryPushCallback;

        public void OnSecondaryPush(EventArgs e)
        {
            if (SecondaryPushCallback != null)
            {
                SecondaryPushCallback(this, e);
            }
        }

        public event System.EventHandler SecondaryDownCallback;

        public void OnSecondaryDown(EventArgs e)
        {
            if (SecondaryDownCallback != null)
            {
                SecondaryDownCallback(this, e);
            }
        }

        public event System.EventHandler SecondaryClickCallback;

        public void OnSecondaryClick(EventArgs e)
        {
            if (SecondaryClickCallback != null)
            {
                SecondaryClickCallback(this, e);
            }
        }

        public event System.EventHandler MiddlePushCallback;

        public void OnMiddlePush(EventArgs e)
        {
            if (MiddlePushCallback != null)
            {
                MiddlePushCallback(this, e);
            }
        }

        public event System.EventHandler MiddleDownCallback;

        public void OnMiddleDown(EventArgs e)
        {
            if (MiddleDownCallback != null)
            {
                MiddleDownCallback(this, e);
            }
        }

        public event System.EventHandler MiddleClickCallback;

        public void OnMiddleClick(EventArgs e)
        {
            if (MiddleClickCallback != null)
            {
                MiddleClickCallback(this, e);
            }
        }

        /// <summary>
        /// Raised once per Activity call in which the wheel total changed, carrying the signed
        /// change.
        /// </summary>
        public event ScrollEventHandler CursorScrollCallback;

        public void OnCursorScroll(ScrollWheelEventArgs e)
        {
            if (CursorScrollCallback != null)
            {
                CursorScrollCallback(this, e);
            }
        }

        #endregion

        #endregion

        /// <summary>
        /// Fills the lookup tables once; the flag turns repeat calls into no-ops, which matters
        /// because Dictionary.Add throws on a key that is already present.
        /// </summary>
        public void Initialize()
        {
            if (mIsInitialized == false)
            {

                // Add support for all Alphanumeric keys.
                // A - Z.
                mAlphaNumericKeys.Add("a", Keys.A);
                mAlphaNumericKeys.Add("A", Keys.A);
                mAlphaNumericKeys.Add("b", Keys.B);
                mAlphaNumericKeys.Add("B", Keys.B);
                mAlphaNumericKeys.Add("c", Keys.C);
                mAlphaNumericKeys.Add("C", Keys.C);
                mAlphaNumericKeys.Add("d", Keys.D);
                mAlphaNumericKeys.Add("D", Keys.D);
                mAlphaNumericKeys.Add("e", Keys.E);
                mAlphaNumericKeys.Add("E", Keys.E);
                mAlphaNumericKeys.Add("f", Keys.F);
                mAlphaNumericKeys.Add("F", Keys.F);
                mAlphaNumericKeys.Add("g", Keys.G);
                mAlphaNumericKeys.Add("G", Keys.G);
                mAlphaNumericKeys.Add("h", Keys.H);
                mAlphaNumericKeys.Add("H", Keys.H);
                mAlphaNumericKeys.Add("i", Keys.I);
                mAlphaNumericKeys.Add("I", Keys.I);
                mAlphaNumericKeys.Add("j", Keys.J);
                mAlphaNumericKeys.Add("J", Keys.J);
                mAlphaNumericKeys.Add("k", Keys.K);
                mAlphaNumericKeys.Add("K", Keys.K);
                mAlphaNumericKeys.Add("l", Keys.L);
                mAlphaNumericKeys.Add("L", Keys.L);
                mAlphaNumericKeys.Add("m", Keys.M);
                mAlphaNumericKeys.Add("M", Keys.M);
                mAlphaNumericKeys.Add("n", Keys.N);
                mAlphaNumericKeys.Add("N", Keys.N);
                mAlphaNumericKeys.Add("o", Keys.O);
                mAlphaNumericKeys.Add("O", Keys.O);
                mAlphaNumericKeys.Add("p", Keys.P);
                mAlphaNumericKeys.Add("P", Keys.P);
                mAlphaNumericKeys.Add("q", Keys.Q);
                mAlphaNumericKeys.Add("Q", Keys.Q);
                mAlphaNumericKeys.Add("r", Keys.R);
                mAlphaNumericKeys.Add("R", Keys.R);
                mAlphaNumericKeys.Add("s", Keys.S);
                mAlphaNumericKeys.Add("S", Keys.S);
                mAlphaNumericKeys.Add("t", Keys.T);
                mAlphaNumericKeys.Add("T", Keys.T);
                mAlphaNumericKeys.Add("u", Keys.U);
                mAlphaNumericKeys.Add("U", Keys.U);
                mAlphaNumericKeys.Add("v", Keys.V);
                mAlphaNumericKeys.Add("V", Keys.V);
                mAlphaNumericKeys.Add("w", Keys.W);
                mAlphaNumericKeys.Add("W", Keys.W);
                mAlphaNumericKeys.Add("x", Keys.X);
                mAlphaNumericKeys.Add("X", Keys.X);
                mAlphaNumericKeys.Add("y", Keys.Y);
                mAlphaNumericKeys.Add("Y", Keys.Y);
                mAlphaNumericKeys.Add("z", Keys.Z);
                mAlphaNumericKeys.Add("Z", Keys.Z);
                // 0 - 9.
                mAlphaNumericKeys.Add("0", Keys.D0);
                mAlphaNumericKeys.Add("1", Keys.D1);
                mAlphaNumericKeys.Add("2", Keys.D2);
                mAlphaNumericKeys.Add("3", Keys.D3);
                mAlphaNumericKeys.Add("4", Keys.D4);
                mAlphaNumericKeys.Add("5", Keys.D5);
                mAlphaNumericKeys.Add("6", Keys.D6);
                mAlphaNumericKeys.Add("7", Keys.D7);
                mAlphaNumericKeys.Add("8", Keys.D8);
                mAlphaNumericKeys.Add("9", Keys.D9);

                // Add support for all Symbols and modifers.

                mModifierKeys.Add(Keys.Space);
                mModifierKeys.Add(Keys.LeftAlt);
                mModifierKeys.Add(Keys.RightAlt);
                mModifierKeys.Add(Keys.LeftControl);
                mModifierKeys.Add(Keys.RightControl);
                mModifierKeys.Add(Keys.LeftShift);
                mModifierKeys.Add(Keys.RightShift);
                mModifierKeys.Add(Keys.LeftWindows);
                mModifierKeys.Add(Keys.CapsLock);
                mModifierKeys.Add(Keys.Tab);
                mModifierKeys.Add(Keys.Delete);
                mModifierKeys.Add(Keys.Home);
                mModifierKeys.Add(Keys.PrintScreen);
                mModifierKeys.Add(Keys.PageUp);
                mModifierKeys.Add(Keys.PageDown);
                mModifierKeys.Add(Keys.End);
                mModifierKeys.Add(Keys.Insert);
                mModifierKeys.Add(Keys.Escape);
                mModifierKeys.Add(Keys.Subtract);
                mModifierKeys.Add(Keys.Add);
                mModifierKeys.Add(Keys.OemOpenBrackets);
                mModifierKeys.Add(Keys.OemCloseBrackets);
                mModifierKeys.Add(Keys.OemBackslash);
                mModifierKeys.Add(Keys.OemComma);
                mModifierKeys.Add(Keys.OemSemicolon);
                mModifierKeys.Add(Keys.OemTilde);
                mModifierKeys.Add(Keys.OemQuotes);
                mModifierKeys.Add(Keys.OemQuestion);
                mModifierKeys.Add(Keys.OemPeriod);
                mModifierKeys.Add(Keys.OemPipe);
                mModifierKeys.Add(Keys.Back);
                mModifierKeys.Add(Keys.OemMinus);
                mModifierKeys.Add(Keys.OemPlus);
                mModifierKeys.Add(Keys.Enter);
                mModifierKeys.Add(Keys.Up);
                mModifierKeys.Add(Keys.Left);
                mModifierKeys.Add(Keys.Right);
                mModifierKeys.Add(Keys.Down);

                mIsInitialized = true;
            }
        }

        /// <summary>
        /// Binds a callback to a single-letter hotkey, case ignored; binding the same letter again
        /// chains the callbacks so each of them runs, in the order added, and unsupported text
        /// throws before anything is stored.
        /// </summary>
        public void AddEventKey(string hotkey, KeypressCallback keypressCallback)
        {
            var key = TranslateHotkeyToKey(hotkey);

            if (!keyBindings.ContainsKey(key))
            {
                keyBindings.Add(key, keypressCallback);
            }
            else
            {
                keyBindings[key] += keypressCallback;
            }
        }

        /// <summary>
        /// Detaches one callback but keeps the key's entry even when its delegate becomes null; a
        /// hotkey that was never bound makes the dictionary indexer throw KeyNotFoundException.
        /// </summary>
        public void RemoveEventKey(string hotkey, KeypressCallback keypressCallback)
        {
            var key = TranslateHotkeyToKey(hotkey);

            keyBindings[key] -= keypressCallback;
        }

        /// <summary>
        /// Lowercases first, so "Q" and "q" both give Keys.Q; only the 26 letters are accepted, any
        /// other text including digits throws, and a null string fails at ToLower with
        /// NullReferenceException.
        /// </summary>
        public Keys TranslateHotkeyToKey(string hotkey)
        {
            hotkey = hotkey.ToLower();

            switch (hotkey)
            {
                case "a":
                    return Keys.A;
                case "b":
                    return Keys.B;
                case "c":
                    return Keys.C;
                case "d":
                    return Keys.D;
                case "e":
                    return Keys.E;
                case "f":
                    return Keys.F;
                case "g":
                    return Keys.G;
                case "h":
                    return Keys.H;
                case "i":
                    return Keys.I;
                case "j":
                    return Keys.J;
                case "k":
                    return Keys.K;
                case "l":
                    return Keys.L;
                case "m":
                    return Keys.M;
                case "n":
                    return Keys.N;
                case "o":
                    return Keys.O;
                case "p":
                    return Keys.P;
                case "q":
                    return Keys.Q;
                case "r":
                    return Keys.R;
                case "s":
                    return Keys.S;
                case "t":
                    return Keys.T;
                case "u":
                    return Keys.U;
                case "v":
                    return Keys.V;
                case "w":
                    return Keys.W;
                case "x":
                    return Keys.X;
                case "y":
                    return Keys.Y;
                case "z":
                    return Keys.Z;
                default:
                    throw new Exception("Specified Hotkey is not supported.");
            }
        }

        /*
         * This activity should be called every frame.
         * It handles all activity of the input handler such as:
         * Calling event handlers.
         * Polling for information updates.
         */

        public void Activity()
        {
            // Poll Keyboard
            // A copy is walked, so a callback may bind or unbind keys.
            foreach (var boundKey in new List<KeyValuePair<Keys, KeypressCallback>>(keyBindings))
            {
                // Every bound key that is released or pushed this frame gets its callback.
                // Release is checked before push for each key.
                if (InputManager.Keyboard.KeyReleased(boundKey.Key) && boundKey.Value != null)
                {
                    boundKey.Value(ButtonState.Released);
                }
                else if (InputManager.Keyboard.KeyPushed(boundKey.Key) && boundKey.Value != null)
                {
                    boundKey.Value(ButtonState.Pressed);
                }
            }

            // The cursor flags are tested independently, so several of these events can fire in
            // one frame, in the order primary, secondary, middle, and all after the keyboard
            // callbacks.
            if (GuiManager.Cursor.PrimaryPush)
            {
                var e = new EventArgs();
                if (PrimaryPushCallback != null)
                {
                    PrimaryPushCallback(this, e);
                }
            }

            if (GuiManager.Cursor.PrimaryDown)
            {
                var e = new EventArgs();
                if (PrimaryDownCallback != null)
                {
                    PrimaryDownCallback(this, e);
                }
            }

            if (GuiManager.Cursor.PrimaryClick)
            {
                var e = new EventArgs();
                if (PrimaryClickCallback != null)
                {
                    PrimaryClickCallback(this, e);
                }
            }

            if (GuiManager.Cursor.SecondaryPush)
            {
                var e = new EventArgs();
                if (SecondaryPushCallback != null)
                {
                    SecondaryPushCallback(this, e);
                }
            }

            if (GuiManager.Cursor.SecondaryDown)
            {
                var e = new EventArgs();
                if (SecondaryDownCallback != null)
                {
                    SecondaryDownCallback(this, e);
                }
            }

            if (GuiManager.Cursor.SecondaryClick)
            {
                var e = new EventArgs();
                if (SecondaryClickCallback != null)
                {
                    SecondaryClickCallback(this, e);
                }
            }

            if (GuiManager.Cursor.MiddlePush)
            {
                var e = new EventArgs();
                if (MiddlePushCallback != null)
                {
                    MiddlePushCallback(this, e);
                }
            }

            if (GuiManager.Cursor.MiddleDown)
            {
                var e = new EventArgs();
                if (MiddleDownCallback != null)
                {
                    MiddleDownCallback(this, e);
                }
            }

            if (GuiManager.Cursor.MiddleClick)
            {
                var e = new EventArgs();
                if (MiddleClickCallback != null)
                {
                    MiddleClickCallback(this, e);
                }
            }

            // Poll Mouse XNA's interface is better, but FlatRedBall hides scrollwheel
            var mState = Mouse.GetState();

            // ScrollWheelValue is a running total, so only the difference matters: a reading of
            // 360 after 240 raises one event with delta 120, a reading of 240 after 360 gives
            // -120, and an unchanged total raises nothing.
            if (mState.ScrollWheelValue != mStateOld.ScrollWheelValue)
            {
                var ScrollWheelArgs = new ScrollWheelEventArgs();

                // Because mStateOld is replaced on every call, each delta covers only the time
                // since the previous Activity; a gap between calls arrives as one larger delta.
                ScrollWheelArgs.ScrollWheelDelta = mState.ScrollWheelValue - mStateOld.ScrollWheelValue;
                this.OnCursorScroll(ScrollWheelArgs);
            }

            // Update the state.
            mStateOld = mState;
        }

        /// <summary>
        /// Reports whether any tracked key was typed, throttled so that after a true result it
        /// returns false for the next DelayInputTime seconds whatever is pressed. Example: true at
        /// 5.00 s, so a call at 5.06 s gives false without reading the keyboard, while at 5.12 s
        /// the keys are checked again; a false result leaves the timer untouched.
        /// </summary>
        public bool AnyInput()
        {
            if (TimeManager.SecondsSince(DelayInput) > DelayInputTime)
            {
                bool typed = false;

                // The typed string is looked up whole and the table holds single characters only,
                // so a frame with no text or with two characters typed does not count through this
                // test; the matching key must also report KeyTyped.
                if (mAlphaNumericKeys.ContainsKey(InputManager.Keyboard.GetStringTyped()) &&
                     InputManager.Keyboard.KeyTyped(mAlphaNumericKeys[InputManager.Keyboard.GetStringTyped()]))
                {
                    typed = true;
                }

                // Each listed key is checked, and one typed key is enough to count as input.
                foreach (Keys key in mModifierKeys)
                {
                    if (InputManager.Keyboard.KeyTyped(key))
                    {
                        typed = true;
                    }
                }

                if (typed)
                {
                    // Starts the cooldown from the moment this input was accepted.
                    DelayInput = (float)TimeManager.CurrentTime;
                    return true;
                }
            }

            return false;
        }
    }
}
