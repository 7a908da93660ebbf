#region Using Statements

using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

#endregion

namespace Base
{
    /// <summary>
    /// The loading screen coordinates transitions between the menu system and the
    /// game itself. Normally one screen will transition off at the same time as
    /// the next screen is transitioning on, but for larger transitions that can
    /// take a longer time to load their data, we want the menu system to be entirely
    /// gone before we start loading the game. This is done as follows:
    /// 
    /// - Tell all the existing screens to transition off.
    /// - Activate a loading screen, which will transition on at the same time.
    /// - The loading screen watches the state of the previous screens.
    /// - When it sees they have finished transitioning off, it activates the real
    ///   next screen, which may take a long time to load its data. The loading
    ///   screen will be the only thing displayed while this load is taking place.
    /// </summary>
    public class LoadingScreen : GameScreen
    {
        private string m_message;
        bool loadingIsSlow;
        bool otherScreensAreGone;

        GameScreen[] screensToLoad;

        ContentManager Content;

        SpriteFont loadingFont;
        string loadingFontName;
                        
        /// <summary>
        /// Private: instances are created only through Load.
        /// </summary>
        private LoadingScreen(ScreenManager screenManager, bool loadingIsSlow,
                              GameScreen[] screensToLoad, string a_message, string a_loadingFontName)
        {
            m_message = a_message;
            loadingFontName = a_loadingFontName;

            this.loadingIsSlow = loadingIsSlow;
            this.screensToLoad = screensToLoad;

            // Only the transition on is set; the screen is removed directly in Update rather than
            // transitioning off.
            TransitionOnTime = TimeSpan.FromSeconds(0.5);
        }


        /// <summary>
        /// Activates the loading screen.
        /// </summary>
        public static void Load(ScreenManager screenManager, bool loadingIsSlow,
                                PlayerIndex? controllingPlayer, string a_message, string a_loadingFontName, 
                                params GameScreen[] screensToLoad)
        {
            // Tell all the current screens to transition off.
            foreach (GameScreen screen in screenManager.GetScreens())
            {
                // Exiting screens stay in the manager until their transition ends; Draw waits for
                // them to be gone.
                screen.ExitScreen();
            }

            // Create and activate the loading screen.
            LoadingScreen loadingScreen = new LoadingScreen(screenManager,
                                                            loadingIsSlow,
                                                            screensToLoad,
                                                            a_message,
                                                            a_loadingFontName);

            // Added after the exit loop, so the loading screen is not itself told to exit.
            screenManager.AddScreen(loadingScreen, controllingPlayer);
        }


        /// <summary>
        /// Load content
        /// </summary>
        public override void LoadContent()
        {
            base.LoadContent();

            // A private ContentManager, so the loading font is released with this screen instead
            // of staying in the game's shared content.
            if (Content == null)
            {
                Content = new ContentManager(ScreenManager.Game.Services, "Content");
            }
            loadingFont = Content.Load<SpriteFont>(loadingFontName);
        }


        /// <summary>
        /// Unload content
        /// </summary>
        public override void UnloadContent()
        {
            // Unloads everything this screen's ContentManager loaded.
            Content.Unload();
        }


        /// <summary>
        /// Update method
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus,
                                                       bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            // If all the previous screens have finished transitioning
            // off, it is time to actually perform the load.
            if (otherScreensAreGone)
            {
                // Screens are added in array order; null entries are skipped, so callers may pass
                // them.
                foreach (GameScreen screen in screensToLoad)
                {
                    if (screen != null)
                    {
                        ScreenManager.AddScreen(screen, ControllingPlayer);
                    }
                }

                // Removed only after the target screens are added, so the manager is never left
                // without this screen or its replacements.
                ScreenManager.RemoveScreen(this);

                // Once the load has finished, we use ResetElapsedTime to tell
                // the  game timing mechanism that we have just finished a very
                // long frame, and that it should not try to catch up.
                ScreenManager.Game.ResetElapsedTime();
            }
        }


        /// <summary>
        /// Draw method
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            // If we are the only active screen, that means all the previous screens
            // must have finished transitioning off. We check for this in the Draw
            // method, rather than in Update, because it isn't enough just for the
            // screens to be gone: in order for the transition to look good we must
            // have actually drawn a frame without them before we perform the load.
            if ((ScreenState == ScreenState.Active) &&
                (ScreenManager.GetScreens().Length == 1))
            {
                // A length of 1 means this screen is the only one left. The flag is acted on in
                // the next Update, after this frame has been drawn.
                otherScreensAreGone = true;
            }

            // The gameplay screen takes a while to load, so we display a loading
            // message while that is going on, but the menus load very quickly, and
            // it would look silly if we flashed this up for just a fraction of a
            // second while returning from the game to the menus. This parameter
            // tells us how long the loading is going to take, so we know whether
            // to bother drawing the message.
            if (loadingIsSlow)
            {
                // Fast loads draw nothing, so the screen stays blank for its short life.
                SmartSpriteBatch spriteBatch = ScreenManager.SpriteBatch;

                string message = m_message;

                // Center the text in the viewport.
                Vector2 viewportSize = new Vector2(Helper.DefaultResolutionWidth, Helper.DefaultResolutionHeight);
                // Centered in the fixed 1280x720 layout, e.g. text measuring 300x40 is drawn at
                // (490, 340).
                Vector2 textSize = loadingFont.MeasureString(message);
                Vector2 textPosition = (viewportSize - textSize) / 2;

                // Draw the text.
                Color color = new Color(255, 255, 255, (int)TransitionAlpha);

                spriteBatch.Begin();

                // Drawn at scale 1, with no rotation and a zero origin.
                spriteBatch.ScaledDrawString(loadingFont, message, textPosition, color, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0f);

                spriteBatch.End();
            }
        }
    }
}
