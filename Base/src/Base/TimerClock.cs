/*
 * Tracks elapsed milliseconds against a fixed total. The constructor sets the total and zeroes the
 * current time, UpdateClock adds whatever amount the caller passes, and CheckEnded reports when
 * current reaches total. For example, with a total of 1000 and three updates of 400, the clock
 * ends after the third update at 1200. Nothing clamps the value, so a negative update winds it
 * back.
 */
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;

namespace Base
{
    public class TimerClock
    {
        //all attributes in ms
        private int m_totalTime;
        private int m_currentTime;

        public TimerClock(int a_totalTime_inMS)
        {
            m_totalTime = a_totalTime_inMS;
            CurrentTime = 0;
        }

        public int TotalTime
        {
            get { return m_totalTime; }
            set { m_totalTime = value; }
        }

        public int CurrentTime
        {
            get { return m_currentTime; }
            set { m_currentTime = value; }
        }

        public void UpdateClock(int a_time)
        {
            CurrentTime += a_time;
        }

        /// <summary>
        /// A total of zero or less reports ended right away.
        /// </summary>
        public bool CheckEnded()
        {
            if (CurrentTime >= TotalTime)
            {
                return true;
            }
            else
            {
                return false;
            }   
        }
    }
}
