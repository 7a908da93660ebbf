#region File Description
//-----------------------------------------------------------------------------
// SingleControlScreen.cs
//
// Base screen that displays one controls
//-----------------------------------------------------------------------------
#endregion

#region Using Statements
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Controls;
#endregion

namespace Base
{
    public class SingleControlScreen : GameScreen
    {
        #region Fields
        /// <summary>
        /// Set by a derived screen. Draw skips it while null, but Update and HandleInput call it
        /// unconditionally, so it must be assigned before the screen first updates.
        /// </summary>
        protected Control RootControl;
        #endregion

        #region Draw
        public override void Draw(GameTime gameTime)
        {
            if (RootControl != null) {
                Control.BatchDraw(RootControl, ScreenManager.GraphicsDevice,
                  ScreenManager.SpriteBatch, Vector2.Zero, gameTime);
            }
            base.Draw(gameTime);
        }
        #endregion

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            // The control updates before the base screen's transition logic runs.
            RootControl.Update(gameTime);

            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
        }
        
        public override void HandleInput(InputState input)
        {
            PlayerIndex playerIndex;
            // A null player index accepts Back from any player and closes the screen. Input is
            // still passed on to the control in this frame.
            if (input.IsNewButtonPress(Buttons.Back, null, out playerIndex))
            {
                ExitScreen();
            }

            // The cast requires ControllingPlayer to have a value; a null one throws
            // InvalidOperationException.
            RootControl.HandleInput(input, (PlayerIndex)ControllingPlayer);

            base.HandleInput(input);
        }
    }
}
