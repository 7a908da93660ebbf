/*
 * Scrolls one or two textures leftwards as an endless strip. It keeps two rectangles side by side
 * and, on each Update, moves whichever has fallen behind so it sits right after the other. After
 * construction only Update moves the rectangles, and callers read TexRectangle1 and TexRectangle2
 * to draw.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;

namespace Base
{
    class ScrollingTicker
    {
        // First texture
        private Texture2D m_tex;
        // Texture over which scrolls the previous one
        private Texture2D m_tex2; 
        // Current tex position
        private float m_texPosX;
        // Current tex2 position
        private float m_tex2PosX;
        private float m_scrollingSpeed;
        private Rectangle m_texRectangle1;
        private Rectangle m_texRectangle2;

        /// <summary>
        /// Single-texture form: both rectangles take this texture's size, the second starting one
        /// width to the right, and Texture2 stays unset.
        /// </summary>
        public ScrollingTicker(Texture2D a_textureToScroll,float a_scrollingSpeed, int a_positionY)
        {
            m_tex = a_textureToScroll;
            m_texRectangle1 = new Rectangle(0, a_positionY, m_tex.Width, m_tex.Height);
            m_texRectangle2 = new Rectangle(m_tex.Width, a_positionY, m_tex.Width, m_tex.Height);
            m_scrollingSpeed = a_scrollingSpeed;

            m_texPosX = 0;
            m_tex2PosX = m_tex.Width;
        }

        public ScrollingTicker(Texture2D a_textureToScroll, Texture2D a_textureToScroll2, float a_scrollingSpeed, int a_positionY)
        {
            m_tex = a_textureToScroll;
            m_tex2 = a_textureToScroll2;
            m_texRectangle1 = new Rectangle(0, a_positionY, m_tex.Width, m_tex.Height);
            m_texRectangle2 = new Rectangle(m_tex.Width, a_positionY, m_tex2.Width, m_tex2.Height);
            m_scrollingSpeed = a_scrollingSpeed;

            m_texPosX = 0;
            m_tex2PosX = m_tex.Width;
        }

        public Rectangle TexRectangle1 { get { return m_texRectangle1; } }
        public Rectangle TexRectangle2 { get { return m_texRectangle2; } }

        public Texture2D Texture { get { return m_tex; }  set { m_tex = value;  } }
        public Texture2D Texture2 { get { return m_tex2; } set { m_tex2 = value; } }


        public void Update(GameTime gameTime)
        {
            // Speed is in pixels per millisecond of elapsed time, in whole milliseconds. A speed
            // of 0.1 over a 16 ms frame moves 1.6 pixels.
            m_texPosX -= (int)gameTime.ElapsedGameTime.TotalMilliseconds * m_scrollingSpeed;
            m_tex2PosX -= (int)gameTime.ElapsedGameTime.TotalMilliseconds * m_scrollingSpeed;

            m_texRectangle1.X = (int) m_texPosX;
            m_texRectangle2.X = (int) m_tex2PosX;

            // Once strip one's right edge is inside the default width, strip two's position is set
            // flush after it. Only the float position changes here, so the rectangle follows on
            // the next Update.
            if (m_texRectangle1.X + m_texRectangle1.Width < Helper.DefaultResolutionWidth)
            {
                m_tex2PosX = m_texRectangle1.X + m_texRectangle1.Width;
            }

            // The same rule works the other way round. With 1000-pixel textures and a default
            // width of 1280, strip two at X=200 ends at 1200, so strip one's position jumps to
            // 1200 and the pair keeps covering the screen.
            if (m_texRectangle2.X + m_texRectangle2.Width < Helper.DefaultResolutionWidth)
            {
                m_texPosX = m_texRectangle2.X + m_texRectangle2.Width;
            }
        }
    }
}
