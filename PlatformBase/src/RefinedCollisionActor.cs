/*
 * A clusterizable actor whose collisions with the given collider are checked by a
 * RefinedCollisionUpdater, with the repulse flag passed through unchanged.
 */
using Microsoft.Xna.Framework.Content;

namespace PlatformBase
{
	public class RefinedCollisionActor : Clusterizable
	{
		public RefinedCollisionActor(ContentManager content, string pictureName, string collisionName, ClusterSet clusterSet, Collider a_collider, bool a_repulse)
			: base(content, pictureName, collisionName, clusterSet)
		{
			CollisionUpdater = new RefinedCollisionUpdater(this, a_collider, a_repulse);
		}
    }
}
