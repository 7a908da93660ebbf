#region Using Statements

using System;
using Microsoft.Xna.Framework;

#endregion

namespace Base
{
    /// <summary>
    /// Custom EventArgs class that stores the PlayerIndex that most recently used
    /// a MenuEntry.  This allows the game to know which player on the couch
    /// co-op is using the menu.
    /// </summary>
    public class PlayerIndexEventArgs : EventArgs
    {
        /// <summary>
        /// Set once in the constructor and read-only afterwards.
        /// </summary>
        private PlayerIndex playerIndex;

        public PlayerIndexEventArgs(PlayerIndex playerIndex)
        {
            this.playerIndex = playerIndex;
        }

        public PlayerIndex PlayerIndex
        {
            get { return playerIndex; }
        }
    }

    /// <summary>
    /// Custom EventArgs class that stores the PlayerIndex that most recently used
    /// a MenuEntry and the position of the touch this entry is bound to.
    /// This allows the game to know which player on the couch
    /// co-op is using the menu.
    /// </summary>
    public class EntryEventArgs : PlayerIndexEventArgs
    {
        /// <summary>
        /// The tap point as given by the caller; this class does no scaling.
        /// </summary>
        private Point m_tapPosition;
        
        public EntryEventArgs(PlayerIndex playerIndex, Point a_tapPosition)
            : base(playerIndex)
        {
            m_tapPosition = a_tapPosition;
        }

        
        /// <summary>
        /// The tap point given at construction.
        /// </summary>
        public Point Position
        {
            get { return m_tapPosition; }
        }
    }
    
}
