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
        static readonly System.Collections.Generic.List<GameHarness> sAlive = new System.Collections.Generic.List<GameHarness>();

        TimeSpan mTotal;

        public Keys[] KeysDown = new Keys[0];
        public Buttons PadButtons;

        public GameHarness()
        {
            // Each test starts the program afresh: the game's singletons and statics from an
            // earlier test are dropped.
            Set(typeof(mm.Data.GlobalData), "mInstance", null);
            Set(typeof(mm.Input.InputHandler), "instance", null);
            foreach (Type manager in new[] { typeof(mm.Generators.EnemyManager), typeof(mm.Generators.PlatformManager),
                typeof(mm.Generators.ScoreManager), typeof(mm.Generators.SpeedManager),
                typeof(mm.Generators.MusicManager) })
            {
                Set(manager, "mInstance", null);
            }
            Set(typeof(mm.Generators.BackgroundManager), "mBackgroundManager", null);
            Set(typeof(mm.Screens.GameScreen), "GameStarted", false);
            Microsoft.Xna.Framework.GamerServices.Guide.SimulateTrialMode = true;
            InputManager.ReadKeyboard = () => new KeyboardState(KeysDown);
            InputManager.ReadGamePad = index => index == PlayerIndex.One
                ? new GamePadState(new GamePadThumbSticks(), new GamePadTriggers(), new GamePadButtons(PadButtons), new GamePadDPad())
                : GamePadState.Default;
            InputManager.ReadMouse = () => new MouseState();
            RunOneFrame();
            // Games are neither disposed nor collected between tests: MonoGame's audio does not
            // start again after a game shuts it down, and finalizers may not free the window and
            // its graphics off their thread.
            sAlive.Add(this);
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

        /// <summary>The program started and stepped to the game screen's title.</summary>
        public static GameHarness AtTitle()
        {
            GameHarness game = new GameHarness();
            game.RunUntil(() => CurrentScreen is mm.Screens.GameScreen, 15);
            game.Run(0.5f);
            return game;
        }

        /// <summary>A key on the title, stepped until input counts and the world moves, while the
        /// monk still stands on the first platform.</summary>
        public static GameHarness AcceptingInput()
        {
            GameHarness game = AtTitle();
            game.Press(Keys.Q);
            game.RunUntil(() => (bool)Get(Screen, "AcceptInput") && mm.Generators.SpeedManager.Instance.CurrentVelocity < 0, 5);
            return game;
        }

        /// <summary>The next game over starts from the five default high scores.</summary>
        public static void ClearHighScores()
        {
            System.IO.IsolatedStorage.IsolatedStorageFile store = System.IO.IsolatedStorage.IsolatedStorageFile.GetUserStoreForApplication();
            if (store.FileExists("highscores.xml"))
            {
                store.DeleteFile("highscores.xml");
            }
        }

        /// <summary>Drops the monk below the screen and steps one frame.</summary>
        public void FallToDeath()
        {
            Monk.Y = FlatRedBall.SpriteManager.Camera.AbsoluteBottomYEdgeAt(Monk.Z) - 10;
            Step();
        }

        /// <summary>A key on the title, then the camera comes down and the run is under way.</summary>
        public static GameHarness Running()
        {
            GameHarness game = AtTitle();
            game.Press(Keys.Q);
            game.RunUntil(() => mm.Screens.GameScreen.GameStarted, 5);
            return game;
        }

        public static mm.Screens.GameScreen Screen
        {
            get { return (mm.Screens.GameScreen)CurrentScreen; }
        }

        public static mm.Entities.Monk Monk
        {
            get { return (mm.Entities.Monk)Get(Screen, "PlayerEntity"); }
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

        public static void Set(Type type, string name, object value)
        {
            type.GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, value);
        }

        public static object Get(object instance, string name)
        {
            return Get(instance.GetType(), instance, name);
        }

        /// <summary>The popups that a screen has open.</summary>
        public static System.Collections.Generic.List<mm.Screens.Screen> Popups(mm.Screens.Screen screen)
        {
            return (System.Collections.Generic.List<mm.Screens.Screen>)Get(typeof(mm.Screens.Screen), screen, "mPopups");
        }
    }
}
