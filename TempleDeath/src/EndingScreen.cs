/*
 * Shows the end-of-run screen for a hero whose game is over, won, or stopped at the end of the
 * demo. The constructor turns the death count and play time into display strings right away.
 * LoadContent later picks the picture, ending text and audio from the hero's GameStatus, and for a
 * win reports the result to the rewards manager. Draw layers the background, picture, difficulty
 * overlay and three text blocks, all tinted by the screen transition. The picture, overlay and
 * ending text are only assigned in LoadContent.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Base;
using PlatformanceBase;
using PlatformBase;

namespace TempleDeath
{
    public class EndingScreen : BaseBackgroundScreen
    {

        #region constants

        /// <summary>
        /// Indexed by the integer value of the gamer level in LoadContent; with three entries, a
        /// level whose value falls outside 0 to 2 throws IndexOutOfRangeException.
        /// </summary>
        static string[] m_DifficultyLevelTexture = new string[] { "textures/backgrounds/ends/difficulty/easy",
                                                                  "textures/backgrounds/ends/difficulty/intermediate",
                                                                  "textures/backgrounds/ends/difficulty/hardcore"
                                                                };

        /// <summary>
        /// Order matters: ComputeSuccessEndingTexurePathAndText returns index 0 for 30 or more
        /// deaths, 1 for 1 to 29, and 2 for none.
        /// </summary>
        static string[] m_SuccessPictures = new string[] { "textures/backgrounds/ends/success/bronze", 
                                                           "textures/backgrounds/ends/success/silver", 
                                                           "textures/backgrounds/ends/success/gold" };
        /// <summary>
        /// The ending texts carry their own \n line breaks; Draw passes them to the font as they
        /// are and does no wrapping of its own.
        /// </summary>
        static string m_textGhost = "You just met with the\nghost of the temple.\nHe doesn't like it when\npeople get inside...\n\nYou gonna let that\nlittle ghost stop you\nfrom going further ?";
        static string m_textSnakeRoom = "You managed to go half\nthe way down this evil\nTemple. \n\nThe next traps\nawait....\n";
        static string m_textLavaSprings = "What secrets lie in\nthe upper tower ??\n\nYou will know in the\nnext episode of:\n--Perilous adventures\nin the Temple of many\ngazillion Deaths--\n";
        static string m_textTower = "You finally got out\nof the tower.\nNot much is left to stop\nyou from fulfilling a\nglorious destiny.\n\nSurely you can go\nfurther...";
        static string m_textMineDigger = "You incredibly\nmanaged to get out\nof the mines...\n\nAhead lies a pool\nfilled with great\nevilness.\nCan you face it?";
        static string m_textPoolWheel = "It seems you just\nlearned that ghosts\ncan swim...\n\nYou have done more\nthan half the way now.\nYour reward is almost\nat hand.";
        static string m_textPoolDoor = "Deep inside the\nmoutain ruins you \nhear the distant\nscreaming of actress\nGrace Belly.\n\nYou must save her now!\n";
        static string m_textPlatforms = "You are getting so\nclose now.\n\nFree your mind to\ndefeat the boulder\ntrap.\n";
        static string m_textBoulder = "The air is getting\nhotter.\n\nIs it the lava or\nthe prospect of \nfinally rescuing\nGrace Belly and \nbe rewarded ?";
        static string m_textCircus = "Failing so close to\nthe end is not an \noption.\n\nGet back to your \njungle and try harder!\n";
        static string m_textLeaveActress = "You leave the startlet\nto her deadly fate\ntrapped and held\nhostage in the temple.\n\nYou turn your back\nand hear her scream:\n--Chickeeeen!--";
        static string m_demoOverText = "Well done! You reached\nthe end of the demo.\n\nAn epic adventure\nfilled with dangers\nand rewards awaits.\n\nAre you up to the\nchallenge ?";

        static string m_textBronze = "You saved Grace Belly!\nShe rewards you with\nan authentic signed\npicture of herself.\n\nCan you make it\nthrough again and die\nfewer than  30 times ?\n\n";
        static string m_textSilver = "Congratulations!\nAs a reward, Grace\nBelly offers you her\nfavorite wonderbra.\n\nYou died less than 30\ntimes. Can you make it\nagain without being\nhurt at all ??\n\n";
        static string m_textGold = "Amazing !!!\nYou saved Grace Belly\nwithout dying once!\n\nShe asks you to co-star\nin her next movie:\n--Lava, snakes, and\narmy boots--";
        
        /// <summary>
        /// Indexed by the hero's completion value, the same index LoadContent uses for
        /// m_GameOverPictures, so both arrays must keep the same order; with twelve entries, valid
        /// values are 0 to 11.
        /// </summary>
        static string[] m_gameOverTexts = new string[]{
                                m_textGhost,
                                m_textLeaveActress, 
                                m_textSnakeRoom,
                                m_textLavaSprings,
                                m_textTower,
                                m_textMineDigger,
                                m_textPoolWheel, 
                                m_textPoolDoor, 
                                m_textPlatforms, 
                                m_textBoulder, 
                                m_textCircus, 
                                m_textLeaveActress };

        static string[] m_successTexts = new string[] { m_textBronze, m_textSilver, m_textGold };

        #endregion


        #region fields

        PlatformanceBase.Hero m_hero;
        EGamerLevel m_gamerLevel;


        Texture2D DifficultyLevelTexture;

        /// <summary>
        /// Not assigned in this class; it must be filled before LoadContent meets a game-over
        /// status, with a path for every completion value that can occur.
        /// </summary>
        static public string[] m_GameOverPictures;

        /// <summary>
        /// Likewise not assigned here; it is read only for the demo-over status.
        /// </summary>
        static public string m_DemoOverPicture;

        /// <summary>
        /// Both strings are built once, from the constructor, so they show hits and time as they
        /// were when the screen was created.
        /// </summary>
        string m_nbHitsString;
        string m_timeString;

        Texture2D m_pictureTexture;

        string m_endingText;

        /// <summary>
        /// The 512x512 overlay spans 71..583 by 143..655 and fully encloses the picture rectangle
        /// below, which spans 196..458 by 268..530.
        /// </summary>
        Rectangle DifficultyLevelRectangle = new Rectangle(71, 143, 512, 512);

        Rectangle m_EndingPictureRectangle = new Rectangle(196, 268, 262, 262);

        #endregion

        #region Constructor and Destructor


        /// <summary>
        /// Constructor
        /// </summary>
        public EndingScreen( EGamerLevel a_gamerLevel, PlatformanceBase.Hero a_hero)
        {
            m_gamerLevel = a_gamerLevel;
            m_hero = a_hero;
            // Called here rather than in LoadContent, so NbHits and the timer are read when the
            // screen is constructed.
            ComputeDisplayedStrings();
        }

        void ComputeDisplayedStrings()
        {
            if (m_hero.NbHits > 1)
            {
                // For 7 hits this gives "Death count: 7".
                m_nbHitsString = String.Format("Death count: {0}", m_hero.NbHits);
            }
            else
            {
                m_nbHitsString = String.Format("Death count: {0}", m_hero.NbHits);
            }

            int minutes;
            int seconds;
            // Time.Get fills both values through out parameters; the time does not come from the
            // hero.
            Time.Get(out minutes, out seconds);
            // Each unit is plural only when above 1: 3 minutes 1 second gives "3 minutes   1
            // second", and 1 minute 45 seconds gives "1 minute   45 seconds".
            if (minutes > 1)
            {
                if (seconds > 1)
                {
                    m_timeString = String.Format("Your quest lasted \n{0} minutes   {1} seconds", minutes, seconds);
                }
                else
                {
                    m_timeString = String.Format("Your quest lasted \n{0} minutes   {1} second", minutes, seconds);
                }
            }
            else
            {
                if (seconds > 1)
                {
                    m_timeString = String.Format("Your quest lasted \n{0} minute   {1} seconds", minutes, seconds);
                }
                else
                {
                    m_timeString = String.Format("Your quest lasted \n{0} minute   {1} second", minutes, seconds);
                }
            }
        }
        #endregion



        #region loading


        public override void LoadContent()
        {

            // Creates a ContentManager rooted at "Content" only when none exists yet, so
            // everything loaded below goes through the manager that UnloadContent unloads.
            if (content == null)
            {
                content = new ContentManager(ScreenManager.Game.Services, "Content");
            }

            backgroundTexture = content.Load<Texture2D>("textures/backgrounds/endBackground");
            DifficultyLevelTexture = content.Load<Texture2D>(m_DifficultyLevelTexture[(int)m_gamerLevel]);
            // On game over, one completion value picks both the picture and the text; the music is
            // left alone and only the death sound effect plays.
            if (m_hero.GameStatus == EGameStatus.Over)
            {
                PlatformanceBaseAudio.Instance.PlaySoundEffect((int)PlatformanceBaseSounds.Die);
                m_pictureTexture = content.Load<Texture2D>(m_GameOverPictures[m_hero.Completion.GetValue()]);
                m_endingText = m_gameOverTexts[m_hero.Completion.GetValue()];
            }
            else if ( m_hero.GameStatus == EGameStatus.Success )
            {
                BaseAudio.Instance.StopMusic();
                PlatformBaseAudio.Instance.PlayMusic((int)PlatformBaseMusics.Win);
                // The helper also sets m_endingText as a side effect, which is why this branch
                // does not assign it itself.
                m_pictureTexture = content.Load<Texture2D>(ComputeSuccessEndingTexurePathAndText());
                // Reports difficulty and death count to the rewards manager, which stays null
                // until TempleDeathSingleton.Initialize has run.
                TempleDeathSingleton.RewardsManager.Win( m_gamerLevel , m_hero.NbHits );

            }
            else if (m_hero.GameStatus == EGameStatus.DemoOver)
            {
                // Music is paused here, whereas the success branch stops it before playing the win
                // music.
                PlatformanceBaseAudio.Instance.PauseMusic();
                PlatformBaseAudio.Instance.PlayMusic((int)PlatformBaseMusics.DemoOver);
                m_pictureTexture = content.Load<Texture2D>(m_DemoOverPicture);
                m_endingText = m_demoOverText;
            }
        }


        /// <summary>
        /// Picks the medal tier from the death count, stores the matching text in m_endingText and
        /// returns the picture path. For example, 12 deaths fails the first test and passes nbHits
        /// &gt; 0, giving index 1 and the silver picture and text; exactly 30 already gives bronze.
        /// </summary>
        string ComputeSuccessEndingTexurePathAndText()
        {
            int completionStatusIndex = 0;

            int nbHits = m_hero.NbHits;
            if (nbHits >= 30)
            {
                completionStatusIndex = 0;
                m_endingText = m_textBronze;
            }
            else if (nbHits > 0)
            {
                completionStatusIndex = 1;
                m_endingText = m_textSilver;
            }
            else
            {
                completionStatusIndex = 2;
                m_endingText = m_textGold;
            }
            return m_SuccessPictures[completionStatusIndex];
        }

        /// <summary>
        /// Unloading the ContentManager releases every texture loaded in LoadContent, so none of
        /// them may be drawn afterwards.
        /// </summary>
        public override void UnloadContent()
        {
            base.UnloadContent();
            content.Unload();
        }
        #endregion


        #region Updating and rendering


        public override void Draw(GameTime gameTime)
        {
            SmartSpriteBatch spriteBatch = ScreenManager.SpriteBatch;

            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;

            Rectangle fullscreen = new Rectangle(0, 0,
                                                  viewport.Width,
                                                  viewport.Height);

            // TransitionAlpha feeds all three colour channels, so each sprite fades from black at
            // 0 to its true colours at 255 while staying opaque.
            byte fade = TransitionAlpha;
            Color sceenColor = new Color(fade, fade, fade);

            float fontScale = 0.8f;

            // Deferred sorting draws in call order, so the picture covers the background and the
            // difficulty overlay in turn covers the picture.
            spriteBatch.Begin( SpriteSortMode.Deferred, BlendState.AlphaBlend);

            // The background fills the default resolution from Helper, which is the same
            // coordinate space as the rectangles and text positions used below.
            spriteBatch.ScaledDraw(backgroundTexture, new Rectangle(0,0,Helper.DefaultResolutionWidth,Helper.DefaultResolutionHeight), sceenColor);

            spriteBatch.ScaledDraw(m_pictureTexture, m_EndingPictureRectangle, sceenColor);
            spriteBatch.ScaledDraw(DifficultyLevelTexture, DifficultyLevelRectangle, sceenColor);
            SpriteFont font = ScreenManager.Font;
            
            // An origin half a line down places each text position's Y at the vertical middle of
            // that text's first line.
            Vector2 origin = new Vector2(0,font.LineSpacing / 2);

            Vector2 LocalDisplayTextPosition = new Vector2(630, 160);
            spriteBatch.ScaledDrawString(font, m_endingText, LocalDisplayTextPosition, Color.GhostWhite, 0, origin, fontScale, SpriteEffects.None, 0f);

            Vector2 nbHitsDisplayTextPosition = new Vector2(720, 600);
            spriteBatch.ScaledDrawString(font, m_nbHitsString, nbHitsDisplayTextPosition, Color.IndianRed, 0, origin, fontScale, SpriteEffects.None, 0f);

            // The time block sits at Y 510, above the death count at Y 600, and both are below the
            // ending text.
            Vector2 timeDisplayTextPosition = new Vector2(655, 510);
            spriteBatch.ScaledDrawString(font, m_timeString, timeDisplayTextPosition, Color.Goldenrod, 0, origin, fontScale, SpriteEffects.None, 0f);

            spriteBatch.End();
        }

        #endregion

    }
}
