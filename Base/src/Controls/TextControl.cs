using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;


namespace Controls
{
    /// <summary>
    /// A text control is a text label that resides on a screen.
    /// </summary>
    public class TextControl : Control
    {
        private SpriteFont font;
        private string text;

        /// <summary>
        /// Color and FontScale are plain fields, so changing them never invalidates the auto size;
        /// only Text and Font do.
        /// </summary>
        public Color Color;

        public float FontScale = 1f;

        /// <summary>
        /// Gets or sets the text displayed by this label.
        /// </summary>
        public string Text
        {
            get { return text; }
            set
            {
                // Assigning the same text skips InvalidateAutoSize, so no new measurement is
                // requested.
                if (text != value)
                {
                    text = value;
                    InvalidateAutoSize();
                }
            }
        }

        public SpriteFont Font
        {
            get { return font; }
            set
            {
                if (font != value)
                {
                    font = value;
                    InvalidateAutoSize();
                }
            }
        }


        /// <summary>
        /// Creates an uninitialized label.
        /// </summary>
        public TextControl()
            : this(string.Empty, null, Color.White, Vector2.Zero)
        { }

        /// <summary>
        /// Creates a label with the specified text, font and
        /// at the origin of the screen.
        /// </summary>
        /// <param name="text">The text displayed by this label.</param>
        /// <param name="font">The font used for display.</param>
        public TextControl(string text, SpriteFont font)
            : this(text, font, Color.White, Vector2.Zero)
        { }

        public TextControl(string text, SpriteFont font, Color color)
            : this(text, font, color, Vector2.Zero)
        { }

        /// <summary>
        /// Creates a text label with the specified text, font, position, and color.
        /// </summary>
        /// <param name="text">The text displayed by this label.</param>
        /// <param name="font">The font used for display.</param>
        /// <param name="color">The color of the label, unaffected by alpha.</param>
        /// <param name="position">The position of the center of the label.</param>
        public TextControl(string text, SpriteFont font, Color color,
            Vector2 position)
        {
            // Fields are set directly, bypassing the setters, so construction never calls
            // InvalidateAutoSize.
            this.text = text;
            this.font = font;
            Position = position;
            Color = color;
        }

        /// <summary>
        /// Creates a text label with the specified text, font, position, color
        /// and font scale.
        /// </summary>
        /// <param name="text">The text displayed by this label.</param>
        /// <param name="font">The font used for display.</param>
        /// <param name="color">The color of the label, unaffected by alpha.</param>
        /// <param name="position">The position of the center of the label.</param>
        /// <param name="fontScale">The scale of the font used by this label.</param>
        public TextControl(string text, SpriteFont font, Color color,
            Vector2 position, float fontScale)
        {
            this.text = text;
            this.font = font;
            Position = position;
            Color = color;
            // Only this constructor sets FontScale; the others leave it at its default of 1.
            FontScale = fontScale;
        }

        /// <summary>
        /// Draws the TextLabel.
        /// </summary>
        /// <param name="context">The drawing context.</param>
        public override void Draw(DrawContext context)
        {
            base.Draw(context);

            // Drawn at the context's DrawOffset with a top-left origin, no rotation, and the
            // glyphs scaled by FontScale.
            context.SpriteBatch.ScaledDrawString(font, Text, context.DrawOffset, Color,
                0.0f, Vector2.Zero, FontScale, SpriteEffects.None, 0.0f);
        }

        /// <summary>
        /// Computes the size of the label.
        /// </summary>
        /// <returns>The size of the label.</returns>
        public override Vector2 ComputeSize()
        {
            // MeasureString gives the size at scale 1, so it is scaled as Draw scales the glyphs. A
            // null font, as left by the parameterless constructor, throws here.
            return font.MeasureString(Text) * FontScale;
        }
    }
}
