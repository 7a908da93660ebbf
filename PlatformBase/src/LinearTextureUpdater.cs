/*
 * Plays a looping animation from a fixed array of textures. Update adds the elapsed milliseconds
 * to Clock. When Clock passes the total time, which is the array length times FrameLengthMs, it
 * wraps Clock and keeps the overshoot. It then picks the frame Clock / FrameLengthMs. With 4
 * frames of 100 ms, a clock at 380 plus 50 ms becomes 430, wraps to 30, and shows frame 0.
 */
using System;
using BaseAlias = Base;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using PlatformBaseDataTypes;

namespace PlatformBase
{
    public class LinearTextureUpdater : BaseAlias.ITextureUpdater
    {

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

        public int FrameLengthMs
        {
            get { return m_frameLengthMs; }
            set { m_frameLengthMs = value; }
        }

        public int Clock
        {
            get { return m_clock; }
            set { m_clock = value; }
        }

        public LinearTextureUpdater(ContentManager content, String[] a_texNameList, int a_frameLengthMs, uint a_nbFrames)
        {
            m_clock = 0;
            m_frameLengthMs = a_frameLengthMs;
            // The array is sized by a_nbFrames, but only as many slots as there are names get
            // loaded. FillWithSingleFrame can fill the remaining slots.
            m_TexList = new Texture2D[a_nbFrames];

            for (int i=0;i<a_texNameList.Length;i++)
            {
                Texture2D loadedTex = content.Load<Texture2D>(a_texNameList[i]);
                TexList[i] = loadedTex;
            }

            // Take first tex
            CurrentTex = TexList[0];

            // Total animation time
            m_totalAnimationTime = m_TexList.Length * m_frameLengthMs;
        }

        /// <summary>
        /// Copies the texture at textureIndex into every slot from a_startIndex to the end of the
        /// array.
        /// </summary>
        public void FillWithSingleFrame(uint textureIndex, int a_startIndex)
        {
            Texture2D refTex = m_TexList[(int)textureIndex];
            for (int i = a_startIndex; i < m_TexList.Length; i++)
            {
                 m_TexList[i] = refTex;
            }
        }

        public virtual Texture2D GetTexture()
        {
            return CurrentTex;
        }

        /// <summary>
        /// Ignores the given texture, because the clock alone chooses the frame.
        /// </summary>
        public virtual void SetTexture(Texture2D a_texture)
        {

        }

        public virtual bool Update(GameTime gameTime)
        {
            // Update the the animation, length is frameLengthMs.
            int DeltaTms = (int)gameTime.ElapsedGameTime.TotalMilliseconds;
            // The cast to int drops the fractional milliseconds of each frame before they reach
            // the clock.
            Clock += DeltaTms;
            if (Clock >= m_totalAnimationTime)
            {
                // 31/07/2010 : je récupère le surplus sur la fin, et l'implemente au début,
                // afin d'avoir une boucle parfaite.
                Clock %= m_totalAnimationTime;
                // Runs at most once per Update, even when the elapsed time covers more than one
                // full loop.
                OnLoop();
            }

            // Choose the current texture regarding the clock
            int index = Clock / m_frameLengthMs;
            m_CurrentTex = m_TexList[index];

            return true;
        }

        public virtual void OnLoop()
        {
        }

        Texture2D[] m_TexList;
        Texture2D m_CurrentTex;
        int m_frameLengthMs;
        int m_totalAnimationTime;
        int m_clock;
    }
}
