/*
 * Shows an exception details panel as the screen's single control, drawn over a full-screen dimmed
 * backdrop. LoadContent loads the backdrop texture and builds the panel before the base class
 * loads its own content. HandleInput plays a cancel sound and closes the screen on a menu cancel.
 * Draw paints the backdrop first and then lets the base class draw the panel on top of it.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Base
{
    /// <summary>
    /// Screen showing the exception details panel over a darkened
    /// background; cancelling closes it.
    /// </summary>
    public class ExceptionInfosScreen : SingleControlScreen
    {
        private Texture2D m_backgroundTexture;
        private float m_fontScale;

        public ExceptionInfosScreen(float a_fontScale)
        {
            m_fontScale = a_fontScale;
        }

        public override void LoadContent()
        {
            Microsoft.Xna.Framework.Content.ContentManager content = this.ScreenManager.Game.Content;

            m_backgroundTexture = content.Load<Texture2D>("textures/backgrounds/black90");

            RootControl = new ExceptionInfosPanel(this.ScreenManager.GraphicsDevice, this.ScreenManager.Game.Content, this.ScreenManager.Font, m_fontScale);

            base.LoadContent();
        }

        public override void HandleInput(InputState input)
        {
            base.HandleInput(input);

            // Quit screen ?
            PlayerIndex playerIndex;
            // Passing null accepts the cancel from any controller.
            if (input.IsMenuCancel(null, out playerIndex))
            {
                BaseAudio.Instance.PlaySoundEffect((int)BaseSounds.MenuCancel);
                ExitScreen();
            }
        }

        public override void Draw(GameTime gameTime)
        {
            SmartSpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            Rectangle screenRectangle = new Rectangle(0, 0, viewport.Width, viewport.Height);

            // Darken entire screen
            byte luminocity = TransitionAlpha;
            // The transition alpha is used as a grey tint whose alpha is 255. At 255 the texture
            // is drawn untinted, and lower values darken it in proportion, so 128 roughly halves
            // its colours as the screen fades.
            Color luminocityColor = new Color(luminocity, luminocity, luminocity);
            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend);
            spriteBatch.Draw(m_backgroundTexture, screenRectangle, luminocityColor);
            spriteBatch.End();

            // This is called after the backdrop has been drawn so that the panel appears above it.
            base.Draw(gameTime);
        }
    }
}
