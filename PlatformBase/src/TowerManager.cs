/*
 * Places two springs on a tower under a hidden root movable at the tower's top-left, so all
 * positions are relative to the tower. Reset puts the springs at fixed starting spots. Each spring
 * contact moves the other spring two heights above the touched one, at a random X away from it, so
 * the springs leapfrog upward.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using System;
namespace PlatformBase
{
	public class TowerManager
	{
		protected Rectangle m_towerRect;
		protected int m_height;
		protected float m_jumpSpeed;
		protected TowerSpring m_firstSpring;
		protected TowerSpring m_secondSpring;
		protected int m_springWidth;
		protected Random m_random;
		protected float m_offsetX;
		


		public TowerManager(ContentManager a_content, ClusterSet a_clusterSet, Collider a_collider, Rectangle a_towerRect, int a_height, float a_jumpSpeed, TowerSpring a_firstSpring, TowerSpring a_secondSpring, TowerBullet a_towerBullet, float a_offsetX)
		{
			m_towerRect = a_towerRect;
			m_height = a_height;
			m_jumpSpeed = a_jumpSpeed;
			m_firstSpring = a_firstSpring;
			m_secondSpring = a_secondSpring;
			m_springWidth = a_firstSpring.PictureTex.Width;
			m_offsetX = a_offsetX;
			// Seeded from the current millisecond, so at most 1000 different sequences.
			m_random = new Random(DateTime.Now.Millisecond);

			Movable rootMovable = new Movable(a_content, (string)null);
			rootMovable.LocalPosition = new Vector2(a_towerRect.X, a_towerRect.Y);
			rootMovable.Visible = false;

			m_firstSpring.Parent = rootMovable;

			m_secondSpring.Parent = rootMovable;

            if (a_towerBullet != null)
            {
				a_towerBullet.Parent = rootMovable;
				a_towerBullet.LocalPosition = new Vector2(0.0f, a_towerRect.Height - 10);
            }


			// Runs last, so the springs are placed after their parent is set.
			Reset();
		}
		
		public virtual void Reset()
		{
			// With a 200x600 tower and m_height 50, the springs start at (160, 550) and (140,
			// 450).
			m_firstSpring.LocalPosition = new Vector2(m_towerRect.Width - 40, m_towerRect.Height - m_height);
			m_secondSpring.LocalPosition = new Vector2(m_towerRect.Width - 60, m_towerRect.Height - 3 * m_height);
		}

		public virtual void HandleSpringContact(TowerSpring a_towerSpring)
		{
			// the spring has been removed in order to display the hero who has been catched
			if (a_towerSpring.LocalPosition.Y < 0)
				return;
			
			// second spring is put a bit second randomly, from the outside (relatively to the tower)
			int secondX = (int)a_towerSpring.LocalPosition.X; 
			// Starting at the touched X makes the loop run at least once when width plus offset is
			// positive. With X 160, width 20, offset 10 and a 200-wide tower, draws span -10 to
			// 189, so only values up to 130 end the loop.
			while ((secondX > a_towerSpring.LocalPosition.X - m_springWidth - m_offsetX) && (secondX < a_towerSpring.LocalPosition.X + m_springWidth + m_offsetX))
				secondX = m_random.Next(m_towerRect.Width) - m_springWidth / 2;

			TowerSpring secondSpring = a_towerSpring == m_firstSpring ? m_secondSpring : m_firstSpring;
			// A spring touched at Y 550 with m_height 50 sends the other spring to Y 450.
			secondSpring.LocalPosition = new Vector2(secondX, a_towerSpring.LocalPosition.Y - 2 * m_height);
		}
	}
}
