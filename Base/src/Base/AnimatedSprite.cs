/*
 * Cycles a fixed array of textures over time: Animate adds elapsed time to a clock, wraps it over
 * one full cycle and picks the texture whose slot the clock falls in, each texture lasting Rate
 * units. Position and Rect are stored alongside, but Animate never touches them. Rect starts as
 * the first texture's size at the origin and changes only through UpdateRectangle or its setter.
 */
using System.Linq;
using Microsoft.Xna.Framework.Graphics;


namespace Base
{
    // Describes the behavior of a simple image animation.
    // Stores the different images and chooses the right moment to go from one to the other.
    
    public class AnimatedSprite
    {
        private Texture2D[] m_TexList;
        private Texture2D m_CurrentTex;
        private int m_rate;
        private Microsoft.Xna.Framework.Vector2 m_position;
        private Microsoft.Xna.Framework.Rectangle m_rect;
        private int m_clock;

        public AnimatedSprite(Texture2D[] a_listTex, int a_rate)
        {
            m_clock = 0;
            m_rate = a_rate;
            m_TexList = a_listTex;
            // The array must hold at least one texture; the first one is shown until Animate is
            // called.
            m_CurrentTex = m_TexList[0];
            m_position = new Microsoft.Xna.Framework.Vector2(0, 0);
            m_rect = new Microsoft.Xna.Framework.Rectangle((int)Position.X, (int)Position.Y, m_CurrentTex.Width, m_CurrentTex.Height);
        }

        public Texture2D[] TexList
        {
            get { return m_TexList; }
            set { m_TexList = value; }
        }

        public Texture2D CurrentTex
        {
            get { return m_CurrentTex; }
            set { m_CurrentTex = value; }
        }

        public int Rate
        {
            get { return m_rate; }
            set { m_rate = value; }
        }

        public Microsoft.Xna.Framework.Vector2 Position
        {
            get { return m_position; }
            set { m_position = value; }
        }

        public Microsoft.Xna.Framework.Rectangle Rect
        {
            get { return m_rect; }
            set { m_rect = value; }
        }
        
        public int clock
        {
            get { return m_clock; }
            set { m_clock = value; }
        }
        // Animates (chooses the next image relatively to the elasped game time since last frame)
        public void Animate(int a_ElapsedGameTime)
        {
            // One cycle lasts Length * Rate. For example, 4 textures at rate 100 give 400, and a
            // clock of 350 plus 80 elapsed wraps to 30, which selects texture 30 / 100 = 0.
            int animationWholeTime = m_TexList.Length * m_rate;            
            clock += a_ElapsedGameTime;

            if (clock >= animationWholeTime)
            {
                clock %= animationWholeTime;
            }
            int textureIndex = clock / m_rate;
            m_CurrentTex = m_TexList[textureIndex];
        }
        // Updates texture rectangle
        public void UpdateRectangle(int X, int Y, int width, int height)
        {
            m_rect.X = X;
            m_rect.Y = Y;
            m_rect.Width = width;
            m_rect.Height = height;
        }
        // Fills all images with the same one
        public void FillWithSingleFrame(Texture2D a_texture, int a_startIndex, int a_endIndex)
        {
            // Both bounds are inclusive and must lie inside TexList; CurrentTex keeps its old
            // texture until the next Animate.
            for (int i = a_startIndex; i <= a_endIndex; i++)
            {
                m_TexList[i] = a_texture;
            }
        }
    }
}
