/*
 * Adds a return-way mode to the tower spring logic. While ReturnWay is false, Reset and spring
 * contacts fall through to the base class; while it is true, this class repositions both springs
 * instead. ReturnWay is a plain flag, so a change takes effect on the next Reset or spring
 * contact.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using PlatformBase;
using PlatformBaseDataTypes;

namespace TempleDeath
{
    public class TempleDeathTowerManager : TowerManager
    {
        bool m_returnWay;

        public TempleDeathTowerManager(ContentManager a_content, ClusterSet a_clusterSet,
            Collider a_collider, Rectangle a_towerRect, int a_height, float a_jumpSpeed,
            TowerSpring a_firstSpring, TowerSpring a_secondSpring, TowerBullet a_towerBullet, float a_offsetX)
            : base(a_content, a_clusterSet, a_collider, a_towerRect, a_height, a_jumpSpeed,
            a_firstSpring, a_secondSpring, a_towerBullet, a_offsetX)
        {
            m_returnWay = false;
        }

        public override void Reset()
        {
            if (m_returnWay)
            {
                // With h as m_height, the first spring goes to y = Height - 27h and the second to
                // y = Height - 29h. The second spring therefore sits 2h higher and 20 pixels
                // further left.
                m_firstSpring.LocalPosition = new Vector2(m_towerRect.Width - 40, m_towerRect.Height - m_height - 26 * m_height);
                m_secondSpring.LocalPosition = new Vector2(m_towerRect.Width - 60, m_towerRect.Height - 3 * m_height - 26 * m_height);
            }
            else
            {
                base.Reset();            
            }
        }

        public override void HandleSpringContact(TowerSpring a_towerSpring)
        {
            if (m_returnWay) 
            {
                //ici on teste si le spring est dans le bon sens ou pas
                if (a_towerSpring.LocalPosition.Y > m_towerRect.Height - 3 * m_height)
                    return;

                // Starting from the touched spring's x makes the loop run at least once. It
                // redraws until x falls outside the open band x ± (m_springWidth + m_offsetX); for
                // example, with x=100, width 40 and offset 10, it rejects every value from 51 to
                // 149.
                int randomPosition = (int)a_towerSpring.LocalPosition.X;
                while (randomPosition > a_towerSpring.LocalPosition.X - m_springWidth - m_offsetX 
                    && randomPosition < a_towerSpring.LocalPosition.X + m_springWidth + m_offsetX) 
                {
                    //on definit que la nouvelle position ne doit pas etre en face de la plateforme superieure et que le protoon peut passer entre les deux
                    randomPosition = m_random.Next(m_towerRect.Width) - m_springWidth / 2;
                }

                TowerSpring otherSpring = a_towerSpring == m_firstSpring ? m_secondSpring : m_firstSpring;
                //on place le dernier spring sous le premier
                otherSpring.LocalPosition = new Vector2(randomPosition, a_towerSpring.LocalPosition.Y + 2 * m_height);
            }
            else 
            {
                base.HandleSpringContact(a_towerSpring);
            }

        }

        public bool ReturnWay
        {
            get { return m_returnWay; }
            set { m_returnWay = value; }
        }


    }
}
