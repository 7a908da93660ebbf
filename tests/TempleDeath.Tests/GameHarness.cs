using System;
using System.Collections.Generic;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Reflection;
using Base;
using Highscores2;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Xunit;

// One game, one GL context and shared statics at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TempleDeath.Tests
{
    /// <summary>
    /// The real game, but for the splash's three-second wait. Frames are run by MonoGame's own
    /// loop (RunOneFrame); keys are held through the keyboard state MonoGame reads.
    /// </summary>
    public class TestGame : TempleDeathGameStateManagementGame
    {
        private readonly List<Keys> m_keys = new List<Keys>();

        public TestGame()
        {
            // Replaces the key list the window fills, so only the test presses keys.
            typeof(Keyboard).GetMethod("SetKeys", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { m_keys });
        }

        protected override ScreenManager CreateScreenManager(Game game)
        {
            return new TestScreenManager(this);
        }

        public ScreenManager Screens
        {
            get { return screenManager; }
        }

        public GameScreen Top
        {
            get { return screenManager.GetScreens().Last(); }
        }

        /// <summary>
        /// A menu's entries, which it keeps to itself.
        /// </summary>
        public static IList<MenuEntry> Entries(MenuScreen a_menu)
        {
            return (IList<MenuEntry>)typeof(MenuScreen).GetField("m_menuEntries", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(a_menu);
        }

        public static int Selected(MenuScreen a_menu)
        {
            return (int)typeof(MenuScreen).GetField("m_selectedEntry", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(a_menu);
        }

        public T Find<T>() where T : GameScreen
        {
            return screenManager.GetScreens().OfType<T>().LastOrDefault();
        }

        /// <summary>
        /// Starts the game (Initialize, LoadContent) and lets the first screens come on.
        /// </summary>
        public TestGame Start()
        {
            RunOneFrame();
            Frames(40);
            return this;
        }

        public void Frames(int a_count)
        {
            for (int i = 0; i < a_count; i++)
                RunOneFrame();
        }

        /// <summary>
        /// Holds the keys for one frame, releases them, then lets the screens settle.
        /// </summary>
        public void Press(params Keys[] a_keys)
        {
            m_keys.AddRange(a_keys);
            RunOneFrame();
            m_keys.Clear();
            Frames(40);
        }

        /// <summary>
        /// A key held for one frame, then released for one frame.
        /// </summary>
        public void Tap(Keys a_key)
        {
            m_keys.Add(a_key);
            RunOneFrame();
            m_keys.Clear();
            RunOneFrame();
        }

        /// <summary>
        /// Runs frames until the condition holds (frames are not all the same length).
        /// </summary>
        public void Until(Func<bool> a_condition)
        {
            for (int i = 0; i < 600 && !a_condition(); i++)
                RunOneFrame();
            Assert.True(a_condition());
        }

        /// <summary>
        /// Main menu Start the Adventure, the difficulty so many icons to the right, the intro's
        /// Start, then the loaded level, active.
        /// </summary>
        public GameplayScreen StartRun(int a_rightPresses)
        {
            Press(Keys.Enter);
            for (int i = 0; i < a_rightPresses; i++)
                Press(Keys.Right);
            Press(Keys.Enter);
            Assert.IsType<IntroCinematicScreen>(Top);
            Press(Keys.Enter);
            GameplayScreen gameplay = Assert.IsType<GameplayScreen>(Top);
            Until(() => gameplay.ScreenState == ScreenState.Active);
            return gameplay;
        }

        /// <summary>
        /// What an object keeps to itself, declared on its class or a base.
        /// </summary>
        public static T Field<T>(object a_object, string a_name)
        {
            for (Type type = a_object.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(a_name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
                if (field != null)
                    return (T)field.GetValue(a_object);
            }
            throw new MissingFieldException(a_name);
        }

        public void Hold(params Keys[] a_keys)
        {
            m_keys.AddRange(a_keys);
        }

        public void ReleaseAll()
        {
            m_keys.Clear();
        }

        /// <summary>
        /// Leaves the game as the program does, through Game.Exit (OnExiting saves). Game.Run
        /// raises OnExiting (DoExiting) once its loop ends; RunOneFrame never does, so it is
        /// raised here as Run would.
        /// </summary>
        public void ExitAndDispose()
        {
            Exit();
            RunOneFrame();
            typeof(Game).GetMethod("DoExiting", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(this, null);
            Dispose();
        }
    }

    public class TestScreenManager : ScreenManagerTempleDeath
    {
        public TestScreenManager(Game game)
            : base(game)
        {
        }

        public override void SplashScreenSleep()
        {
        }
    }

    /// <summary>
    /// What a test starts from: the first run of the program on a new machine.
    /// </summary>
    public static class Fresh
    {
        public static void Machine()
        {
            using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForApplication())
            {
                foreach (string file in store.GetFileNames("*"))
                    store.DeleteFile(file);
                foreach (string dir in store.GetDirectoryNames("*"))
                {
                    foreach (string file in store.GetFileNames(dir + "/*"))
                        store.DeleteFile(dir + "/" + file);
                    store.DeleteDirectory(dir);
                }
            }
            Program();
        }

        /// <summary>
        /// A new start of the program: the statics a process would begin with.
        /// </summary>
        public static void Program()
        {
            Storage.Instance = null;
            Network.Instance = null;
            Guide.IsTrialMode = true;
            foreach (PlayerIndex index in new[] { PlayerIndex.One, PlayerIndex.Two, PlayerIndex.Three, PlayerIndex.Four })
                SignedInGamer.SignedInGamers.SignIn(index, null);
            ScreenManager.ms_drawNetworkDebugInfos = false;
            ExceptionHandler.StoreExceptionInfos = false;
            // A process starts with the player at full volume (BaseAudio records it as the level of "On").
            Microsoft.Xna.Framework.Media.MediaPlayer.Volume = 1f;
        }
    }
}
