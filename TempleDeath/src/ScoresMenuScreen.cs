/*
 * Offers a two-entry submenu that chooses between local and online scoreboards. LoadContent builds
 * both icon entries with the same settings the main menu uses for its entries, and wires their
 * Selected events. Each handler pushes a DifficultyMenuScreen for the selecting player, built with
 * an identical grid layouter. The mode value, LocalScores or OnlineScores, is the only difference
 * between the two paths.
 */
using Base;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace TempleDeath
{
    #region ScoresMenuScreen

    class ScoresMenuScreen : MenuScreen
    {

        #region Initialization

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="a_layouter"></param>
        public ScoresMenuScreen( IMenuEntriesLayouter a_layouter  ) : base( a_layouter )
        {
            
        }

        public override void LoadContent()
        {
            base.LoadContent();

            // Both entries share the halo texture, font and text position; TextOnlyIfSelected,
            // FontScale and SelectedColor are set the same on each.
            MenuEntryIconWithText localScoresMenuEntry = new MenuEntryIconWithText( Content.Load<Texture2D>( "textures/frontend/menuIcon_Local" ), Content.Load<Texture2D>( "textures/frontend/menuIconHalo" ),  "Local scoreboards", Content.Load<SpriteFont>( "TempleDeathFONT" ), TempleDeathLayoutPositions.IconTextPos );
            localScoresMenuEntry.TextOnlyIfSelected = true;
            localScoresMenuEntry.FontScale = 0.5f;
            localScoresMenuEntry.SelectedColor = Color.White;

            MenuEntryIconWithText onlineScoresMenuEntry = new MenuEntryIconWithText( Content.Load<Texture2D>( "textures/frontend/menuIcon_Online" ), Content.Load<Texture2D>( "textures/frontend/menuIconHalo" ), "Online scoreboards", Content.Load<SpriteFont>( "TempleDeathFONT" ), TempleDeathLayoutPositions.IconTextPos );
            onlineScoresMenuEntry.TextOnlyIfSelected = true;
            onlineScoresMenuEntry.FontScale = 0.5f;
            onlineScoresMenuEntry.SelectedColor = Color.White;

            localScoresMenuEntry.Selected += LocalScoresMenuEntrySelected;
            onlineScoresMenuEntry.Selected += OnlineScoresMenuEntrySelected;

            // Local comes first in the menu, then online.
            MenuEntries.Add( localScoresMenuEntry );
            MenuEntries.Add( onlineScoresMenuEntry );

        }

       
        #endregion


        #region Handle Input

                /// <summary>
        /// Event handler for when the Local scores menu entry is selected.
        /// </summary>
        void LocalScoresMenuEntrySelected( object sender, PlayerIndexEventArgs e )
        {
            // A new layouter is built on every selection, so each pushed screen gets its own
            // instance.
            IMenuEntriesLayouter layouter = new GridMenuLayouter( 6, 150, 150, TempleDeathLayoutPositions.With3IconsPos );
            ScreenManager.AddScreen( new DifficultyMenuScreen( EDifficultyMenuScreen.LocalScores, layouter ), e.PlayerIndex );
        }

        void OnlineScoresMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            IMenuEntriesLayouter layouter = new GridMenuLayouter(6, 150, 150, TempleDeathLayoutPositions.With3IconsPos);
            ScreenManager.AddScreen(new DifficultyMenuScreen(EDifficultyMenuScreen.OnlineScores, layouter), e.PlayerIndex);

        }

        #endregion

    }
    #endregion // ScoresMenuScreen
}
