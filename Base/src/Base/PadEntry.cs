using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Base
{
    // Menu Entry from which a player can tap to get his/her fingers
    public class PadEntry
     {
        /// <summary>
        /// An on-screen tap zone, drawn with an optional texture, whose rectangle is fixed when the
        /// entry is built.
        /// </summary>
        private Texture2D m_padEntryTex;
        private Rectangle m_rectangle;
        
        #region Properties
        public Texture2D PadEntryTex
        {
            get { return m_padEntryTex; }
            set { m_padEntryTex = value; }
        }

        /// <summary>
        /// Get the current bounds of this menu entry, scaled to the screen.
        /// </summary>
        public Rectangle CurrentRectangle
        {
            get { return m_rectangle; }
            set { m_rectangle = value; }
        }
        #endregion
        
        #region Events
        // The event raised when the entry is selected.
        public event EventHandler<EntryEventArgs> Selected;
        #endregion // Events

        #region Methods

        public PadEntry(ContentManager a_content, string a_padEntryTexPath, 
                        Rectangle a_rectangle, Viewport a_viewport)
        {           
            // With no path there is no texture: the entry can still be selected, but Draw skips
            // it.
            if (a_padEntryTexPath != null)
            {
                PadEntryTex = a_content.Load<Texture2D>(a_padEntryTexPath);
            }
            else
            {
                PadEntryTex = null;
            }
            
            // Scaled once here; later viewport changes are not reflected in the rectangle.
            CurrentRectangle = Helper.ScaleRectangleToScreen(a_rectangle, a_viewport);
        }

        /// <summary>
        /// Method for raising the Selected event.
        /// </summary>
        public virtual void OnSelectEntry(PlayerIndex playerIndex, Point a_tapPosition)
        {
            // Handlers receive both the player and the tap point.
            if (Selected != null)
                Selected(this, new EntryEventArgs(playerIndex, a_tapPosition));
        }

        public virtual void Draw(GameScreen screen, 
                                 GameTime gameTime)
        {
            if (PadEntryTex == null)
            {
                return;
            }
            
            ScreenManager screenManager = screen.ScreenManager;
            SpriteBatch spriteBatch = screenManager.SpriteBatch;
            
            // Begin and End are not called here, so the caller must already be inside a sprite
            // batch.
            spriteBatch.Draw(PadEntryTex, CurrentRectangle, Color.White);
        }

        #endregion // Methods
    }
}
