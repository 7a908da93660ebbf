/*
 * Builds the top-level menu of icon entries and sends each selection to a new sub-screen, pushed
 * on the ScreenManager for the same player. LoadContent creates five entries, adds a buy entry
 * only in trial mode, and wires each Selected event to a handler that builds its own grid
 * layouter. The constructor stops any music and the first Update starts the intro theme, so each
 * menu instance restarts the music. Update also watches for the trial ending while the menu is
 * open: it removes the buy entry and calls the exit-trial hook. Cancelling asks for confirmation
 * before the game exits.
 */
using System.Collections.Generic;
using Base;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using PlatformanceBase;

namespace TempleDeath
{
    #region MainMenuScreen

    /// <summary>
    /// The main menu screen is the first thing displayed when the game starts up.
    /// </summary>
    class MainMenuScreen : BuyGameMenuScreen
    {
        #region Fields

        /// <summary>
        /// Non-null only while the buy entry is in MenuEntries; Update uses it as the sign that the
        /// entry still needs removing.
        /// </summary>
        private MenuEntryIconWithText buyGameEntry;

        /// <summary>
        /// Lets Update start the intro music once per instance instead of every frame.
        /// </summary>
        private bool m_introMusicStarted;

        #endregion


        #region Initialization

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="a_layouter"></param>
        public MainMenuScreen( IMenuEntriesLayouter a_layouter ) : base( a_layouter )
        {
            m_introMusicStarted = false;
            // Music stopped here is restarted with the intro theme on the first Update.
            PlatformanceBaseAudio.Instance.StopMusic();
            
        }

        public override void LoadContent()
        {
            base.LoadContent();

            // Every entry shares the halo texture, font and text position and gets the same three
            // settings; only the icon, label and handler differ between them.
            MenuEntryIconWithText playingMenuEntry = new MenuEntryIconWithText( Content.Load<Texture2D>( "textures/frontend/menuIcon_Play" ), Content.Load<Texture2D>( "textures/frontend/menuIconHalo" ),  "Start the Adventure", Content.Load<SpriteFont>( "TempleDeathFONT" ), TempleDeathLayoutPositions.IconTextPos );
            playingMenuEntry.TextOnlyIfSelected = true;
            playingMenuEntry.FontScale = 0.5f;
            playingMenuEntry.SelectedColor = Color.White;


            MenuEntryIconWithText scoresMenuEntry = new MenuEntryIconWithText( Content.Load<Texture2D>( "textures/frontend/menuIcon_Score" ), Content.Load<Texture2D>( "textures/frontend/menuIconHalo" ), "Local and online scoreboards", Content.Load<SpriteFont>( "TempleDeathFONT" ), TempleDeathLayoutPositions.IconTextPos );
            scoresMenuEntry.TextOnlyIfSelected = true;
            scoresMenuEntry.FontScale = 0.5f;
            scoresMenuEntry.SelectedColor = Color.White;

            MenuEntryIconWithText optionsMenuEntry = new MenuEntryIconWithText( Content.Load<Texture2D>( "textures/frontend/menuIcon_Options" ), Content.Load<Texture2D>( "textures/frontend/menuIconHalo" ), "Turn the music on or off", Content.Load<SpriteFont>( "TempleDeathFONT" ), TempleDeathLayoutPositions.IconTextPos );
            optionsMenuEntry.TextOnlyIfSelected = true;
            optionsMenuEntry.FontScale = 0.5f;
            optionsMenuEntry.SelectedColor = Color.White;

            MenuEntryIconWithText eldanexMenuEntry = new MenuEntryIconWithText( Content.Load<Texture2D>( "textures/frontend/menuIcon_Eldanex" ), Content.Load<Texture2D>( "textures/frontend/menuIconHalo" ), "Info about Eldanex Gaming", Content.Load<SpriteFont>( "TempleDeathFONT" ), TempleDeathLayoutPositions.IconTextPos );
            eldanexMenuEntry.TextOnlyIfSelected = true;
            eldanexMenuEntry.FontScale = 0.5f;
            eldanexMenuEntry.SelectedColor = Color.White;

            MenuEntryIconWithText awardsMenuEntry = new MenuEntryIconWithText( Content.Load<Texture2D>( "textures/frontend/menuIcon_Rewards" ), Content.Load<Texture2D>( "textures/frontend/menuIconHalo" ), "Rewards and Flopwards", Content.Load<SpriteFont>( "TempleDeathFONT" ), TempleDeathLayoutPositions.IconTextPos );
            awardsMenuEntry.TextOnlyIfSelected = true;
            awardsMenuEntry.FontScale = 0.5f;
            awardsMenuEntry.SelectedColor = Color.White;

            // Each handler receives the selecting player's index and passes it on to AddScreen.
            playingMenuEntry.Selected += PlayGameMenuEntrySelected;
            optionsMenuEntry.Selected += OptionsMenuEntrySelected;
            scoresMenuEntry.Selected += ScoresMenuEntrySelected;
            eldanexMenuEntry.Selected += EldanexMenuEntrySelected;
            awardsMenuEntry.Selected += RewardMenuEntrySelected;

            // The add order, not the creation order, sets the menu order: play, scores, rewards,
            // options, info.
            MenuEntries.Add( playingMenuEntry );
            MenuEntries.Add( scoresMenuEntry );
            MenuEntries.Add( awardsMenuEntry );
            MenuEntries.Add( optionsMenuEntry );
            
            MenuEntries.Add( eldanexMenuEntry );


            // When present, the buy entry is added after the five above, so it is the last entry;
            // Update relies on that when it removes it.
            if ( GameStateManagementGame.IsTrialMode() )
            {
                buyGameEntry = new MenuEntryIconWithText( Content.Load<Texture2D>( "textures/frontend/menuIcon_Buy" ), Content.Load<Texture2D>( "textures/frontend/menuIconHalo" ), "Buy for only 80 MSP!", Content.Load<SpriteFont>( "TempleDeathFONT" ), TempleDeathLayoutPositions.IconTextPos );
                buyGameEntry.TextOnlyIfSelected = true;
                buyGameEntry.FontScale = 0.5f;
                buyGameEntry.SelectedColor = Color.White;
                buyGameEntry.Selected += OnBuyGame;
                MenuEntries.Add( buyGameEntry );
            }
            else
            {
                // A game that starts already unlocked still runs the exit-trial hook, but only
                // when Highscores2.Network.Instance is null.
                if ( Highscores2.Network.Instance == null )
                {
                    GameStateManagementGame.OnExitingTrialMode( ScreenManager.Game );
                }
            }
        }

