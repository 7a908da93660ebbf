/*
 * Clusterizable actor loaded from content names, whose collision updater is a
 * SimpleCollisionUpdater bound to this actor and the given collider.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace PlatformBase
{
    public class SimpleCollisionActor : Clusterizable
    {
		public SimpleCollisionActor ( ContentManager content, string pictureName, string collisionName, ClusterSet clusterSet, Collider a_collider ) :
			base ( content, pictureName, collisionName, clusterSet )
		{
			CollisionUpdater = new SimpleCollisionUpdater ( this, a_collider );
		}
    }
}
