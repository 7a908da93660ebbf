/*
 * Shows the flopwards table: eight titled feats in two rows of four, each with a short description
 * under it, and trophy art drawn over them by the flopwards manager. The screen's only menu entry
 * has empty text, so it shows nothing but still lets the player confirm, which just closes the
 * screen. Draw opens one sprite batch, draws the faded background, heading, titles and
 * descriptions, lets the manager draw trophies, ends the batch, and then calls the base draw.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Base;



namespace TempleDeath
{
    class FlopwardsMenuScreen : MenuScreen
    {
        private Texture2D awardBackground;
        private SpriteFont TPFONT;

        //Titles
        private string Title_100Deaths = "Death Friend";
        private string Title_500Deaths = "Death Lover";
        private string Title_1000Deaths = "Death Addict";
        private string Title_2000Deaths = "Death King!";
        private string Title_Almost = "Almost there!";
        private string Title_Rage = "Rage Quit";
        private string Title_Ghost = "Ghost Guest";
        private string Title_Drown = "Can't swim";

        //Descriptions
        private string Desc_100Deaths = "Get hit\n100 times";
        private string Desc_500Deaths = "Get hit\n500 times";
        private string Desc_1000Deaths = "Get hit\n1000 times";
        private string Desc_2000Deaths = "Get hit\n2000 times";
        private string Desc_Almost = "Lose at the \nlast checkpoint";
        private string Desc_Rage = "Abort the \ngame 10 times";
        private string Desc_Ghost = "Ghost kills \nyou 10 times";
        private string Desc_Drown = "Ghost gets you\nwhile you swim";


        

        public FlopwardsMenuScreen(IMenuEntriesLayouter a_layouter)
            : base(a_layouter)
        { }


        /// <summary>
        /// Load the graphics for the flopwards screen background and its menu entry
        /// </summary>
        public override void LoadContent()
        {
            base.LoadContent();

            // Select font used to display the menu entries
            TPFONT = Content.Load<SpriteFont>("TempleDeathFONT");
            awardBackground = Content.Load<Texture2D>("textures/backgrounds/flopwardsBG");



            // The empty label keeps the entry invisible, but as the only entry it is still what a
            // menu confirm selects.
            MenuEntryText nextMenu = new MenuEntryText("", TPFONT, 0);
            nextMenu.Selected +=
                new EventHandler<PlayerIndexEventArgs>(NextMenuEntrySelected);
            MenuEntries.Add(nextMenu);
        }


        /// <summary>
        /// Event: when the use selects one of the proposed menu entries
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void NextMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // Unlike the awards screen, no other screen is added here; this one just closes.
            ExitScreen();
        }

        /// <summary>
        /// Draw the flopwards titles, descriptions and trophies
        /// </summary>
        /// <param name="gameTime"></param>
        public override void Draw(GameTime gameTime)
        {
            // Get private copy of the sprite batch
            SmartSpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            byte fade = TransitionAlpha;
            // The transition alpha is the grey level of the background tint, so it darkens to
            // black as alpha drops to 0.
            Color colorAlpha = new Color(fade, fade, fade);
            spriteBatch.Begin();
            spriteBatch.Draw(awardBackground,new Rectangle(0,0,awardBackground.Width,awardBackground.Height), colorAlpha);
            
            Color colorOn = Helper.FadeColor(Color.White, fade);
            Color colorOff = Helper.FadeColor(Color.LightGray, TransitionAlpha);
            Color titleColor = Helper.FadeColor(Color.DarkRed, fade);

            // Titles and descriptions both use half scale, but keeping two variables lets either
            // size be changed on its own.
            float descriptionTextScale = 0.5f;
            float titreTextScale = 0.5f;

            //Draw Titles
            spriteBatch.ScaledDrawString(TPFONT,"FLOPWARDS!",new Vector2(170,105),titleColor, 0, Vector2.Zero,0.8f, SpriteEffects.None, 0);
            // first row
            spriteBatch.ScaledDrawString(TPFONT, Title_100Deaths, new Vector2(190, 275), colorOn, 0, Vector2.Zero, titreTextScale, SpriteEffects.None, 0);
            spriteBatch.ScaledDrawString(TPFONT, Desc_100Deaths, new Vector2(200, 300), colorOff, 0, Vector2.Zero, descriptionTextScale, SpriteEffects.None, 0);

            spriteBatch.ScaledDrawString(TPFONT, Title_500Deaths, new Vector2(440, 275), colorOn, 0, Vector2.Zero, titreTextScale, SpriteEffects.None, 0);
            spriteBatch.ScaledDrawString(TPFONT, Desc_500Deaths, new Vector2(450, 300), colorOff, 0, Vector2.Zero, descriptionTextScale, SpriteEffects.None, 0);

            spriteBatch.ScaledDrawString(TPFONT, Title_1000Deaths, new Vector2(690, 275), colorOn, 0, Vector2.Zero, titreTextScale, SpriteEffects.None, 0);
            spriteBatch.ScaledDrawString(TPFONT, Desc_1000Deaths, new Vector2(700, 300), colorOff, 0, Vector2.Zero, descriptionTextScale, SpriteEffects.None, 0);

            spriteBatch.ScaledDrawString(TPFONT, Title_2000Deaths, new Vector2(940, 275), colorOn, 0, Vector2.Zero, titreTextScale, SpriteEffects.None, 0);
            spriteBatch.ScaledDrawString(TPFONT, Desc_2000Deaths, new Vector2(950, 300), colorOff, 0, Vector2.Zero, descriptionTextScale, SpriteEffects.None, 0);

            // second row
            spriteBatch.ScaledDrawString(TPFONT, Title_Rage, new Vector2(190, 540), colorOn, 0, Vector2.Zero, titreTextScale, SpriteEffects.None, 0);
            spriteBatch.ScaledDrawString(TPFONT, Desc_Rage, new Vector2(200, 565), colorOff, 0, Vector2.Zero, descriptionTextScale, SpriteEffects.None, 0);

            spriteBatch.ScaledDrawString(TPFONT, Title_Drown, new Vector2(440, 540), colorOn, 0, Vector2.Zero, titreTextScale, SpriteEffects.None, 0);
            spriteBatch.ScaledDrawString(TPFONT, Desc_Drown, new Vector2(450, 565), colorOff, 0, Vector2.Zero, descriptionTextScale, SpriteEffects.None, 0);

            spriteBatch.ScaledDrawString(TPFONT, Title_Almost, new Vector2(690, 540), colorOn, 0, Vector2.Zero, titreTextScale, SpriteEffects.None, 0);
            spriteBatch.ScaledDrawString(TPFONT, Desc_Almost, new Vector2(700, 565), colorOff, 0, Vector2.Zero, descriptionTextScale, SpriteEffects.None, 0);

            spriteBatch.ScaledDrawString(TPFONT, Title_Ghost, new Vector2(940, 540), colorOn, 0, Vector2.Zero, titreTextScale, SpriteEffects.None, 0);
            spriteBatch.ScaledDrawString(TPFONT, Desc_Ghost, new Vector2(950, 565), colorOff, 0, Vector2.Zero, descriptionTextScale, SpriteEffects.None, 0);



            
            //Draw Trophies (if available)
            TempleDeathSingleton.FlopwardsManager.DrawInRewardScreen();

            spriteBatch.End();

            // The base draw runs after End, outside this batch.
            base.Draw(gameTime);
        }

    }


}
