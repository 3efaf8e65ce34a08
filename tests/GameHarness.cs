using System;
using System.Reflection;
using FlatRedBall.Input;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace mm.Tests
{
    /// <summary>
    /// Game1 as the program starts it, stepped frame by frame, with the keyboard and the first
    /// pad handed to the engine stand-in.
    /// </summary>
    public class GameHarness : Game1
    {
        TimeSpan mTotal;

        public Keys[] KeysDown = new Keys[0];
        public Buttons PadButtons;

        public GameHarness()
        {
            InputManager.ReadKeyboard = () => new KeyboardState(KeysDown);
            InputManager.ReadGamePad = index => index == PlayerIndex.One
                ? new GamePadState(new GamePadThumbSticks(), new GamePadTriggers(), new GamePadButtons(PadButtons), new GamePadDPad())
                : GamePadState.Default;
            InputManager.ReadMouse = () => new MouseState();
            RunOneFrame();
        }

        public void Step(float seconds = 1 / 60f)
        {
            TimeSpan elapsed = TimeSpan.FromSeconds(seconds);
            mTotal += elapsed;
            Update(new GameTime(mTotal, elapsed));
        }

        public void Run(float seconds)
        {
            for (float t = 0; t < seconds; t += 1 / 60f)
            {
                Step();
            }
        }

        /// <summary>Steps until the condition holds; fails after the given seconds.</summary>
        public void RunUntil(Func<bool> condition, float seconds)
        {
            for (float t = 0; !condition(); t += 1 / 60f)
            {
                Assert.True(t < seconds, "condition not reached in time");
                Step();
            }
        }

        public void Press(Keys key)
        {
            KeysDown = new[] { key };
            Step();
            KeysDown = new Keys[0];
            Step();
        }

        public void Press(Buttons button)
        {
            PadButtons = button;
            Step();
            PadButtons = 0;
            Step();
        }

        public static mm.Screens.Screen CurrentScreen
        {
            get { return (mm.Screens.Screen)Get(typeof(mm.Screens.ScreenManager), null, "mCurrentScreen"); }
        }

        /// <summary>Reads a field or property that the game keeps to itself.</summary>
        public static object Get(Type type, object instance, string name)
        {
            const BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
            for (Type t = type; t != null; t = t.BaseType)
            {
                FieldInfo field = t.GetField(name, flags);
                if (field != null) return field.GetValue(instance);
                PropertyInfo property = t.GetProperty(name, flags);
                if (property != null) return property.GetValue(instance);
            }
            throw new MissingMemberException(type.Name, name);
        }

        public static object Get(object instance, string name)
        {
            return Get(instance.GetType(), instance, name);
        }
    }
}
