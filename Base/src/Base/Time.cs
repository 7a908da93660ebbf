/*
 * Keeps a static played-time total from wall-clock ticks. Reset clears it and starts a span, Pause
 * adds the running span to the total, and Resume starts a new span. Get reports only the banked
 * total as minutes and seconds, so call Pause first to include the current span.
 */
using System;
using Microsoft.Xna.Framework;

namespace Base
{
    public static class Time
    {
        // could not use GameTime because the hot seat use totalGameTime for turn time
        static long m_LastEndBreakTime;
        static long m_TotalPlayedTime;

        public static void Reset()
        {
            m_TotalPlayedTime = 0;
            m_LastEndBreakTime = DateTime.Now.Ticks;
        }

        public static void Pause()
        {
            // -1 marks the clock as paused, so a second Pause adds nothing.
            if (m_LastEndBreakTime != -1)
            {
                m_TotalPlayedTime += DateTime.Now.Ticks - m_LastEndBreakTime;
                m_LastEndBreakTime = -1;
            }
        }

        public static void Resume()
        {
            m_LastEndBreakTime = DateTime.Now.Ticks;
        }

        public static void Get(out int a_nbMinutes, out int a_nbSeconds)
        {
            int seconds = (int)(m_TotalPlayedTime / TimeSpan.TicksPerSecond);
            a_nbMinutes = seconds / 60;
            a_nbSeconds = seconds % 60;
        }
    }
}
