/*
 * SpriteBatch whose Scaled methods take positions and sizes in the 1280×720 reference space and
 * convert them to the current viewport with Helper's per-axis ratios before calling the ordinary
 * Draw and DrawString.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Base
{
    public class SmartSpriteBatch : SpriteBatch
    {
        public SmartSpriteBatch( GraphicsDevice graphicsDevice ) : base( graphicsDevice ) { }

        public void ScaledDraw( Texture2D texture, Rectangle destinationRectangle, Color color) {
            Draw(texture, Helper.ScaleRectangleToScreen(destinationRectangle, GraphicsDevice.Viewport), color);
        }

        /// <summary>
        /// Position and scale are both multiplied by the ratios, while origin stays in texture
        /// pixels because SpriteBatch applies scale to it. At 1920×1080 a sprite at (100,50) with
        /// scale 1 lands at (150,75) with scale 1.5.
        /// </summary>
        public void ScaledDraw( Texture2D texture, Vector2 position, Rectangle? sourceRectangle, Color color, float rotation, Vector2 origin, Vector2 scale, SpriteEffects effects, float layerDepth) {
            float ratioX = Helper.GetWidthResolutionRatio(GraphicsDevice.Viewport);
            float ratioY = Helper.GetHeightResolutionRatio(GraphicsDevice.Viewport);
            Draw(texture, new Vector2(position.X * ratioX, position.Y * ratioY), sourceRectangle, color, rotation, origin, new Vector2(scale.X * ratioX, scale.Y * ratioY), effects, layerDepth);
        }

        public void ScaledDrawString( SpriteFont spriteFont, string text, Vector2 position, Color color) {
            float ratioX = Helper.GetWidthResolutionRatio(GraphicsDevice.Viewport);
            float ratioY = Helper.GetHeightResolutionRatio(GraphicsDevice.Viewport);
            // Position is truncated to whole pixels after scaling, and the text is drawn unrotated
            // from its top-left with the ratios as its scale.
            position.X = (int)(position.X*ratioX);
            position.Y = (int)(position.Y*ratioY);
            DrawString(spriteFont,text,position,color,0,Vector2.Zero,new Vector2(ratioX,ratioY),SpriteEffects.None,0);
        }

        public void ScaledDrawString( SpriteFont spriteFont, string text, Vector2 position, Color color, float rotation, Vector2 origin, float scale, SpriteEffects effects, float layerDepth) {
            float ratioX = Helper.GetWidthResolutionRatio(GraphicsDevice.Viewport);
            float ratioY = Helper.GetHeightResolutionRatio(GraphicsDevice.Viewport);
            position.X = (int)(position.X * ratioX);
            position.Y = (int)(position.Y * ratioY);
            // The origin is in the text's own units: DrawString scales it with the glyphs.
            origin.X = (int)origin.X;
            origin.Y = (int)origin.Y;
            // Font scale is combined with the ratios per axis: scale 2 on a 640×360 viewport draws
            // at 1 on both axes.
            DrawString(spriteFont, text, position, color, rotation, origin, new Vector2(scale*ratioX,scale*ratioY), effects, layerDepth);

        }
    }
}
