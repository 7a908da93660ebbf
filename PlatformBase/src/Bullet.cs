/*
 * A collision actor that runs the base contact handling on contact and then reports itself as a
 * hit to the collider it touched.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace PlatformBase
{
	public class Bullet : SimpleCollisionActor
	{

		public Bullet(ContentManager content, string pictureName, string collisionName, ClusterSet clusterSet, Collider a_collider)
			: base(content, pictureName, collisionName, clusterSet, a_collider)
		{
			
		}
		
		public override bool HandleContact(Collider a_collider, ref CollisionStruct collisionStruct)
		{
            base.HandleContact(a_collider, ref collisionStruct);
			// Passes this bullet so the collider can place its reaction relative to the bullet, as
			// ExplosiveCollider does with the bullet's world position.
			a_collider.HandleHit(this);
			return true;
		}
	}
}
