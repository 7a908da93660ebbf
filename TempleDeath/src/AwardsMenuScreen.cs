/*
 * Shows the rewards table: a grid of reward names, one row per finishing condition and one column
 * per difficulty, with trophy art over it. LoadContent loads the font and background and adds a
 * single icon menu entry. Confirming that entry closes this screen and opens the flopwards screen
 * for the same player. Draw fades everything by the transition alpha inside one sprite batch, has
 * the rewards manager draw trophies before the batch ends, and then lets the base class draw the
 * menu entry.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Base;
using Microsoft.Xna.Framework.Audio;



namespace TempleDeath
{
    class AwardsMenuScreen : MenuScreen
    {
        /// <summary>
        /// Drawn from the top-left corner at the texture's own pixel size, so the art must already
        /// match the screen layout.
        /// </summary>
        private Texture2D awardBackground;
        private SpriteFont TPFONT;

        /// <summary>
        /// These three condition labels go down the left column in light gray; each sets the row
        /// that the reward names on the same line belong to.
        /// </summary>
        private string Finish30plus = "Finish the game\ndying more \nthan 30 times";
        private string Finish30less = "Finish the game \ndying less \nthan 30 times"; 
        private string FinishNoDeath = "Finish the game \nwithout dying \nonce!";
        /// <summary>
        /// The nine reward names form a 3x3 grid: columns run easy, medium, hardcore and rows match
        /// the three conditions above.
        /// </summary>
        private string Easy30Plus = "Signed \nPostCard";
        private string Easy30Less = "White \nBra"; 
        private string EasyNoDeath = "Movie \nStar";
        private string Medium30Plus = "Signed \nPhoto";
        private string Medium30Less = "Black \nBra";
        private string MediumNoDeath = "Super \nStar"; 
        private string Hardcore30Plus = "Signed \nPoster";
        private string Hardcore30Less = "Pink and \nGold Bra";
        private string HardcoreNoDeath = "Eternal \nStar";
        

        public AwardsMenuScreen(IMenuEntriesLayouter a_layouter)
            : base(a_layouter)
        { }


        /// <summary>
        /// Load the graphics for the rewards screen background and its menu entry
        /// </summary>
        public override void LoadContent()
        {
            base.LoadContent();

            // Select font used to display the menu entries
            TPFONT = Content.Load<SpriteFont>("TempleDeathFONT");
            awardBackground = Content.Load<Texture2D>("textures/backgrounds/awardsBG");

            // Builds the screen's only entry, an icon with a halo and a text label at the shared
            // icon-text position, so it is always the entry the player confirms.
            MenuEntryIconWithText flopwardsMenuEntry = new MenuEntryIconWithText(
                    Content.Load<Texture2D>("textures/frontend/menuIcon_Flopwards"),
                    Content.Load<Texture2D>("textures/frontend/menuIconHalo"),
                    "Flopwards", TPFONT, TempleDeathLayoutPositions.IconTextPos);
               
            // The label appears only while the entry is selected, at half size and in white.
            flopwardsMenuEntry.TextOnlyIfSelected = true;
            flopwardsMenuEntry.FontScale = 0.5f;
            flopwardsMenuEntry.SelectedColor = Color.White;
            flopwardsMenuEntry.Selected +=
                new EventHandler<PlayerIndexEventArgs>(NextMenuEntrySelected);

            MenuEntries.Add(flopwardsMenuEntry);
        }


        /// <summary>
        /// Event: when the use selects one of the proposed menu entries
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void NextMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // The screen starts its exit before the next one is added, so the flopwards screen
            // replaces it rather than stacking on it.
            ExitScreen();

            // Show the flopwards screen
            IMenuEntriesLayouter layouter = new GridMenuLayouter(1, 100, 100, TempleDeathLayoutPositions.FlopPos);

            // The player who confirmed the entry becomes the controlling player of the new screen.
            ScreenManager.AddScreen(new FlopwardsMenuScreen(layouter), e.PlayerIndex);
        }


        /// <summary>
        /// Draw the rewards titles, descriptions and trophies
        /// </summary>
        /// <param name="gameTime"></param>
        public override void Draw(GameTime gameTime)
        {
            // Get private copy of the sprite batch
            SmartSpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            // The transition alpha is used as a grey tint, so the background fades with the
            // screen: at 255 it draws untinted, and at 128 each colour channel is about halved.
            byte fade = TransitionAlpha;
            Color colorAlpha = new Color(fade, fade, fade);
            spriteBatch.Begin();
            spriteBatch.Draw(awardBackground,new Rectangle(0,0,awardBackground.Width,awardBackground.Height), colorAlpha);
            Color colorOn = Helper.FadeColor(Color.White, fade);
            Color colorOff = Helper.FadeColor(Color.LightGray, TransitionAlpha);
            Color titleColor = Helper.FadeColor(Color.Gold, fade);

            //Draw Titles
            spriteBatch.ScaledDrawString(TPFONT,"REWARDS",new Vector2(170,105),titleColor, 0, Vector2.Zero,0.8f, SpriteEffects.None, 0);
            // Condition labels sit at y 180, 360 and 540. Reward names start 38 px lower (218,
            // 398, 578) to line up with their row, and their columns at x 480, 660 and 840 are 180
            // px apart.
            spriteBatch.ScaledDrawString(TPFONT, Finish30plus, new Vector2(185, 180), colorOff, 0, Vector2.Zero, 0.5f, SpriteEffects.None, 0);
            spriteBatch.ScaledDrawString(TPFONT, Finish30less, new Vector2(185, 360), colorOff, 0, Vector2.Zero, 0.5f, SpriteEffects.None, 0);
            spriteBatch.ScaledDrawString(TPFONT, FinishNoDeath, new Vector2(185, 540), colorOff, 0, Vector2.Zero, 0.5f, SpriteEffects.None, 0);
            spriteBatch.ScaledDrawString(TPFONT, Easy30Plus, new Vector2(480, 218), colorOn, 0, Vector2.Zero, 0.5f, SpriteEffects.None, 0);
            spriteBatch.ScaledDrawString(TPFONT, Medium30Plus, new Vector2(660, 218), colorOn, 0, Vector2.Zero, 0.5f, SpriteEffects.None, 0);
            spriteBatch.ScaledDrawString(TPFONT, Hardcore30Plus, new Vector2(840, 218), colorOn, 0, Vector2.Zero, 0.5f, SpriteEffects.None, 0);
            spriteBatch.ScaledDrawString(TPFONT, Easy30Less, new Vector2(480, 398), colorOn, 0, Vector2.Zero, 0.5f, SpriteEffects.None, 0);
            spriteBatch.ScaledDrawString(TPFONT, Medium30Less, new Vector2(660, 398), colorOn, 0, Vector2.Zero, 0.5f, SpriteEffects.None, 0);
            spriteBatch.ScaledDrawString(TPFONT, Hardcore30Less, new Vector2(840, 398), colorOn, 0, Vector2.Zero, 0.5f, SpriteEffects.None, 0);
            spriteBatch.ScaledDrawString(TPFONT, EasyNoDeath, new Vector2(480, 578), colorOn, 0, Vector2.Zero, 0.5f, SpriteEffects.None, 0);
            spriteBatch.ScaledDrawString(TPFONT, MediumNoDeath, new Vector2(660, 578), colorOn, 0, Vector2.Zero, 0.5f, SpriteEffects.None, 0);
            spriteBatch.ScaledDrawString(TPFONT, HardcoreNoDeath, new Vector2(840, 578), colorOn, 0, Vector2.Zero, 0.5f, SpriteEffects.None, 0);


            
            //Draw Trophies (if available)
            TempleDeathSingleton.RewardsManager.DrawInRewardScreen();

            spriteBatch.End();

            // The base draw runs after End, so the menu entry is drawn on top of the whole table.
            base.Draw(gameTime);
        }

    }
}
