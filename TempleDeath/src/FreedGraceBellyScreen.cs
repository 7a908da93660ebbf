/*
 * Shows a full-screen black panel with three lines of story text and one Next entry that closes
 * the screen. It fires the action passed in exactly once, on the screen's first update rather than
 * at construction. The font is loaded in the constructor because the menu entry needs it at once,
 * while the background texture waits for LoadContent; Draw relies on both having run.
 */
using System;
using System.Linq;
using Base;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using PlatformBase;

namespace TempleDeath
{
    class FreedGraceBellyScreen : MenuScreen
    {
        SpriteFont m_templeDeathFont;
        ContentManager m_content;
        Texture2D m_blackTex;

        MenuEntryText m_nextEntry;

        Trigger.Action m_action;
        /// <summary>
        /// Starts false; Update sets it before invoking m_action, so the action runs once even
        /// though Update is called every frame.
        /// </summary>
        bool m_actionLoaded;

        public FreedGraceBellyScreen(ContentManager a_content, IMenuEntriesLayouter a_layouter, Trigger.Action a_action)
            : base(a_layouter)
        {
            m_content = a_content;
            m_action = a_action;
            m_actionLoaded = false;
            
            // Create our menu entries.
            m_templeDeathFont = m_content.Load<SpriteFont>("TempleDeathFONT");

            m_nextEntry = new MenuEntryText("Next", m_templeDeathFont, 0);
            m_nextEntry.Selected += NextEntrySelected;

            MenuEntries.Add(m_nextEntry);
            
        }

        void NextEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            ExitScreen();
        }

        /// <summary>
        /// Load graphics content for the screen.
        /// </summary>
        public override void LoadContent()
        {
            base.LoadContent();

            m_blackTex = m_content.Load<Texture2D>("textures/backgrounds/black32x32");            
        }


        /// <summary>
        /// Draws the screen.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {

            SmartSpriteBatch spriteBatch = ScreenManager.SpriteBatch;

            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend);

            // Draw blackTex
            spriteBatch.Draw(m_blackTex, new Rectangle(0, 0, Helper.DefaultResolutionWidth, Helper.DefaultResolutionHeight), Color.White);

            // The text is drawn at scale 0.6 from a fixed top-left point, over the black rectangle
            // queued just before it in the same deferred batch.
            spriteBatch.ScaledDrawString(m_templeDeathFont,
                 "You get rid of the curse from the ghost as you reach the altar." +
                "\n\nYou free Grace Belly but she is too exhausted to walk..." + 
                "\n\nYou must go back and carry her to safety!",
                new Vector2(140, 275),
                Color.White, 0, new Vector2(0, 0), 0.6f, SpriteEffects.None, 0);

            spriteBatch.End();

            // Called after End, so the menu entries drawn by the base class come after the
            // background and text and appear over them.
            base.Draw(gameTime);
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            if (!m_actionLoaded)
            {
                // The flag is set before Invoke, so if the action itself leads to another Update
                // call, it cannot fire a second time.
                m_actionLoaded = true;
                m_action.Invoke();
            }
                        
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
        }

    }
}
