using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.GamerServices;

namespace Base
{
    /// <summary>
    /// Holds the screen stack. Screens update from the top down and draw from the bottom up, and
    /// only the topmost active screen receives input.
    /// </summary>
    public class ScreenManager : DrawableGameComponent
    {
        public ContentManager Content
        {
            get { return content; }
        }
        public SmartSpriteBatch SpriteBatch
        {
            get { return spriteBatch; }
        }
        public SpriteFont Font
        {
            get { return font; }
        }
        public bool TraceEnabled
        {
            get { return traceEnabled; }
            set { traceEnabled = value; }
        }

        public ScreenManager(Game game)
            : base(game)
        {
            content = game.Content;
            // These dates are static, so constructing a manager resets the shared overlay state.
            // DateTime.MinValue means the event has not happened, and the overlay then prints no
            // date.
            m_lastSessionConnectionDate = DateTime.MinValue;
            m_lastSessionDisconnectionDate = DateTime.MinValue;
            m_lastOnlineHighscoreFoundDate = DateTime.MinValue;
            m_currentSessionHost = "";
        }

        public override void Initialize()
        {
            // base.Initialize runs LoadContent, which creates the sprite batch the splash draws
            // with, so it must come first.
            base.Initialize();
            // Set before the splash, so screens added from now on load their content in AddScreen.
            isInitialized = true;

            // The splash is drawn and presented outside the normal Draw pass, then the game loop
            // is blocked while it shows.
            DisplaySplashScreen();

            SplashScreenSleep();

            ForceResourcesToLoad();
        }

        /// <summary>
        /// Blocks the calling thread for 3000 ms. Override this to change the splash wait.
        /// </summary>
        public virtual void SplashScreenSleep()
        {
            System.Threading.Thread.Sleep(3000);
        }

        /// <summary>
        /// Hook for subclasses to load resources while the splash is on screen. It does nothing
        /// here.
        /// </summary>
        public virtual void ForceResourcesToLoad()
        {

        }

        public virtual bool NetworkSessionCreationIsAllowed()
        {
            return true;
        }

        public void DisplaySplashScreen()
        {
            // Render splash screen
            Texture2D splashTexture = content.Load<Texture2D>("textures/frontend/SplashScreenImage");
            Viewport view = GraphicsDevice.Viewport;
            Rectangle frame = new Rectangle(0, 0, view.Width, view.Height);

            SpriteBatch.Begin();
            SpriteBatch.Draw(splashTexture, frame, Color.White);
            SpriteBatch.End();

            // Presents immediately, because the game loop has not drawn a frame yet.
            GraphicsDevice.Present();
        }

        protected override void LoadContent()
        {
            spriteBatch = new SmartSpriteBatch(GraphicsDevice);
            font = content.Load<SpriteFont>("baseFONT");
            blankTexture = content.Load<Texture2D>("blank");

            // Tell each of the screens to load their content.
            foreach (GameScreen screen in screens)
            {
                // Screens added before initialization load here. Later ones load in AddScreen.
                screen.LoadContent();
            }
        }

        protected override void UnloadContent()
        {
            foreach (GameScreen screen in screens)
            {
                screen.UnloadContent();
            }
        }

        public override void Update(GameTime gameTime)
        {
            // Read the keyboard and gamepad.
            input.Update();

            // Make a copy of the master screen list, to avoid confusion if
            // the process of updating one screen adds or removes others.
            screensToUpdate.Clear();

            foreach (GameScreen screen in screens)
                screensToUpdate.Add(screen);

            // An inactive game window counts as another screen having focus, so no screen gets
            // input.
            bool otherScreenHasFocus = !Game.IsActive;
            bool coveredByOtherScreen = false;

            // Loop as long as there are screens waiting to be updated.
            while (screensToUpdate.Count > 0)
            {
                // Pop the topmost screen off the waiting list.
                GameScreen screen = screensToUpdate[screensToUpdate.Count - 1];

                screensToUpdate.RemoveAt(screensToUpdate.Count - 1);

                // Update the screen.
                ExceptionHandler.TRY_CATCH(() =>
                { screen.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen); }
                , (a_x) => { }, "ScreenManager.Update");

                // Only screens transitioning on or active take input or cover lower screens. Other
                // screens still update but are skipped here.
                if (screen.ScreenState == ScreenState.TransitionOn ||
                    screen.ScreenState == ScreenState.Active)
                {
                    // If this is the first active screen we came across,
                    // give it a chance to handle input.
                    if (!otherScreenHasFocus)
                    {
                        screen.HandleInput(input);

                        // After the first eligible screen, no lower screen receives input this
                        // frame.
                        otherScreenHasFocus = true;
                    }

                    // If this is an active non-popup, inform any subsequent
                    // screens that they are covered by it.
                    if (!screen.IsPopup)
                        coveredByOtherScreen = true;
                }
            }

            // Trace screen changes
            if (traceEnabled)
                TraceScreens();
        }



