/*
 * Bundles the device, timing, sprite batch, blank texture and draw offset handed to each control's
 * Draw.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Controls
{
    public struct DrawContext
    {
        public GraphicsDevice Device;
        public GameTime GameTime;
        public Base.SmartSpriteBatch SpriteBatch;
        public Texture2D BlankTexture;
        public Vector2 DrawOffset;
    }
}
