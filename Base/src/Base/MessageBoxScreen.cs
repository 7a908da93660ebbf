#region File Description

// Represents a message box screen, which displays text on top of the
// background, plus "A" and "B" buttons used to accept or cancel the dialog.
// The box will automatically size itself to accommodate message text of any
// length, wrapping it over multiple lines as necessary.

#endregion

#region Using Statements

using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

#endregion

namespace Base
{
    /// <summary>
    /// A popup message box screen, used to display "are you sure?"
    /// confirmation messages.
    /// </summary>
    public class MessageBoxScreen : GameScreen
    {
        #region Fields

        string message;

        Texture2D gradientTexture;

        SpriteFont msgBoxFont;
        string msgBoxFontName;
        #endregion

        #region Events

        public event EventHandler<PlayerIndexEventArgs> Accepted;
        public event EventHandler<PlayerIndexEventArgs> Cancelled;

        #endregion

        #region Initialization


        /// <summary>
        /// Constructor automatically inclues the standard "A=ok, B=cancel"
        /// usage text prompt.
        /// </summary>
        public MessageBoxScreen(string message, string a_fontName)
            : this(message, a_fontName, true)
        { }


        /// <summary>
        /// Constructor lets the caller specify whether to include the standard
        /// "A=ok, B=cancel" usage text prompt.
        /// </summary>
        public MessageBoxScreen(string message, string a_msgFontName, bool includeUsageText)
        {
            // The usage lines become part of the message, so MeasureString sizes the box to
            // include them.
            if (includeUsageText)
            {
                this.message = message + "\n" + "A button = ok" + "\n" +
                                          "Back button = cancel";
            }
            else
            {
                this.message = message;
            }

            // A popup is drawn over the screens beneath it, which Draw darkens rather than hides.
            IsPopup = true;

            TransitionOnTime = TimeSpan.FromSeconds(0.2);
            TransitionOffTime = TimeSpan.FromSeconds(0.2);

            msgBoxFontName = a_msgFontName;
        }


        /// <summary>
        /// Loads graphics content for this screen. This uses the shared ContentManager
        /// provided by the Game class, so the content will remain loaded forever.
        /// Whenever a subsequent MessageBoxScreen tries to load this same content,
        /// it will just get back another reference to the already loaded data.
        /// </summary>
        public override void LoadContent()
        {
            ContentManager content = ScreenManager.Game.Content;

            // The "gradient" asset must exist in the game's shared content.
            gradientTexture = content.Load<Texture2D>("gradient");
            msgBoxFont = content.Load<SpriteFont>(msgBoxFontName);
        }

        #endregion

        #region Handle Input

        
        /// <summary>
        /// Allows the screen the chance to respond to user input.
        /// </summary>
        public override void HandleInput(InputState input)
        {
            PlayerIndex playerIndex;

            // We pass in our ControllingPlayer, which may either be null (to
            // accept input from any player) or a specific index. If we pass a null
            // controlling player, the InputState helper returns to us which player
            // actually provided the input. We pass that through to our Accepted and
            // Cancelled events, so they can tell which player triggered them.
            if (input.IsMenuSelect(ControllingPlayer, out playerIndex))
            {
                // Raise the accepted event, then exit the message box.
                if (Accepted != null)
                    Accepted(this, new PlayerIndexEventArgs(playerIndex));

                // The handler runs before the sound and before ExitScreen, so it still sees the
                // box as open.
                BaseAudio.Instance.PlaySoundEffect((int)BaseSounds.MenuSelect);

                ExitScreen();
            }
            else if (input.IsMenuCancel(ControllingPlayer, out playerIndex))
            {
                // Raise the cancelled event, then exit the message box.
                if (Cancelled != null)
                    Cancelled(this, new PlayerIndexEventArgs(playerIndex));

                BaseAudio.Instance.PlaySoundEffect((int)BaseSounds.MenuCancel);

                ExitScreen();
            }
        }

        #endregion

        #region Draw

        /// <summary>
        /// Draws the message box.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            SmartSpriteBatch batch = ScreenManager.SpriteBatch;

            // Darken down any other screens that were drawn beneath the popup.
            ScreenManager.FadeBackBufferToBlack(TransitionAlpha * 2 / 3);

            // Centering uses a fixed 1280x720 layout size, not the actual viewport size.
            Vector2 viewportSize = new Vector2(Helper.DefaultResolutionWidth, Helper.DefaultResolutionHeight);
            Vector2 textSize = msgBoxFont.MeasureString(message);

            // For example, text measuring 400x100 is placed at (440, 310).
            Vector2 textPosition = (viewportSize - textSize) / 2;            

            // 48 pixels of margin on every side, hence 96 added to each size: (392, 262, 496, 196)
            // for the example above.
            Rectangle backgroundRectangle = new Rectangle((int)textPosition.X - 48,
                                                          (int)textPosition.Y - 48,
                                                          (int)textSize.X + 96,
                                                          (int)textSize.Y + 96);

            // Both the box and the text use the transition alpha, so they fade in and out with the
            // screen.
            Color color = new Color(255, 255, 255, (int)TransitionAlpha);

            batch.Begin();

            batch.ScaledDraw(gradientTexture, backgroundRectangle, color);

            batch.ScaledDrawString(msgBoxFont, message, textPosition, color);

            batch.End();
        }

        #endregion
    }
}
