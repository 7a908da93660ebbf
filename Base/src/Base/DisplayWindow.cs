/*
 * Camera over a scrolled, zoomed world that is drawn inside a window rectangle. A zoom table
 * indexed by ZoomIndex scales world rectangles, and Scroll holds a zoomed-space offset that is
 * subtracted from them. TransformSpriteRectangle applies both and reports whether the result can
 * overlap the window. AutoCenter recomputes Scroll on each call to keep a position at the window's
 * centre, damping the movement against the previous scroll and clamping it to the configured world
 * bounds. A zoom change skips damping once, so the view jumps to the new zoom instead of sliding.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics; 

namespace Base
{
    public class DisplayWindow
    {
        protected Texture2D m_backTexture;
        protected Rectangle m_windowRectangle;

        /// <summary>
        /// This is a reused scratch rectangle; because Rectangle is a struct, the out parameter
        /// receives a copy of it.
        /// </summary>
        protected Rectangle m_transformedRectangle;
        protected int m_zoomIndex;
        protected float []m_ZoomValues;

        protected int m_screenWidth;
        protected int m_screenHeight;

        protected int m_lockMax_X;
        protected int m_lockMax_Y;

        protected float m_dampenX;
        protected float m_dampenY;

        protected Vector2 m_scroll;
        protected Vector2 m_lastScroll;

        protected bool m_lockScroll = true;
        /// <summary>
        /// The flag is set by every ZoomIndex write and cleared by the next AutoCenter call.
        /// </summary>
        protected bool m_hasJustZoomed;

        public DisplayWindow(Viewport a_viewport, float [] a_ZoomValues, int a_ZoomIndex,
                             Point a_windowSize, Point a_windowOrigin,
                             bool a_lockScroll, int a_scrollMaxX, int a_scrollMaxY,
                             float a_dampX, float a_dampY)
        {
            m_screenWidth = a_viewport.Width;
            m_screenHeight = a_viewport.Height;

            m_ZoomValues = a_ZoomValues;
            m_zoomIndex = a_ZoomIndex;

            m_windowRectangle.Width = a_windowSize.X;
            m_windowRectangle.Height = a_windowSize.Y;

            m_windowRectangle.X = a_windowOrigin.X;
            m_windowRectangle.Y = a_windowOrigin.Y;

            m_lockScroll = a_lockScroll;

            m_lockMax_X = a_scrollMaxX;
            m_lockMax_Y = a_scrollMaxY;

            m_dampenX = a_dampX;
            m_dampenY = a_dampY;

            m_transformedRectangle = new Rectangle(0,0,0,0);

        }

        public Texture2D BackgroundTex
        {
            get { return m_backTexture; }
            set { m_backTexture = value; }
        }

        public Rectangle WindowRectangle
        {
            get { return m_windowRectangle; }
            set { m_windowRectangle = value; }
        }

        public int ZoomIndex
        {
            get { return m_zoomIndex; }
            set 
            { 
                // Every write sets the flag, including the wrap back to 0 inside ZoomIn.
                m_hasJustZoomed = true;
                m_zoomIndex = value;
            }
        }

        public float[] ZoomValues
        {
            get { return m_ZoomValues; }
            set { m_ZoomValues = value; }
        }

        public float DampenX
        {
            get { return m_dampenX; }
            set { m_dampenX = value; }
        }

        public float DampenY
        {
            get { return m_dampenY; }
            set { m_dampenY = value; }
        }   
             
        public Vector2 Scroll
        {
            get { return m_scroll; }
            set { m_scroll = value; }
        }

        public bool TransformSpriteRectangle(Rectangle a_rectangle, out Rectangle a_transformedRectangle, bool a_rotationScope)
        {
            // World-to-window mapping: with zoom 2 and scroll (100, 0), a rectangle at (80, 10,
            // 16, 16) becomes (60, 20, 32, 32).
            float zoom = ZoomValues[ZoomIndex];
            m_transformedRectangle.X = (int)((a_rectangle.X) * zoom - Scroll.X);
            m_transformedRectangle.Y = (int)((a_rectangle.Y) * zoom - Scroll.Y);
            m_transformedRectangle.Width = (int)(a_rectangle.Width*zoom);
            m_transformedRectangle.Height = (int)(a_rectangle.Height*zoom);

            a_transformedRectangle = m_transformedRectangle;

            if (!a_rotationScope)
            {
                // Culling compares against the window's width and height, not its position, so
                // transformed coordinates are treated as relative to the window.
                if (m_transformedRectangle.X + m_transformedRectangle.Width < 0
                    || m_transformedRectangle.Y + m_transformedRectangle.Height < 0
                    || m_transformedRectangle.X > WindowRectangle.Width
                    || m_transformedRectangle.Y > WindowRectangle.Height)
                {
                    return false;
                }
            }
            else
            {
                // For rotated sprites, the rectangle's diagonal is used as a margin on every side,
                // so a corner swung by rotation is not culled while still visible; a 30x40
                // rectangle gives a margin of 50.
                int hypotSquared = m_transformedRectangle.Width*m_transformedRectangle.Width + m_transformedRectangle.Height*m_transformedRectangle.Height;
                int hypotLength = (int)System.Math.Sqrt(hypotSquared);
                if (m_transformedRectangle.X + hypotLength < 0
                    || m_transformedRectangle.Y + hypotLength < 0
                    || m_transformedRectangle.X - hypotLength > WindowRectangle.Width
                    || m_transformedRectangle.Y - hypotLength > WindowRectangle.Height)
                {
                    return false;
                }
            }
            

            return true;
        }

        public void ZoomIn()
        {
            // The index cycles through the table and wraps to 0 after the last entry.
            ZoomIndex += 1;
            if (ZoomIndex == ZoomValues.GetLength(0))
            {
                ZoomIndex = 0;
            }
        }

        public void AutoCenter(Vector2 a_position)
        {
            float zoom = ZoomValues[ZoomIndex];

            // The previous scroll is kept so that the new target can be blended toward it.
            m_lastScroll = m_scroll;

            m_scroll.X = a_position.X * zoom - WindowRectangle.Width * 0.5f;
            m_scroll.Y = a_position.Y * zoom -  WindowRectangle.Height * 0.5f;

            if (m_hasJustZoomed)
            {
                m_lastScroll = m_scroll;
                m_hasJustZoomed = false;
            }
            else
            {                
                // Damping moves only part of the way: with DampenX 0.75, a previous scroll of 0
                // and a target of 100, the scroll becomes 25. DampenX 0 snaps straight to the
                // target, and 1 keeps the old scroll.
                m_scroll.X -= (m_scroll.X - m_lastScroll.X) * DampenX;
                m_scroll.Y -= (m_scroll.Y - m_lastScroll.Y) * DampenY;                
            }

            if (m_lockScroll)
            {
                if (m_scroll.X < 0)
                {
                    m_scroll.X = 0;
                }
                // The upper limit is the zoomed world size minus the screen size, truncated to
                // int; lockMax 2000, zoom 0.5 and width 800 give 200. If that limit is negative,
                // this check runs after the zero clamp and wins.
                if (m_scroll.X > (int)(m_lockMax_X * zoom - m_screenWidth))
                {
                    m_scroll.X = (int)(m_lockMax_X * zoom - m_screenWidth);
                }
                if (m_scroll.Y < 0)
                {
                    m_scroll.Y = 0;
                }
                if (m_scroll.Y > (int)(m_lockMax_Y * zoom - m_screenHeight))
                {
                    m_scroll.Y = (int)(m_lockMax_Y * zoom - m_screenHeight);
                }
            }
        }

        public void DrawBackground(SpriteBatch a_spritebatch, Color a_color)
        {
            // The background fills the window rectangle and is not affected by zoom or scroll.
            a_spritebatch.Draw(BackgroundTex, WindowRectangle, a_color);
        }
    }
}
