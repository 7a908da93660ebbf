/*
 * A visibility timer that waits to be started. On the first Update after Started is set, it
 * records a reference time. Once more than the deferred time has passed it hides the object, and
 * once more than the deferred time plus the break time has passed it shows the object again. It
 * then clears Started and the reference time, so a later start begins a new cycle. With 500 and
 * 2000 ms, the object is visible up to 500 ms, hidden until 2500 ms, then visible again.
 */
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using PlatformBaseDataTypes;

namespace PlatformBase
{
    public class DeferredVisibilityUpdater : Base.IVisibilityUpdater
    {
        public DeferredVisibilityUpdater(double a_deferredTimeMs, double a_breakTimeMs)
        {
            m_deferredTimeMs = a_deferredTimeMs;
            m_breakTimeMs = a_breakTimeMs;
        }

        public virtual bool GetVisibility()
        {
            return Visible;
        }

        /// <summary>
        /// Ignores the request, so only the timer changes visibility.
        /// </summary>
        public virtual void SetVisibility(bool a_visible)
        {
        }

        public virtual bool Update(GameTime gameTime)
        {
            if (!Started)
            {
                return false;
            }

            // A reference time of 0 means no cycle has been timed yet. That frame only records the
            // time and reports no update.
            if (m_refTime == 0)
            {
                m_refTime = gameTime.TotalGameTime.TotalMilliseconds;
                return false;
            }

            double timeDiff = gameTime.TotalGameTime.TotalMilliseconds - m_refTime;
            if (timeDiff > m_deferredTimeMs)
            {
                if (timeDiff > (m_deferredTimeMs + m_breakTimeMs))
                {
                    Visible = true;
                    Started = false;
                    m_refTime = 0;
                }
                else
                {
                    Visible = false;
                }
            }

            return true;
        }

        public bool Visible
        {
            set
            {
                m_visible = value;
            }
            get
            {
                return m_visible;
            }
        }

        public bool Started
        {
            set
            {
                m_started = value;
            }
            get
            {
                return m_started;
            }
        }

        private double m_deferredTimeMs;
        private double m_breakTimeMs;

        private bool m_started;
        /// <summary>
        /// Starts visible, so nothing is hidden before the timer runs.
        /// </summary>
        private bool m_visible = true;

        double m_refTime;
    }
}
