using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace Base
{
    /// <summary>
    /// Helper class represents a single entry in a MenuScreen. By default this
    /// just draws the entry text string, but it can be customized to display menu
    /// entries in different ways. This also provides an event that will be raised
    /// when the menu entry is selected.
    /// </summary>
    public class MenuEntry
    {
        /// <summary>
        /// Event raised when the menu entry is selected.
        /// </summary>
        public event EventHandler<PlayerIndexEventArgs> Selected;

        /// <summary>
        /// Method for raising the Selected event.
        /// </summary>
        protected internal virtual void OnSelectEntry(PlayerIndex playerIndex)
        {
            if (Selected != null)
                Selected(this, new PlayerIndexEventArgs(playerIndex));

            PlaySelectionSound();
        }

        /// <summary>
        /// Called when this entry is selected. Plays the select sound.
        /// </summary>
        protected virtual void PlaySelectionSound()
        {
            BaseAudio.Instance.PlaySoundEffect((int)BaseSounds.MenuSelect);
        }

        /// <summary>
        /// Gets the current position of the entry.
        /// </summary>
        public Vector2 Position
        {
            get { return m_position; }
            set { m_position = value; }
        }

        /// <summary>
        /// Gets the current selection fade of the entry.
        /// </summary>
        public float SelectionFade
        {
            get { return m_selectionFade; }
            set { m_selectionFade = value; }
        }

        public float Pulsate
        {
            get { return m_pulsate; }
            set { m_pulsate = value; }
        }

        public Color Color
        {
            get { return m_color; }
            set { m_color = value; }
        }

        /// <summary>
        /// Selected color
        /// </summary>
        public Color SelectedColor
        {
            get { return m_selectedColor; }
            set { m_selectedColor = value; }
        }

        /// <summary>
        /// Unselected color
        /// </summary>
        public Color UnselectedColor
        {
            get { return m_unselectedColor; }
            set { m_unselectedColor = value; }
        }

        public double Time
        {
            get { return m_time; }
            set { m_time = value; }
        }

        /// <summary>
        /// Gets a rectangle which bounds this menu entry, in screen space.
        /// This can be overriden by subclasses for click detection.
        /// </summary>
        public virtual Rectangle GetMenuEntryHitBounds(ScreenManager screenManager)
        {
            return new Rectangle();
        }

        /// <summary>
        /// Holds the entry selection fade, from 1.0 (fully selected) to 0.0 (fully deselected)
        /// </summary>
        private float m_selectionFade;

        /// <summary>
        /// Entry screen position
        /// </summary>
        private Vector2 m_position;

        /// <summary>
        /// Holds a sin function used in the Draw override
        /// </summary>
        private float m_pulsate;

        /// <summary>
        /// Time value
        /// </summary>
        private double m_time;

        /// <summary>
        /// Color of the text
        /// </summary>
        private Color m_color;

        /// <summary>
        /// Selected color
        /// </summary>
        private Color m_selectedColor = Color.Yellow;

        /// <summary>
        /// Unselected color
        /// </summary>
        private Color m_unselectedColor = Color.White;

        /// <summary>
        /// Updates the menu entry.
        /// </summary>
        public virtual void Update(MenuScreen screen, bool isSelected, GameTime gameTime)
        {
            // there is no such thing as a selected item on Windows Phone, so we always
            // force isSelected to be false
#if WINDOWS_PHONE || PSP
            isSelected = false;
#endif

            
            // When the menu selection changes, entries gradually fade between
            // their selected and deselected appearance, rather than instantly
            // popping to the new state.
            float fadeSpeed = (float)gameTime.ElapsedGameTime.TotalSeconds * 4;

            if (isSelected)
                SelectionFade = Math.Min(SelectionFade + fadeSpeed, 1);
            else
                SelectionFade = Math.Max(SelectionFade - fadeSpeed, 0);
        }

        /// <summary>
        /// Draws the menu entry.
        /// </summary>
        public virtual void Draw(MenuScreen screen, bool isSelected, GameTime gameTime)
        {
            // there is no such thing as a selected item on Windows Phone, so we always
            // force isSelected to be false
#if WINDOWS_PHONE || PSP
            isSelected = false;
#endif
            // Draw the selected entry in yellow, otherwise white.
            m_color = isSelected ? m_selectedColor : m_unselectedColor;

            // Pulsate the size of the selected menu entry.
            m_time = gameTime.TotalGameTime.TotalSeconds;
            m_pulsate = (float)Math.Sin(m_time * 6) + 1;
        }

        /// <summary>
        /// Queries how much space this menu entry requires.
        /// </summary>
        public virtual int GetHeight(ScreenManager a_screenManager)
        {
            return 0;
        }

        public virtual int GetWidth(ScreenManager a_screenManager)
        {
            return 0;
        }

    }
}
