/*
 * Particle-style effect that draws a fixed number of copies of one texture, each moving along its
 * own AnimationVector2 between random start and end points taken from configured ranges. Every
 * instance gets a new System.Random built from a running seed, so the whole pattern can be
 * reproduced from the initial seed. Update advances all animations by the frame time and replaces
 * any that have ended with a newly randomized one in the same slot. Draw renders each copy centred
 * on its current position.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Base
{
    public class TextureEmitorFX
    {
        AnimationVector2[] m_AnimList;
        Texture2D m_Tex;
        int m_seed;
 
        Vector2 m_animStartRangeStart;
        Vector2 m_animStartRangeEnd;

        Vector2 m_animEndRangeStart;
        Vector2 m_animEndRangeEnd;

        int m_animDurationRangeStart;
        int m_animDurationRangeEnd;

        int m_instancesNumber;

        Animation.PlayMode m_animPlaymode;
        Animation.Interpolation m_animInterpMode;

        bool m_keepXstartValue;
        bool m_keepYstartValue;

        bool m_scatteredStart;

        public TextureEmitorFX(Texture2D a_texture, int a_instancesNumber,
                               Animation.PlayMode a_animPlaymode, Animation.Interpolation a_animInterpMode, 
                               Vector2 a_animStartRangeStart, Vector2 a_animStartRangeEnd,
                               Vector2 a_animEndRangeStart, Vector2 a_animEndRangeEnd,
                               int a_animDurationRangeStart, int a_animDurationRangeEnd,                                                              
                               bool a_keepXstartValue, bool a_keepYstartValue,
                               bool a_scatteredStart, int a_seed)
        {
            m_Tex = a_texture;
            m_instancesNumber = a_instancesNumber;
            m_seed = a_seed;

            m_animStartRangeStart = a_animStartRangeStart;
            m_animStartRangeEnd = a_animStartRangeEnd;

            m_animEndRangeStart = a_animEndRangeStart;
            m_animEndRangeEnd = a_animEndRangeEnd;

            m_animDurationRangeStart = a_animDurationRangeStart;
            m_animDurationRangeEnd = a_animDurationRangeEnd;

            m_animPlaymode = a_animPlaymode;
            m_animInterpMode = a_animInterpMode;

            m_keepXstartValue = a_keepXstartValue;
            m_keepYstartValue = a_keepYstartValue;

            m_scatteredStart = a_scatteredStart;

            m_AnimList = new AnimationVector2[m_instancesNumber];

            InitAnimations();
        }

        private void InitAnimations()
        {
            for (int i = 0; i < m_instancesNumber; ++i)
            {
                CreateNewAnimation(i);

                if (m_scatteredStart)
                {
                    // Scattering sets each clock to a random point within its duration so that
                    // instances are out of step; this also adds 1 to m_seed on top of the 77 added
                    // by CreateNewAnimation.
                    System.Random rnd = new System.Random(m_seed++);
                    m_AnimList[i].clock = rnd.Next(0, m_AnimList[i].TotalTime);
                }
            }
        }

        private void CreateNewAnimation(int a_index)
        {
            // Each instance uses a new generator seeded from m_seed, so its values depend only on
            // the seed at the time it is created.
            System.Random rnd = new System.Random(m_seed);

            // Range ends are truncated to int and Random.Next excludes its upper bound, so an X
            // range from 0 to 800 yields 0 to 799; a range whose start exceeds its end throws.
            Vector2 animStartPos = new Vector2(rnd.Next((int)m_animStartRangeStart.X, (int)m_animStartRangeEnd.X),
                                               rnd.Next((int)m_animStartRangeStart.Y, (int)m_animStartRangeEnd.Y));

            Vector2 animEndPos = new Vector2(rnd.Next((int)m_animEndRangeStart.X, (int)m_animEndRangeEnd.X),
                                             rnd.Next((int)m_animEndRangeStart.Y, (int)m_animEndRangeEnd.Y));

            // Keeping a start coordinate fixes that axis, so keeping X gives purely vertical
            // motion.
            if (m_keepXstartValue)
            {
                animEndPos.X = animStartPos.X;
            }

            if (m_keepYstartValue)
            {
                animEndPos.Y = animStartPos.Y;
            }

            m_AnimList[a_index] = new AnimationVector2(animStartPos, animEndPos, rnd.Next(m_animDurationRangeStart, m_animDurationRangeEnd));
            m_AnimList[a_index].PlayingMode = m_animPlaymode;
            m_AnimList[a_index].InterpolationType = m_animInterpMode;
            // The new animation is Stopped, so Play starts it at clock 0.
            m_AnimList[a_index].Play();

            // Advancing the seed makes the next instance differ; above 100000 it wraps, so 99990
            // becomes 100067 and then 67.
            m_seed += 77;
            if (m_seed > 100000)
            {
                m_seed -= 100000;
            }
        
        }

        /// <summary>
        /// Only Single mode reaches Ended, so Looping and Pingpong instances are never replaced.
        /// Elapsed time is the frame time in whole milliseconds.
        /// </summary>
        public void Update(GameTime gameTime)
        {
            int i = 0;
            foreach (AnimationVector2 anim in m_AnimList)
            {
                anim.update((int)gameTime.ElapsedGameTime.TotalMilliseconds);
                if (anim.Status == Animation.State.Ended)
                {
                    // Only an array slot is replaced, which array enumeration allows; the fresh
                    // animation first advances on the next Update.
                    CreateNewAnimation(i);
                }
                ++i;
            }
        }

        public void Draw(Color a_color, SmartSpriteBatch spriteBatch)
        {
            foreach (AnimationVector2 anim in m_AnimList)
            {
                // Using the texture's centre as the origin centres each copy on its animated
                // position, drawn at unit scale without rotation.
                spriteBatch.ScaledDraw(m_Tex, anim.GetCurrentValue(), null, a_color, 0, new Vector2(m_Tex.Width * 0.5f, m_Tex.Height * 0.5f), new Vector2(1, 1), SpriteEffects.None, 0);
            }
        }
    }
}