        /// <summary>
        /// Logs a list of the names of all currently active screens.
        /// </summary>
        private void TraceScreens()
        {
            List<string> screenNames = new List<string>();

            foreach (GameScreen screen in screens)
                screenNames.Add(screen.GetType().Name);
        }

        /// <summary>
        /// Tells each screen to draw itself.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            // Drawn in list order, bottom first, so later-added screens paint over earlier ones.
            foreach (GameScreen screen in screens)
            {
                if (screen.ScreenState != ScreenState.Hidden)
                {
                    screen.Draw(gameTime);
                }
            }

            // The overlay draws after every screen, so it sits on top.
            DrawNetworkDebugInfos();
        }

        public void DrawNetworkDebugInfos()
        {
            // Off by default. Set the static flag to show the overlay.
            if (!ms_drawNetworkDebugInfos)
            { return;  }

            spriteBatch.Begin();

            // Lines start at (100, 50) and step 30 pixels down, drawn at half scale.
            float startPointX = 100;
            float startPointY = 50;
            float spaceY = 30;

            bool isNetworkInstance = Highscores2.Network.Instance != null;
            spriteBatch.DrawString(font, "NetworkInstance: " + isNetworkInstance.ToString(), new Vector2(startPointX, startPointY), Color.AntiqueWhite, 0.0f,
                new Vector2(0.0f, 0.0f), 0.5f, SpriteEffects.None, 0.5f);
            startPointY += spaceY;

            string connectionText = "Last session connection date: ";
            if (m_lastSessionConnectionDate != DateTime.MinValue)
            {
                connectionText += m_lastSessionConnectionDate.ToString();
            }
            spriteBatch.DrawString(font, connectionText, new Vector2(startPointX, startPointY), Color.AntiqueWhite, 0.0f,
                new Vector2(0.0f, 0.0f), 0.5f, SpriteEffects.None, 0.5f);
            startPointY += spaceY;

            string disconnectionText = "Last session disconnection date: ";
            if (m_lastSessionDisconnectionDate != DateTime.MinValue)
            {
                disconnectionText += m_lastSessionDisconnectionDate.ToString();
            }
            spriteBatch.DrawString(font, disconnectionText, new Vector2(startPointX, startPointY), Color.AntiqueWhite, 0.0f,
                new Vector2(0.0f, 0.0f), 0.5f, SpriteEffects.None, 0.5f);
            startPointY += spaceY;

            string highscoreFoundText = "Last online highscores found date: ";
            if (m_lastOnlineHighscoreFoundDate != DateTime.MinValue)
            {
                highscoreFoundText += m_lastOnlineHighscoreFoundDate.ToString();
            }
            spriteBatch.DrawString(font, highscoreFoundText, new Vector2(startPointX, startPointY), Color.AntiqueWhite, 0.0f,
                new Vector2(0.0f, 0.0f), 0.5f, SpriteEffects.None, 0.5f);
            startPointY += spaceY;

            spriteBatch.DrawString(font, "Current Session Host: " + m_currentSessionHost, new Vector2(startPointX, startPointY), Color.AntiqueWhite, 0.0f,
                new Vector2(0.0f, 0.0f), 0.5f, SpriteEffects.None, 0.5f);

            string gamertagsText = "";
            // Gamertags are joined with a trailing space. An empty list prints nothing after the
            // label.
            foreach (string gamertag in m_gamerList)
            {
                gamertagsText += gamertag +" " ;
            }
            startPointY += spaceY;
            spriteBatch.DrawString(font, "In this session: " + gamertagsText, new Vector2(startPointX, startPointY), Color.AntiqueWhite, 0.0f,
                new Vector2(0.0f, 0.0f), 0.5f, SpriteEffects.None, 0.5f);

            startPointY += spaceY;
            spriteBatch.DrawString(font, "Current Date: " + DateTime.Now.ToString(), new Vector2(startPointX, startPointY), Color.AntiqueWhite, 0.0f,
                new Vector2(0.0f, 0.0f), 0.5f, SpriteEffects.None, 0.5f);

            startPointY += spaceY;
            spriteBatch.DrawString(font, "Network session creation is allowed: " + NetworkSessionCreationIsAllowed() , new Vector2(startPointX, startPointY), Color.AntiqueWhite, 0.0f,
                new Vector2(0.0f, 0.0f), 0.5f, SpriteEffects.None, 0.5f);

            startPointY += spaceY;
            spriteBatch.DrawString(font, "Session thrown exceptions number: " + ExceptionHandler.GetExceptionsNumber(), new Vector2(startPointX, startPointY), Color.AntiqueWhite, 0.0f,
                new Vector2(0.0f, 0.0f), 0.5f, SpriteEffects.None, 0.5f);

            spriteBatch.End();
        }


        /// <summary>
        /// Adds a new screen to the screen manager.
        /// </summary>
        public void AddScreen(GameScreen screen, PlayerIndex? controllingPlayer)
        {
            // The manager is set before LoadContent, so the screen can reach the shared content,
            // font and sprite batch while loading.
            screen.ControllingPlayer = controllingPlayer;
            screen.ScreenManager = this;
            screen.IsExiting = false;

            // If we have a graphics device, tell the screen to load content.
            if (isInitialized)
            {
                screen.LoadContent();
            }

            // Added last so it becomes the topmost screen: it updates first and draws last.
            screens.Add(screen);
        }

        /// <summary>
        /// Removes a screen from the screen manager. You should normally
        /// use GameScreen.ExitScreen instead of calling this directly, so
        /// the screen can gradually transition off rather than just being
        /// instantly removed.
        /// </summary>
        public void RemoveScreen(GameScreen screen)
        {
            // If we have a graphics device, tell the screen to unload content.
            if (isInitialized)
            {
                screen.UnloadContent();
            }

            screens.Remove(screen);
            // Also removed from this frame's pending list, so a screen removed during Update is
            // not updated later in the same pass.
            screensToUpdate.Remove(screen);
        }

        /// <summary>
        /// Expose an array holding all the screens. We return a copy rather
        /// than the real master list, because screens should only ever be added
        /// or removed using the AddScreen and RemoveScreen methods.
        /// </summary>
        public GameScreen[] GetScreens()
        {
            return screens.ToArray();
        }

        /// <summary>
        /// Helper draws a translucent black fullscreen sprite, used for fading
        /// screens in and out, and for darkening the background behind popups.
        /// </summary>
        public void FadeBackBufferToBlack(int alpha)
        {
            Viewport viewport = GraphicsDevice.Viewport;

            spriteBatch.Begin();

            spriteBatch.Draw(blankTexture,
                             new Rectangle(0, 0, viewport.Width, viewport.Height),
                             new Color(0,0,0,(int)(byte)alpha));

            spriteBatch.End();
        }

        /// <summary>
        /// A default SpriteBatch shared by all the screens. This saves
        /// each screen having to bother creating their own local instance.
        /// </summary>
        private SmartSpriteBatch spriteBatch;

        /// <summary>
        /// A default font shared by all the screens. This saves
        /// each screen having to bother loading their own local copy.
        /// </summary>
        private SpriteFont font;

        private Texture2D blankTexture;


        protected ContentManager content;

        /// <summary>
        /// All the screens that currently exist.
        /// </summary>
        protected List<GameScreen> screens = new List<GameScreen>();

        private List<GameScreen> screensToUpdate = new List<GameScreen>();

        private InputState input = new InputState();

        /// <summary>
        /// True if the screen manager has been initialized.
        /// </summary>
        private bool isInitialized;

        private bool traceEnabled;

        /// <summary>
        /// Overlay state is static, shared by all managers, and written by the session event
        /// handlers below.
        /// </summary>
        public static bool ms_drawNetworkDebugInfos = false;
        static private DateTime m_lastSessionConnectionDate;
        static private DateTime m_lastSessionDisconnectionDate; 
        static private DateTime m_lastOnlineHighscoreFoundDate;
        static private string m_currentSessionHost;
        static private List<string> m_gamerList = new List<string>();

        static public void RefreshGamerList(NetworkSession a_networkSession)
        {
            // Rebuilt from scratch, with local gamers first and then remote ones.
            m_gamerList.Clear();
            foreach (NetworkGamer gamer in a_networkSession.LocalGamers)
            {
                m_gamerList.Add(gamer.Gamertag); 
            }

            foreach (NetworkGamer gamer in a_networkSession.RemoteGamers)
            {
                m_gamerList.Add(gamer.Gamertag);
            }
        }

        static public void nw_SessionEstablished(object sender, Highscores2.SessionEstablishedEventArgs e)
        {
            m_lastSessionConnectionDate = DateTime.Now;
            // The host comes from the new session and is cleared again on disconnect.
            m_currentSessionHost = e.Session.Host.Gamertag;
            RefreshGamerList(e.Session);

        }

        static public void nw_SessionDisconnected(object sender, System.EventArgs e)
        {
            m_lastSessionDisconnectionDate = DateTime.Now;
            m_currentSessionHost = "";
            m_gamerList.Clear();
        }

        static public void nw_GamerLeft(object sender, Highscores2.GamerEventArgs e)
        {
            // Joins and leaves rebuild the whole list from the gamer's session. A gamer with no
            // session leaves the list as it is.
            NetworkGamer gamer = e.Gamer as NetworkGamer;
            if (gamer.Session != null)
            {
                RefreshGamerList(gamer.Session);
            }

            
        }

        static public void nw_GamerJoined(object sender, Highscores2.GamerEventArgs e)
        {
            NetworkGamer gamer = e.Gamer as NetworkGamer;
            if (gamer.Session != null)
            {
                RefreshGamerList(gamer.Session);
            }


        }

        static public void NewOnlineHighscoreFound(object sender, System.EventArgs e)
        {
            m_lastOnlineHighscoreFoundDate = DateTime.Now;
        }
    }
}
