/*
 * Game screen that stretches a background texture over the whole viewport, tinted by the
 * transition alpha so it fades in and out over half a second. LoadContent creates its own content
 * manager on first use and loads the font used by DrawVersionNumber, which renders an assembly's
 * major, minor and build numbers with a one-pixel shadow. backgroundTexture is not assigned in
 * this class; Draw uses whatever a subclass stores there.
 */
using System.Reflection; 
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Base;

namespace Base
{
    public class BaseBackgroundScreen : GameScreen
    {        
        protected ContentManager content;   
        protected Texture2D backgroundTexture;
        protected SpriteFont m_versionFont;

        public BaseBackgroundScreen ()    
        {
            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);    
        }

        public override void LoadContent()    
        {
            base.LoadContent();  
            // The null check lets repeated LoadContent calls reuse a single content manager rooted
            // at "Content".
            if (content == null)        
            {                
                content = new ContentManager (ScreenManager.Game.Services, "Content");            
            }            
            
            m_versionFont = content.Load<SpriteFont>("baseFONT");
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus,                                               bool coveredByOtherScreen)    
        {            
            // Passing false for coveredByOtherScreen means the base update never sees this screen
            // as covered by another one.
            base.Update (gameTime, otherScreenHasFocus, false);
        }

        public override void Draw(GameTime gameTime)
        {
            SmartSpriteBatch spriteBatch = ScreenManager.SpriteBatch;            
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;            
            Rectangle fullscreen = new Rectangle(0, 0, viewport.Width, viewport.Height);            
            // The alpha is placed in all three colour channels with full opacity, so the
            // transition darkens the texture rather than making it transparent; alpha 128 gives
            // about half brightness.
            byte alpha = TransitionAlpha;            
            spriteBatch.Begin();            
            spriteBatch.Draw(backgroundTexture, fullscreen,                              new Color(alpha, alpha, alpha));            
            spriteBatch.End();        
        }

        protected void DrawVersionNumber(SmartSpriteBatch a_spriteBatch, Assembly a_assembly, Vector2 a_pos, 
                                       Color a_fontColorTop, Color a_fontColorBack, float a_fontScale)
        {
            string fullName = a_assembly.FullName;
            var assemblyVersion = new System.Reflection.AssemblyName(fullName);
            string versionText = "v. " + assemblyVersion.Version.Major.ToString() + " . " + assemblyVersion.Version.Minor.ToString() + " . " + assemblyVersion.Version.Build.ToString();
            // The back colour is drawn first, one pixel down and to the right, so the top colour
            // drawn next covers it and leaves a shadow edge.
            a_spriteBatch.ScaledDrawString(m_versionFont, versionText, new Vector2(a_pos.X + 1, a_pos.Y + 1), a_fontColorBack, 0, Vector2.Zero, a_fontScale, SpriteEffects.None, 0);
            a_spriteBatch.ScaledDrawString(m_versionFont, versionText, a_pos, a_fontColorTop, 0, Vector2.Zero, a_fontScale, SpriteEffects.None, 0);
        }
    }
}
