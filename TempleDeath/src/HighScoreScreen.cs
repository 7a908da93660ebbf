using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using Base;
using Highscores2;

namespace TempleDeath
{
    /// <summary>
    /// This screen displays a single chosen high score table using the Highscores library.
    /// This screen should be followed by a Highscore input dialog if the user managed to achieve a high score 
    /// </summary>
    public class HighScoreScreen : SingleControlScreen
    {
        #region Constants
        /// <summary>
        /// Indexed by (int)m_gamerLevel in LoadContent, so the order must follow the EGamerLevel
        /// values: easy, medium, hard.
        /// </summary>
        static string[] m_DifficultyLevelTexture = {
            "textures/backgrounds/nearestBackground_EASY",
            "textures/backgrounds/nearestBackground_MED",
            "textures/backgrounds/nearestBackground_HARD" };

        // The time between high score refreshed (in case we don't receive the refresh notification)
        private const double mc_countdownTime = 30000; // 30 seconds
        #endregion

        #region Variables

        private EGamerLevel m_gamerLevel;
        private PlayerIndex m_playerIndex;
        private EDifficultyMenuScreen m_scoreMode;
        Texture2D backgroundTexture;
        Texture2D DifficultyLevelTexture;

        // Time human must wait until high scores can be refreshed
        private double m_highscoresRefreshTimeMs;
        #endregion

        #region Initialization

        public HighScoreScreen(PlayerIndex a_playerIndex, EGamerLevel a_gamerLevel, EDifficultyMenuScreen a_scoreMode)
        {
            m_playerIndex = a_playerIndex;
            m_gamerLevel = a_gamerLevel;
            m_scoreMode = a_scoreMode;
            // Can high scores be refreshed ?
            m_highscoresRefreshTimeMs = 0;

            // If we display online scores, then we don't have to click on OK each time we update our internal data.
            if (m_scoreMode == EDifficultyMenuScreen.OnlineScores)
            {
                // The handler is detached in UnloadContent under the same OnlineScores test; both
                // conditions must stay identical or a subscription is left behind.
                Storage.Instance.NewOnlineHighscoreFound +=new HighscoreEventHandler(NewOnlineHighscoreFound);
            }




        }

        
        /// <summary>
        /// If we get this notification, it means that a new online high score has been received, 
        /// so we can refresh our displays, but we cannot do it too often !
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void NewOnlineHighscoreFound(object sender, EventArgs e)
        {
            // A notification that arrives while a countdown is running is ignored, so at most one
            // refresh is armed at a time.
            if (m_highscoresRefreshTimeMs <= 0)
            {
                // Reset the refresh counter until next one
                m_highscoresRefreshTimeMs = mc_countdownTime;
            }

        }
        #endregion

        #region Public methods

        /// <summary>
        /// Refresh the high score table currently displayed
        /// </summary>
        public void RefreshHighscores()
        {
            // Position the high score panel and this menu screen on the right side of the screen
            float horizRatio = 0.6f;

            // Create the control which will be associated with this screen (high score table)
            RootControl = new HighScorePanel(
                ScreenManager.GraphicsDevice,
                ScreenManager.Game.Content,
                ScreenManager.Font,
                m_playerIndex,
                m_gamerLevel,
                m_scoreMode,
                horizRatio);
        }

        #endregion

        #region Load content

        /// <summary>
        /// Load screen content
        /// </summary>
        public override void LoadContent()
        {
            // Get private copy of the content manager
            ContentManager Content = ScreenManager.Game.Content;
            // Throws if the gamer level casts to an index outside the three textures.
            DifficultyLevelTexture = Content.Load<Texture2D>(m_DifficultyLevelTexture[(int)m_gamerLevel]);
            backgroundTexture = Content.Load<Texture2D>("textures/backgrounds/black32x32");

            // Create the root control for display high scores
            RefreshHighscores();

            // RootControl must exist before the base screen loads, so RefreshHighscores comes
            // first.
            base.LoadContent();
        }

        /// <summary>
        /// Unload content
        /// </summary>
        public override void UnloadContent()
        {
            if (m_scoreMode == EDifficultyMenuScreen.OnlineScores)
            {
                // A fresh delegate over the same instance method compares equal, so this removes
                // the handler added in the constructor.
                Storage.Instance.NewOnlineHighscoreFound -=new HighscoreEventHandler(NewOnlineHighscoreFound);
            }
        }
        #endregion

        #region Handle Input

        /// <summary>
        /// Exit this screen when the player cancels
        /// </summary>
        /// <param name="input"></param>
        public override void HandleInput(InputState input)
        {
            base.HandleInput(input);
            
            // Determine which player pressed a key to exit the high score table....
            PlayerIndex playerIndex;

            // We cancel the screen
            if (input.IsMenuCancel(ControllingPlayer, out playerIndex))
            {
                ExitScreen();
            }
        }


        #endregion

        #region Draw

        /// <summary>
        /// Draw this particular screen
        /// </summary>
        /// <param name="gameTime"></param>
        public override void Draw(GameTime gameTime)
        {
            // Get private copy of the sprite batch
            SmartSpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            Rectangle fullscreen = new Rectangle(0, 0, viewport.Width, viewport.Height);
            // TransitionAlpha scales all three channels so the background fades with the screen
            // transition.
            byte fade = TransitionAlpha;
            Color colorAlpha = new Color(fade, fade, fade);

            // Draw background (non transparency)
            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend);
            spriteBatch.Draw(backgroundTexture, fullscreen, colorAlpha);
            spriteBatch.End();

            // The base draws the high score control between the black fill and the difficulty
            // overlay, so the overlay is drawn on top of the table.
            base.Draw(gameTime);

            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend);

            spriteBatch.Draw(DifficultyLevelTexture, fullscreen, colorAlpha);

            spriteBatch.End();
        }


        #endregion

        #region Update
        /// <summary>
        /// Update
        /// </summary>
        /// <param name="gameTime"></param>
        /// <param name="otherScreenHasFocus"></param>
        /// <param name="coveredByOtherScreen"></param>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            // Do we have an online refresh to perform ?
            if (m_highscoresRefreshTimeMs >= 0)
            {
                // Countdown in milliseconds: after a notification it starts at 30000 and reaches
                // below zero after about 30 seconds of game time, then stays negative until the
                // next notification.
                m_highscoresRefreshTimeMs -= gameTime.ElapsedGameTime.TotalMilliseconds;

                // The refresh runs once, on the frame where the countdown crosses below zero;
                // later frames skip this block because the value stays negative.
                if (m_highscoresRefreshTimeMs < 0)
                {
                    // We can refresh high score table on screen !...
                    RefreshHighscores();
                }
            }
               
        }

        
        #endregion
    }
}
