/*
 * Per-item state for a chaser loop: the item's elapsed time within the loop, whether it should be
 * shown on its next pass, and the movable whose position and visibility the chaser drives.
 */
namespace PlatformBase
{
    public class ChaserInfo
    {
        private int m_timeMs;
        private bool m_visible;
        private Movable m_movable;

        public ChaserInfo ( int a_timeMs, bool a_visible, Movable a_movable )
        {
            m_timeMs = a_timeMs;
            m_visible = a_visible;
            m_movable = a_movable;
        }

        public int TimeMs
        {
            get { return m_timeMs; }
            set { m_timeMs = value; }
        }

        public bool Visible
        {
            get { return m_visible; }
            set { m_visible = value; }
        }

        public Movable CurrentMovable
        {
            get { return m_movable; }
            set { m_movable = value; }
        }
    }
}
