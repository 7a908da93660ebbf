using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Base
{
    /// <summary>
    /// Menu entry that draws an icon together with a text label.
    /// </summary>
    public class MenuEntryIconWithText : MenuEntryIcon
    {
        string m_iconText;
        public string IconText
        {
            get { return m_iconText; }
            set { m_iconText = value; }
        }
        SpriteFont m_textFont;

        Vector2 m_textPosition;

        float m_fontScale = 1;
        public float FontScale
        {
            get { return m_fontScale; }
            set { m_fontScale = value; }
        }

        /// <summary>
        /// The text position is relative to the entry by default.
        /// </summary>
        public EntryTextPositionType TextPositionType = EntryTextPositionType.OffestFromIcon;

        bool m_textOnlyIfSelected;
        public bool TextOnlyIfSelected
        {
            get { return m_textOnlyIfSelected; }
            set { m_textOnlyIfSelected = value; }
        }

        public MenuEntryIconWithText( Texture2D a_iconTex, Texture2D a_selectionHalo, string a_iconText, SpriteFont a_entryFont, Vector2 a_textPosition ): base (a_iconTex, a_selectionHalo )
        {
            m_iconText = a_iconText;
            m_textFont = a_entryFont;
            m_textPosition = a_textPosition;
        }
        /// <summary>
        /// Draws this menu entry. This can be overriden by derived menu entry types
        /// to change the visualization.
        /// </summary>
        public override void Draw(MenuScreen screen, bool isSelected, GameTime gameTime)
        {
            base.Draw(screen, isSelected, gameTime);
                       // Draw text, centered vertically on its position.
            Color baseColor = Color;
            // RGB is multiplied by alpha to match premultiplied blending. At TransitionAlpha 128
            // the factor is about 0.5, so a channel of 255 becomes 128.
            float transitionAlpha = (float)screen.TransitionAlpha / 255;
            Color fadedColor = new Color((byte)(baseColor.R * transitionAlpha),
                                        (byte)(baseColor.G* transitionAlpha),
                                        (byte)(baseColor.B* transitionAlpha),
                                        screen.TransitionAlpha);
            // Text always shows unless TextOnlyIfSelected is set. In that case it shows only on
            // the selected entry.
            if (!m_textOnlyIfSelected || isSelected)
                {
                ScreenManager screenManager = screen.ScreenManager;
                SmartSpriteBatch spriteBatch = screenManager.SpriteBatch;
                // Half the line spacing as origin centres a single line vertically on the text
                // position.
                Vector2 textOrigin = new Vector2(0, m_textFont.LineSpacing * 0.5f);
                // OffestFromIcon adds the stored position to the entry's Position.
                // GlobalPosition uses it as a reference-space point. Any other value draws no
                // text.
                if (TextPositionType == EntryTextPositionType.OffestFromIcon)
                {
                    spriteBatch.ScaledDrawString(m_textFont, m_iconText, Position + m_textPosition,
                                 fadedColor, 0,
                                 textOrigin, m_fontScale, SpriteEffects.None, 0);
                }
                if (TextPositionType == EntryTextPositionType.GlobalPosition)
                {
                    spriteBatch.ScaledDrawString(m_textFont, m_iconText, m_textPosition,
                                 fadedColor, 0,
                                 textOrigin, m_fontScale, SpriteEffects.None, 0);
                }
            }
        }
    }
}
