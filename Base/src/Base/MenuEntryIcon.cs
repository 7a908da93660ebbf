/*
 * Menu entry shown as a texture instead of text: its Position is the icon's top-left corner in
 * 1280×720 reference units, drawing goes through SmartSpriteBatch's scaled calls, and when
 * selected a halo texture is drawn centred on the icon. Layout uses the unscaled icon size from
 * GetWidth and GetHeight, while GetMenuEntryHitBounds converts that box to viewport pixels.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Base;

namespace Base
{
    public class MenuEntryIcon : MenuEntry
    {
        private Texture2D iconTex;
        public Texture2D IconTex{
            get{ return iconTex; }
            set{ iconTex = value; }
        }
        private Texture2D iconSelectionTex;
        public MenuEntryIcon(Texture2D a_iconTex, Texture2D a_selectionHalo)
        {
            iconTex = a_iconTex;
            iconSelectionTex = a_selectionHalo;
        }

        /// <summary>
        /// The box is scaled per axis to screen pixels but leaves out the pulsating scale, so hit
        /// tests use the icon's resting size.
        /// </summary>
        public override Rectangle GetMenuEntryHitBounds(ScreenManager screenManager)
        {
            float ratioX = Helper.GetWidthResolutionRatio(screenManager.GraphicsDevice.Viewport);
            float ratioY = Helper.GetHeightResolutionRatio(screenManager.GraphicsDevice.Viewport);
            return new Rectangle(
                (int)(Position.X*ratioX),
                (int)(Position.Y*ratioY),
                (int)(IconTex.Width*ratioX),
                (int)(IconTex.Height*ratioY)
                );
        }

        public override void Draw(MenuScreen screen, bool isSelected, GameTime gameTime)
        {            
            base.Draw(screen, isSelected, gameTime);
            float entryScale = 1 + Pulsate * 0.05f * SelectionFade;

            // All four channels equal TransitionAlpha, so the texture fades in step with the
            // screen transition.
            Color entryColor = new Color(screen.TransitionAlpha, screen.TransitionAlpha, screen.TransitionAlpha, screen.TransitionAlpha);

            ScreenManager screenManager = screen.ScreenManager;
            SmartSpriteBatch spriteBatch = screenManager.SpriteBatch;
            // Drawing at Position + origin with the origin at the texture centre keeps Position as
            // the top-left corner while the pulse scales around the centre.
            Vector2 origin = new Vector2(iconTex.Width * .5f, iconTex.Height * .5f);
            if (isSelected)
            {
                // Draw the selection halo behind the selected icon
                Vector2 haloOrigin = new Vector2(iconSelectionTex.Width *.5f, iconSelectionTex.Height*.5f);

                spriteBatch.ScaledDraw(iconSelectionTex, Position + origin, null, entryColor, 0,
                                    haloOrigin, new Vector2(entryScale, entryScale), SpriteEffects.None, 1f);
            }
            // Draw icon with a pulsating scale.
            spriteBatch.ScaledDraw(iconTex, Position + origin, null, entryColor, 0,
                                   origin, new Vector2(entryScale, entryScale), SpriteEffects.None, 0.0f);
        }

        public override int GetHeight(ScreenManager a_screenManager)
        {
            return IconTex.Height;
        }
        public override int GetWidth(ScreenManager a_screenManager)
        {
            return IconTex.Width;
        }
    }
}
