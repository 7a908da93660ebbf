using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Base
{
    /// <summary>
    /// A class used to display a custom text in the middle of a menu.
    /// </summary>
    
    public class MenuEntryText : MenuEntry
    {
        /// <summary>
        /// A menu line of free text drawn in its own font at a pulsing scale.
        /// </summary>
        string text;
        int entryPadding;
        SpriteFont textFont;

        #region Initialization

        /// <summary>
        /// Constructor.
        /// </summary>
        public MenuEntryText(string text, SpriteFont a_entryFont, int a_entryPadding)
        {
            this.text = text;
            textFont = a_entryFont;
            entryPadding = a_entryPadding;
        }

        #endregion // Initialization

        #region Properties


        /// <summary>
        /// Gets or sets the text of this menu entry.
        /// </summary>
        public string Text
        {
            get { return text; }
            set { text = value; }
        }

        #endregion // Properties

        #region Coords

        /// <summary>
        /// Gets the bounding box of this menu entry.
        /// </summary>
        public override Rectangle GetMenuEntryHitBounds(ScreenManager screenManager)
        {
            // Example: ratio 1.5, Position (100, 200) and padding 10 give x = 150 and y = 285; the
            // width is half the viewport width, e.g. 640 at 1280.
            float ratio = Helper.GetResolutionRatio(screenManager.GraphicsDevice.Viewport);
            return new Rectangle((int)(Position.X * ratio),
                                 (int)((Position.Y - entryPadding) * ratio),
                                 (int)(screenManager.GraphicsDevice.Viewport.Width * 0.5f),
                                 (int)((GetHeight(screenManager) + entryPadding * 2) * ratio));
        }

        #endregion // Coords

        #region Update and Draw


        /// <summary>
        /// Draws this menu entry.
        /// </summary>
        public override void Draw(MenuScreen screen, bool isSelected, GameTime gameTime)
        {
            // Base draw runs first.
            base.Draw(screen, isSelected, gameTime);
            // Base scale of 1.5, growing by Pulsate * 0.05 weighted by SelectionFade.
            float scale = 1.5f + Pulsate * 0.05f * SelectionFade;

            // Modify text color with the menu transition
            float transitionColorAlpha = screen.TransitionAlpha / 255f;
            // The channels are multiplied by the transition alpha, matching XNA 4's premultiplied
            // blending, so the text fades toward transparent. For example, alpha 128 turns R 255
            // into 128.
            Color color = new Color((byte)(Color.R * transitionColorAlpha), 
                                    (byte)(Color.G * transitionColorAlpha), 
                                    (byte)(Color.B * transitionColorAlpha), 
                                    screen.TransitionAlpha);
            
            // Draw text, centered on the middle of each line.
            ScreenManager screenManager = screen.ScreenManager;
            SmartSpriteBatch spriteBatch = screenManager.SpriteBatch;
            // The origin is half a line high, so Position marks the vertical middle of the line.
            Vector2 origin = new Vector2(0, textFont.LineSpacing * .5f);
            spriteBatch.ScaledDrawString(textFont, text, Position, color, 0, origin, scale, SpriteEffects.None, 0);
        }

        public override int GetHeight(ScreenManager a_screenManager)
        {
            // Measured with the screen manager's font at scale 1, not with textFont or the 1.5
            // draw scale.
            return a_screenManager.Font.LineSpacing;
        }

        public override int GetWidth(ScreenManager a_screenManager)
        {
            return (int)a_screenManager.Font.MeasureString(Text).X;
        }   
        #endregion // Update and Draw
    }
}
