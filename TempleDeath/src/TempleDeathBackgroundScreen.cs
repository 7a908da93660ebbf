/*
 * Animated backdrop for the menus: a solid clear colour, rising fire sprites, the main background
 * image, falling blood drops and a blood curtain, drawn back to front in one sprite batch.
 * LoadContent builds the two particle emitters, Update advances them, and Draw fades every layer
 * by the transition alpha. All textures come from a content manager this screen creates itself and
 * unloads in UnloadContent.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Base;

namespace TempleDeath
{
    internal class TempleDeathBackgroundScreen : BaseBackgroundScreen

    {
        /// <summary>
        /// This value is used as both the draw position and the origin, and the two cancel out: the
        /// background's top-left lands at (0, 0) and it is drawn at its own size.
        /// </summary>
        private Vector2 backgroundCenter = new Vector2(640, 360);
        private Texture2D menuDropTexture;
        private TextureEmitorFX m_dropsFX;
        private Texture2D menuBloodCurtainTex;
        

        private TextureEmitorFX m_fireFX;
        private Texture2D m_fireTex;

        public TempleDeathBackgroundScreen()
            
            : base()
        {

        }


        public override void LoadContent()
        {
            // A manager is created only if none exists yet, so loading again reuses the same one.
            if (content == null)
            {
                
                content = new ContentManager(ScreenManager.Game.Services, "Content");
            }

            backgroundTexture = content.Load<Texture2D>("textures/backgrounds/background");
            menuDropTexture = content.Load<Texture2D>("textures/backgrounds/blood_drip");
            menuBloodCurtainTex= content.Load<Texture2D>("textures/backgrounds/blood");

            m_fireTex = content.Load<Texture2D>("textures/backgrounds/fire");
            // Fire: 30 sprites rise from y 300 to y −300 across x 200 to 1080. Each pass lasts
            // between 3000 and 6000 time units, and the emitter's drawing order is 13.
            m_fireFX = new TextureEmitorFX
                (m_fireTex,                              // textureEmitorFX
                30,                             // int nbItems
                Animation.PlayMode.Looping,       // Animation.PlayMode playMode
                Animation.Interpolation.Linear, // Animation.Interpolation type
                new Vector2(200,300),                     // Vector2 beginPosMin
                new Vector2(1080,300),                    // Vector2 beginPosMax
                new Vector2(200, -300),                    // Vector2 endPosMin
                new Vector2(1080, -300),                   // Vector2 endPosMax
                3000,                           // float minPeriod 
                6000,                           // float maxPeriod
                true,                          // bool beginAtStart
                false,                          // bool randomOrigin
                true,                           // bool playOnce
                13);                            // int drawing order


            // Drops: 50 sprites fall from y 420 to y 920 across x 300 to 980. Each pass lasts
            // between 2000 and 4500 time units, and the emitter's drawing order is 17.
            m_dropsFX = new TextureEmitorFX
                (menuDropTexture,                     // textureEmitorFX
                50,                               // int nbItems
                Animation.PlayMode.Looping,         // Animation.PlayMode playMode
                Animation.Interpolation.Linear,   // Animation.Interpolation type
                new Vector2(300, 420),            // Vector2 beginPosMin
                new Vector2(980, 420),            // Vector2 beginPosMax
                new Vector2(300, 920),           // Vector2 endPosMin
                new Vector2(980, 920),          // Vector2 endPosMax
                2000,                           // float minPeriod 
                4500,                           // float maxPeriod
                true,                         // bool beginAtStart
                false,                          // bool randomOrigin
                true,                           // bool playOnce
                17);                            // int drawing order
        }

        public override void UnloadContent()
        {
            // Unloading this manager releases every texture loaded through it in LoadContent.
            content.Unload();
        }
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {


            // The base update is always told the screen is not covered, whatever the caller passes
            // in.
            base.Update(gameTime, otherScreenHasFocus, false);

            // Both emitters advance on every update, even while another screen has focus.
            m_fireFX.Update(gameTime);
            m_dropsFX.Update(gameTime);

        }

        public override void Draw(GameTime gameTime)
        {
            SmartSpriteBatch spriteBatch = ScreenManager.SpriteBatch;

            byte fade = TransitionAlpha;
            Color colorAlpha = new Color(fade, fade, fade);
            
            spriteBatch.Begin();

            // The clear colour is scaled by the fade: at 255 it is the full teal, and at 0 it is
            // black.
            ScreenManager.GraphicsDevice.Clear(new Color(127,199,194)*(fade/255f));

            // Fire is drawn before the background image, so the image covers any fire behind it.
            m_fireFX.Draw(colorAlpha, spriteBatch);

            spriteBatch.ScaledDraw(backgroundTexture, Vector2.Zero + backgroundCenter, null,
                              colorAlpha, 0, backgroundCenter, Vector2.One, SpriteEffects.None, 0);

           
            m_dropsFX.Draw(colorAlpha, spriteBatch);
           


            // The origin is the curtain's top-centre, so it is centred on x 640 with its top edge
            // at y 365, and it is mirrored horizontally.
            spriteBatch.ScaledDraw(
                menuBloodCurtainTex,
                new Vector2(640,365), 
                null,
                colorAlpha, 0, new Vector2(menuBloodCurtainTex.Width*0.5f, 0),
                    Vector2.One, SpriteEffects.FlipHorizontally, 0);

            spriteBatch.End();

        }
    }
}
