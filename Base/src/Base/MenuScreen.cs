using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Base;
using Controls;

namespace Base
{
    /// <summary>
    /// Base class for screens that contain a menu of options. The user can
    /// move up and down to select an entry, or cancel to back out of the screen.
    /// </summary>
    public abstract class MenuScreen : GameScreen
    {
        #region Fields

        protected ContentManager Content;
        private IMenuEntriesLayouter m_menuLayouter;
        private List<MenuEntry> m_menuEntries = new List<MenuEntry>();
        protected int m_selectedEntry = 0;

        #endregion

        #region Properties

        /// <summary>
        /// Gets the list of menu entries, so derived classes can add
        /// or change the menu contents.
        /// </summary>
        protected IList<MenuEntry> MenuEntries
        {
            get { return m_menuEntries; }
        }

        public IMenuEntriesLayouter MenuLayouter
        {
            get { return m_menuLayouter; }
            set { m_menuLayouter = value; }
        }

        #endregion

        #region Initialization


        /// <summary>
        /// Constructor.
        /// </summary>
        public MenuScreen(IMenuEntriesLayouter a_layouter)
        {
            m_menuLayouter = a_layouter;
            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
        }

        public override void LoadContent()
        {
            base.LoadContent();

                // The content manager is created only once, so a repeated LoadContent reuses it.
                if (Content == null)
                    Content = new ContentManager(ScreenManager.Game.Services, "Content");
         }

        public override void UnloadContent()
        {
            Content.Unload();
        }

        #endregion

        #region Handle Input
        /// <summary>
        /// Responds to user input, changing the selected entry and accepting
        /// or cancelling the menu.
        /// </summary>
        public override void HandleInput(InputState input)
        {
            // Move to the previous menu entry?
            if (input.IsMenuUp(ControllingPlayer) ||
                input.IsMenuDown(ControllingPlayer) ||
                input.IsMenuLeft(ControllingPlayer) ||
                input.IsMenuRight(ControllingPlayer))
            {
                // The layouter turns directional input into a new index from the current index and
                // entry count. Its result is stored as is.
                m_selectedEntry = MenuLayouter.GetSelectedEntryFromInput(input, ControllingPlayer, m_selectedEntry, m_menuEntries.Count);
            }

            // Accept or cancel the menu?
            PlayerIndex playerIndex;
            // Select is checked before cancel, so a frame with both only selects.
            if (input.IsMenuSelect(ControllingPlayer, out playerIndex))
            {
                OnSelectEntry(m_selectedEntry, playerIndex);
            }
            else if (input.IsMenuCancel(ControllingPlayer, out playerIndex))
            {
                OnCancel(playerIndex);
            }
        }


        /// <summary>
        /// Handler for when the user has chosen a menu entry.
        /// </summary>
        protected virtual void OnSelectEntry(int entryIndex, PlayerIndex playerIndex)
        {
            // Indices past the end of the list are ignored, so confirming on an empty menu has no
            // effect.
            if ( entryIndex < m_menuEntries.Count )
                        m_menuEntries[entryIndex].OnSelectEntry(playerIndex);

        }


        /// <summary>
        /// Handler for when the user has cancelled the menu.
        /// </summary>
        protected virtual void OnCancel(PlayerIndex playerIndex)
        {
            BaseAudio.Instance.PlaySoundEffect((int)BaseSounds.MenuCancel);
            ExitScreen();
        }


        /// <summary>
        /// Helper overload makes it easy to use OnCancel as a MenuEntry event handler.
        /// </summary>
        protected void OnCancel(object sender, PlayerIndexEventArgs e)
        {
            OnCancel(e.PlayerIndex);
        }


        #endregion

        #region Update and Draw


        protected virtual void UpdateMenuLocations()
        {
            // Menu transitions from off to on, reflect that in the one menu entry offseting
            float transitionOffset = (float)Math.Pow(TransitionPosition, 2);

            Vector2 entryOffsetVector;
            if (ScreenState == ScreenState.TransitionOn)
                entryOffsetVector = new Vector2(-transitionOffset * 256, 0);
            else
                entryOffsetVector = new Vector2(+transitionOffset * 512, 0);

            // Entries are repositioned every update, so the layouter overrides any position set
            // elsewhere.
            m_menuLayouter.SetLayout(ref m_menuEntries, entryOffsetVector);
        }

        /// <summary>
        /// Updates the menu.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            // Runs first so that IsActive and the transition values are current before entries and
            // layout read them.
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            // Update each nested MenuEntry object.
            for (int i = 0; i < m_menuEntries.Count; i++)
            {
                // An inactive screen shows no entry as selected.
                bool isSelected = IsActive && (i == m_selectedEntry);

                m_menuEntries[i].Update(this, isSelected, gameTime);
            }

            // Update the menu layout
            UpdateMenuLocations();
        }


        /// <summary>
        /// Draws the menu.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            GraphicsDevice graphics = ScreenManager.GraphicsDevice;
            SmartSpriteBatch spriteBatch = ScreenManager.SpriteBatch;

            // One Begin/End pair wraps all entries. Entries draw through the shared batch and must
            // not call Begin themselves.
            spriteBatch.Begin();

            // Draw each menu entry in turn.
            for (int i = 0; i < m_menuEntries.Count; i++)
            {
                bool isSelected = IsActive && (i == m_selectedEntry);

                m_menuEntries[i].Draw(this, isSelected, gameTime);
            }

            spriteBatch.End();
        }


        #endregion
    }
}
