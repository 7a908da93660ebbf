/*
 * Builds a three-entry difficulty menu whose behaviour depends on a mode fixed at construction. In
 * Game mode the entries start play, and in any other mode they open score boards. The constructor
 * stores the mode, and it is read twice: once by LoadContent to pick icons and captions, and again
 * by LoadScreen when an entry is chosen. Each entry's Selected event is wired to a small handler
 * that only fixes the gamer level and defers to LoadScreen, so the easy, medium and hardcore
 * entries map to Easy, Medium and HardCore.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Base;

namespace TempleDeath
{
    class DifficultyMenuScreen : MenuScreen
    {
        #region Member Variables

        /// <summary>
        /// Set once by the constructor. It decides which textures and captions LoadContent uses and
        /// which screen LoadScreen opens.
        /// </summary>
        EDifficultyMenuScreen m_mode;

        #endregion

        #region Initialization

        /// <summary>
        /// Passes the layouter to the base menu and stores the mode. No content or entries are
        /// created until LoadContent runs.
        /// </summary>
        public DifficultyMenuScreen(EDifficultyMenuScreen a_mode, IMenuEntriesLayouter a_layouter)
            : base(a_layouter)
        {
            m_mode = a_mode;
        }

        /// <summary>
        /// Effektiivne konstruktor
        /// </summary>
        public override void LoadContent()
        {
            base.LoadContent();
            // Create our menu entries.
            MenuEntryIconWithText easyGameMenuEntry;
            MenuEntryIconWithText mediumGameMenuEntry; 
            MenuEntryIconWithText hardcoreGameMenuEntry; 

            // Game builds play entries; any other mode builds scoreboard entries with score
            // icons. Both branches must leave all three locals assigned.
            if( m_mode == EDifficultyMenuScreen.Game )   // Standard
            {
                // Each play entry pairs its own icon with the shared halo texture and font. It
                // shows its caption only while selected, at half font size, and draws white when
                // selected. The other two entries repeat this setup with a different icon and
                // caption.
                easyGameMenuEntry = 
                    new MenuEntryIconWithText( Content.Load<Texture2D>( "textures/frontend/menuIcon_Easy" ),
                                               Content.Load<Texture2D>( "textures/frontend/menuIconHalo" ),
                                               "Learn the ropes",
                                               Content.Load<SpriteFont>( "TempleDeathFONT" ),
                                               TempleDeathLayoutPositions.IconTextPos );
                easyGameMenuEntry.TextOnlyIfSelected = true;
                easyGameMenuEntry.FontScale = 0.5f;
                easyGameMenuEntry.SelectedColor = Color.White;

                mediumGameMenuEntry = 
                    new MenuEntryIconWithText( Content.Load<Texture2D>( "textures/frontend/menuIcon_Medium" ),
                                               Content.Load<Texture2D>( "textures/frontend/menuIconHalo" ),
                                               "Challenging",
                                               Content.Load<SpriteFont>( "TempleDeathFONT" ),
                                               TempleDeathLayoutPositions.IconTextPos );
                mediumGameMenuEntry.TextOnlyIfSelected = true;
                mediumGameMenuEntry.FontScale = 0.5f;
                mediumGameMenuEntry.SelectedColor = Color.White;

                hardcoreGameMenuEntry = 
                    new MenuEntryIconWithText( Content.Load<Texture2D>( "textures/frontend/menuIcon_Hard" ),
                                               Content.Load<Texture2D>( "textures/frontend/menuIconHalo" ),
                                               "The real deal",
                                               Content.Load<SpriteFont>( "TempleDeathFONT" ),
                                               TempleDeathLayoutPositions.IconTextPos );
                hardcoreGameMenuEntry.TextOnlyIfSelected = true;
                hardcoreGameMenuEntry.FontScale = 0.5f;
                hardcoreGameMenuEntry.SelectedColor = Color.White;
            }
            else 
            {
                string easyText;
                string mediumText;
                string hardcoreText;
                // Only LocalScores gets the local captions; every other mode that is not Game gets
                // the online captions. Each caption holds a newline, so it is drawn as two lines.
                if( m_mode == EDifficultyMenuScreen.LocalScores )
                {
                    // Score captions name the levels differently from the play entries: the easy
                    // slot reads Normal, the medium slot Hardcore and the hardcore slot Insane.
                    // The handlers still pass Easy, Medium and HardCore.
                    easyText = "Normal difficulty \nlocal scoreboard";
                    mediumText = "Hardcore difficulty \nlocal scoreboard";
                    hardcoreText = "Insane difficulty \nlocal scoreboard";
                }
                else
                {
                    easyText = "Normal difficulty \nonline scoreboard";
                    mediumText = "Hardcore difficulty \nonline scoreboard";
                    hardcoreText = "Insane difficulty \nonline scoreboard";
                }
                // Same setup as the play entries, apart from the score icon variants and the
                // mode-dependent caption.
                easyGameMenuEntry = 
                    new MenuEntryIconWithText( Content.Load<Texture2D>( "textures/frontend/menuIcon_EasyScore" ),
                                               Content.Load<Texture2D>( "textures/frontend/menuIconHalo" ),
                                               easyText,
                                               Content.Load<SpriteFont>( "TempleDeathFONT" ),
                                               TempleDeathLayoutPositions.IconTextPos );
                easyGameMenuEntry.TextOnlyIfSelected = true;
                easyGameMenuEntry.FontScale = 0.5f;
                easyGameMenuEntry.SelectedColor = Color.White;

                mediumGameMenuEntry = 
                    new MenuEntryIconWithText( Content.Load<Texture2D>( "textures/frontend/menuIcon_MediumScore" ),
                                               Content.Load<Texture2D>( "textures/frontend/menuIconHalo" ),
                                               mediumText,
                                               Content.Load<SpriteFont>( "TempleDeathFONT" ),
                                               TempleDeathLayoutPositions.IconTextPos );
                mediumGameMenuEntry.TextOnlyIfSelected = true;
                mediumGameMenuEntry.FontScale = 0.5f;
                mediumGameMenuEntry.SelectedColor = Color.White;

                hardcoreGameMenuEntry = 
                    new MenuEntryIconWithText( Content.Load<Texture2D>( "textures/frontend/menuIcon_HardScore" ),
                                               Content.Load<Texture2D>( "textures/frontend/menuIconHalo" ),
                                               hardcoreText,
                                               Content.Load<SpriteFont>( "TempleDeathFONT" ),
                                               TempleDeathLayoutPositions.IconTextPos );
                hardcoreGameMenuEntry.TextOnlyIfSelected = true;
                hardcoreGameMenuEntry.FontScale = 0.5f;
                hardcoreGameMenuEntry.SelectedColor = Color.White;
            }

            // Each handler ignores which entry raised the event and relies only on its own
            // hardcoded level, so swapping these subscriptions would swap the levels.
            easyGameMenuEntry.Selected += EasyPlayGameMenuEntrySelected;
            mediumGameMenuEntry.Selected += MediumPlayGameMenuEntrySelected;
            hardcoreGameMenuEntry.Selected += HardCorePlayGameMenuEntrySelected;

            // Entries are added in easy, medium, hardcore order, which is the order the base menu
            // holds them in.
            MenuEntries.Add(easyGameMenuEntry);
            MenuEntries.Add( mediumGameMenuEntry );
            MenuEntries.Add( hardcoreGameMenuEntry );
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// Opens the next screen for the chosen level through ScreenManager.AddScreen.
        /// </summary>
        void LoadScreen(Object sender, PlayerIndexEventArgs e, EGamerLevel a_gamerLevel)
        {
            // Game is the play mode; every other mode falls through to a high-score board for
            // the chosen level.
            if( m_mode == EDifficultyMenuScreen.Game )
            {
                // A fresh grid layouter is built each time an entry is chosen, so every choice
                // creates its own cinematic screen.
                IMenuEntriesLayouter layouter = new GridMenuLayouter( 6, 150, 150, TempleDeathLayoutPositions.NextPos );
                // The player who chose the entry, e.PlayerIndex, becomes the controlling player of
                // the cinematic.
                ScreenManager.AddScreen( new IntroCinematicScreen( a_gamerLevel, layouter ), e.PlayerIndex ); 
            }
            else
            {
                // Here e.PlayerIndex goes to the score screen's constructor, while this menu's
                // ControllingPlayer is passed as the controller. m_mode is forwarded so the score
                // screen receives the local-or-online choice.
                ScreenManager.AddScreen( new HighScoreScreen( e.PlayerIndex, a_gamerLevel, m_mode ), ControllingPlayer );
            }
        }

        void EasyPlayGameMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // For example, choosing the first entry in LocalScores mode lands here and passes
            // EGamerLevel.Easy, so LoadScreen opens a HighScoreScreen for Easy with the local
            // mode.
            LoadScreen( sender, e, EGamerLevel.Easy );
        }

        void MediumPlayGameMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            LoadScreen( sender, e, EGamerLevel.Medium );
        }

        void HardCorePlayGameMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            LoadScreen( sender, e, EGamerLevel.HardCore );
        }
        #endregion
    }
}
