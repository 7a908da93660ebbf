/*
 * A bullet that puts the tower springs back at their starting places after the usual hit handling.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace PlatformBase
{
	public class TowerBullet : Bullet
	{
        /// <summary>
        /// Not set by the constructor; it must be assigned before the first contact.
        /// </summary>
        public TowerManager m_towerManager;

		public TowerBullet(ContentManager content, string pictureName, string collisionName, ClusterSet clusterSet, Collider a_collider)
			: base(content, pictureName, collisionName, clusterSet, a_collider)
		{

		}
		
		public override bool HandleContact(Collider a_collider, ref CollisionStruct collisionStruct)
		{
            base.HandleContact(a_collider, ref collisionStruct);
			m_towerManager.Reset();
			return true;
		}
	}
}
