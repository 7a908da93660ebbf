/*
 * Draws the menu background: a full-screen texture with two horizontally scrolling tickers on top,
 * all darkened by the screen's transition alpha. LoadContent must run before Update or Draw,
 * because it creates both tickers. Each Update advances both tickers. Draw then reads each
 * ticker's two textures and rectangles, so each ticker shows as two pieces.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Base
{
    public class BackgroundScreen : BaseBackgroundScreen
    {
        #region Fields

        ScrollingTicker m_ticker01;
        ScrollingTicker m_ticker02;

        #endregion

        #region Initialization

        public override void LoadContent()
        {
            base.LoadContent();
            // The content manager is created only when none exists yet. UnloadContent releases
            // every asset loaded through it.
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");

            backgroundTexture = content.Load<Texture2D>("textures/backgrounds/background");

            Texture2D ticker01 = content.Load<Texture2D>("textures/backgrounds/menuTickers/ticker01");
            // Both halves of the first ticker load the same texture path. The second ticker uses a
            // separate B texture.
            Texture2D ticker01B = content.Load<Texture2D>("textures/backgrounds/menuTickers/ticker01");
            m_ticker01 = new ScrollingTicker(ticker01, ticker01B, 0.15f, 432);

            Texture2D ticker02 = content.Load<Texture2D>("textures/backgrounds/menuTickers/ticker02");
            Texture2D ticker02B = content.Load<Texture2D>("textures/backgrounds/menuTickers/ticker02B");
            m_ticker02 = new ScrollingTicker(ticker02, ticker02B, 0.2f, 500);
        }

        public override void UnloadContent()
        {
            content.Unload();
        }

        #endregion

        #region Update and Draw

        public override void Update(GameTime gameTime, bool otherScreenHasFocus,
                                                       bool coveredByOtherScreen)
        {
            // Passing false for coveredByOtherScreen means the base update never treats this
            // background as covered. It keeps its transition and its tickers running under other
            // screens.
            base.Update(gameTime, otherScreenHasFocus, false);
            m_ticker01.Update(gameTime);
            m_ticker02.Update(gameTime);
        }

        public override void Draw(GameTime gameTime)
        {
            SmartSpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            Rectangle fullscreen = new Rectangle(0,
                                                 0,
                                                 viewport.Width,
                                                 viewport.Height);

            // The same byte goes into all three channels, and this Color constructor sets alpha to
            // 255. At fade 128, for example, everything draws at about half brightness rather than
            // half transparency.
            byte fade = TransitionAlpha;
            Color tintColor = new Color(fade, fade, fade);

            spriteBatch.Begin();

            spriteBatch.Draw(backgroundTexture, fullscreen, tintColor);

            // The second ticker is drawn before the first, so the first one appears on top where
            // they overlap.
            spriteBatch.ScaledDraw(m_ticker02.Texture, m_ticker02.TexRectangle1, tintColor);
            spriteBatch.ScaledDraw(m_ticker02.Texture2, m_ticker02.TexRectangle2, tintColor);
            spriteBatch.ScaledDraw(m_ticker01.Texture, m_ticker01.TexRectangle1, tintColor);
            spriteBatch.ScaledDraw(m_ticker01.Texture2, m_ticker01.TexRectangle2, tintColor);

            spriteBatch.End();
        }

        #endregion
    }
}
