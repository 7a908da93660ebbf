/*
 * Reveals a string as a growing prefix, typewriter style: update, called once per frame, lengthens
 * ResultString at a rate given in characters per millisecond, and once the prefix reaches the full
 * length the whole string is shown and IsDone stays true.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace Base
{
    public class AppearingString
    {
        string m_baseString = "";
        string m_appearingString = "";
        float m_stringRemoveIndex=1;
        float m_stringRemoveSpeed=0.05f;
        private bool m_isDone;

        public string ResultString
        {
            get { return m_appearingString; }
        }

        public bool IsDone
        {
            get { return m_isDone; }
        }

        public AppearingString(string a_stringToAnimate, float a_speed)
        {
            m_baseString = a_stringToAnimate;
            m_stringRemoveSpeed = a_speed;
        }

        public void update(GameTime gameTime)
        {
            if (!m_isDone)
            {
                if ((int)m_stringRemoveIndex < m_baseString.Length)
                {
                    m_appearingString = m_baseString.Remove((int)m_stringRemoveIndex);
                    // Elapsed milliseconds are truncated to a whole number first, so at speed 0.05
                    // a 16.7 ms frame adds 16 × 0.05 = 0.8 characters.
                    m_stringRemoveIndex += m_stringRemoveSpeed * (int)gameTime.ElapsedGameTime.TotalMilliseconds;
                }
                else
                {
                    m_appearingString = m_baseString;
                    m_isDone = true;
                }
            }
        }
    }
}