        #endregion

        #region Handle Input

        /// <summary>
        /// Event handler for when the Play Game menu entry is selected.
        /// </summary>
        void PlayGameMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // Each handler builds a fresh layouter with its own grid settings and anchor. The play
            // path uses DifficultyMenuScreen in Game mode; the scores screen uses the same class
            // in its scoreboard modes.
            IMenuEntriesLayouter layouter = new GridMenuLayouter( 6 , 150, 150, TempleDeathLayoutPositions.With3IconsPos);
            ScreenManager.AddScreen(new DifficultyMenuScreen(EDifficultyMenuScreen.Game, layouter), e.PlayerIndex);
        }

        /// <summary>
        /// Event handler for when the Options menu entry is selected.
        /// </summary>
        void OptionsMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            IMenuEntriesLayouter layouter = new GridMenuLayouter(1, 100, 164, new Vector2( 384 , 467.99997f ) );
            ScreenManager.AddScreen(new OptionsMenuScreen(layouter), e.PlayerIndex);
        }

        /// <summary>
        /// Event handler for when the Eldanex info entry is selected.
        /// </summary>
        void EldanexMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            IMenuEntriesLayouter layouter = new GridMenuLayouter( 6 , 150, 150 , TempleDeathLayoutPositions.MainMenuPos);
            ScreenManager.AddScreen(new EldanexMenuScreen(layouter), e.PlayerIndex);
        }

        void RewardMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            IMenuEntriesLayouter layouter = new GridMenuLayouter(6, 150, 150, TempleDeathLayoutPositions.FlopPos );
            ScreenManager.AddScreen(new AwardsMenuScreen(layouter), e.PlayerIndex);
        }


        void ScoresMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            IMenuEntriesLayouter layouter = new GridMenuLayouter(6, 150, 150, TempleDeathLayoutPositions.With2IconsPos);
            ScreenManager.AddScreen(new ScoresMenuScreen( layouter), e.PlayerIndex);
        }



        /// <summary>
        /// When the user cancels the main menu, ask for confirmation before quitting.
        /// </summary>
        protected override void OnCancel(PlayerIndex playerIndex)
        {
                // Only Accepted is subscribed, so nothing in this class runs when the player
                // declines.
                MessageBoxScreen confirmExitMessageBox = new MessageBoxScreen( "End your quest here ?!!" , "TempleDeathFONT");
                confirmExitMessageBox.Accepted += ConfirmExitMessageBoxAccepted;
                ScreenManager.AddScreen(confirmExitMessageBox, playerIndex);
        }

        protected void OnBuyGame(object sender, PlayerIndexEventArgs e)
        {
            // Passes the player who chose the entry to the inherited BuyGame.
            BuyGame(e.PlayerIndex);
        }

        private void ConfirmExitMessageBoxAccepted(object sender, PlayerIndexEventArgs e)
        {
            // Reached only after the player accepts the exit message box.
            ScreenManager.Game.Exit();
        }

        #endregion


        #region Update


        /// <summary>
        /// Updates the main menu: starts the intro music once and removes the
        /// buy entry when the game leaves trial mode.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus,
                                                       bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            // We always play the intro music.
            if ( m_introMusicStarted == false )
            {
                // Runs on the first Update of this instance, after the constructor has stopped any
                // earlier music.
                BaseAudio.Instance.PlayMusic((int)BaseMusics.Intro);
                m_introMusicStarted = true;
            }

            //  Check if we are in a trial mode
            if ( buyGameEntry != null && GameStateManagementGame.IsTrialMode() == false )
            {
                // Removing by reference works whatever index the entry has.
                MenuEntries.Remove( buyGameEntry );
                buyGameEntry = null;
                // The buy entry was last, so if it was highlighted at index 5, the selection moves
                // to 4; the clamp keeps a selection of 0 from becoming -1.
                m_selectedEntry--;
                if ( m_selectedEntry < 0 )
                {
                    m_selectedEntry = 0;
                }

                // Same hook as the unlocked-start branch in LoadContent, reached here when the
                // purchase happens while this menu is open; clearing buyGameEntry above makes this
                // block run only once.
                GameStateManagementGame.OnExitingTrialMode( ScreenManager.Game );
            }
        }


        #endregion
    }

    #endregion // MainMenuScreen
}
