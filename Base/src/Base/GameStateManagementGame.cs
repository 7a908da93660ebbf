using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Highscores2;

namespace Base
{
    /// <summary>
    /// Sample showing how to manage different game states, with transitions
    /// between menu screens, a loading screen, the game itself, and a pause
    /// menu. This main game class is extremely simple: all the interesting
    /// stuff happens in the ScreenManager component.
    /// </summary>
    public class GameStateManagementGame : Game
    {
        GraphicsDeviceManager graphics;
        static bool m_RealMarketPlace=true;

        protected static ScreenManager screenManager;

        /// <summary>
        /// The fps argument is not used here.
        /// </summary>
        public GameStateManagementGame(EFps a_ePhoneFps)
        {
            Content.RootDirectory = "Content";

            // Create the graphics device manager.
            graphics = new GraphicsDeviceManager(this);

            // Requests a 1280x720 back buffer.
            graphics.PreferredBackBufferWidth = 1280;
            graphics.PreferredBackBufferHeight = 720;

            // réglage taux de rafraichissement du Game à 60Hz (en fait, ce réglage est important non pas pour la cadence du jeu, mais pour la vitesse du GameTime passé par les updates, il faut qu'on ait un gameTime constant entre deux updates pour avoir une façon déterministe de gérer ce temps)
            TargetElapsedTime = TimeSpan.FromTicks(166666);

            screenManager = CreateScreenManager(this);

            Components.Add(screenManager);

            // Ajout GamerServicesComponent permet d'accéder par la suite à Guide.ShowSignIn et a tout ce qui est multijoueur
            Components.Add(new GamerServicesComponent(this));

            // Appelé ici car sinon le storage est appelé plusieurs fois
            ExceptionHandler.TRY_CATCH(() => { HighScoresInit(); }, (Exception a_x) => { }, "GameStateManagementGame.HighScoresInit");
        }

        protected virtual ScreenManager CreateScreenManager(Game game)
        {
            return new ScreenManager(this);
        }

        private void HighScoresInit()
        {
            Highscores2.Storage st = AttachStorage(this, false);
            st.HighscoresChanged += new EventHandler(HighscoresChanged);
            st.UserRefusedStorage += new EventHandler(st_UserRefusedStorage);
            st.StartLoading();
        }

        protected virtual Storage AttachStorage(Game a_game, bool a_autosave)
        {
            // Both arguments are ignored, and autosave is always passed as false.
            return Storage.Attach(this, false);
        }

        public static void OnExitingTrialMode(Game a_game)
        {
            // The Network instance acts as a guard, so the network is attached only once however
            // often trial mode is left.
            if (Highscores2.Network.Instance==null)
            {
                // Appelé ici car sinon le réseau est appelé plusieurs fois
                ExceptionHandler.TRY_CATCH(() =>
                {
                    Highscores2.Network nw = NetworkEx.Attach(a_game, screenManager);
                    nw.ShareSomeHighscores();
                    nw.SessionDisconnected += new EventHandler(nw_SessionDisconnected);
                    nw.SessionDisconnected += new EventHandler(ScreenManager.nw_SessionDisconnected);
                    nw.SessionEstablished += new SessionEstablishedHandler(ScreenManager.nw_SessionEstablished);
                    nw.GamerJoined += new GamerEventHandler(ScreenManager.nw_GamerJoined);
                    nw.GamerLeft += new GamerEventHandler(ScreenManager.nw_GamerLeft);
                }, (Exception a_x) => { }, "GameStateManagementGame.OnExitingTrialMode");
                // This line sits outside the try block, so it runs even if attaching the network
                // failed. It assumes Storage.Instance was created by HighScoresInit.
                Storage.Instance.NewOnlineHighscoreFound += new HighscoreEventHandler(ScreenManager.NewOnlineHighscoreFound);
            }
        }

        void st_UserRefusedStorage(object sender, EventArgs e)
        {
        }

        void st_SaveComplete(object sender, EventArgs e)
        {
        }

        void st_NewOnlineHighscoreFound(object sender, HighscoreEventArgs e)
        {
        }

        void st_LoadComplete(object sender, EventArgs e)
        {

        }

        static void nw_GamerLeft(object sender, GamerEventArgs e)
        {
            
        }

        static void nw_GamerJoined(object sender, GamerEventArgs e)
        {
        }

        static void nw_TryingConnection(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Runs when the session disconnects. It shares scores again through the existing Network
        /// instance.
        /// </summary>
        static void nw_SessionDisconnected(object sender, EventArgs e)
        {
            // On envoit nos scores une fois reconnecté au réseau
            Highscores2.Network.Instance.ShareSomeHighscores();

        }

        public void HighscoresChanged(object sender, EventArgs e)
        {
        }

        protected override void Initialize()
        {
            base.Initialize();

            // Gestion du son Base
            BaseAudio.Initialize(Content);
        }

        protected override void OnExiting(Object sender, EventArgs args)
        {
            // Saving is started here so high scores are written before the game exits. This
            // assumes storage was set up in the constructor.
            Highscores2.Storage.Instance.StartSaving();
            base.OnExiting(sender, args);
        }

        /// <summary>
        /// Passing false switches to simulated trial mode, so trial state is read from
        /// SimulateTrialMode instead of the real store.
        /// </summary>
        protected void SetRealMarketPlace(bool a_bool)
        {
            m_RealMarketPlace = a_bool;
            Microsoft.Xna.Framework.GamerServices.Guide.SimulateTrialMode = !a_bool;
        }

        public static bool IsTrialMode()
        {
            if (m_RealMarketPlace)
            {
                return Microsoft.Xna.Framework.GamerServices.Guide.IsTrialMode;
            }
            else
            {
                return Microsoft.Xna.Framework.GamerServices.Guide.SimulateTrialMode;
            }
        }

        /// <summary>
        /// In simulated mode the store is never shown. Leaving trial mode is simulated at once, as
        /// if the player had bought the full version.
        /// </summary>
        public static void ShowMarketplace(PlayerIndex a_playerIndex)
        {
            if (m_RealMarketPlace)
            {
                Microsoft.Xna.Framework.GamerServices.Guide.ShowMarketplace(a_playerIndex);
            }
            else
            {
                Microsoft.Xna.Framework.GamerServices.Guide.SimulateTrialMode = false;
            }
        }

        /// <summary>
        /// This is called when the game should draw itself.
        /// </summary>
        protected override void Draw(GameTime gameTime)
        {
            graphics.GraphicsDevice.Clear(Color.Black);

            // The real drawing happens inside the screen manager component.
            base.Draw(gameTime);
        }





    }
}
