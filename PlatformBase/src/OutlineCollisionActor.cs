/*
 * A clusterizable actor that tests contact with colliders by their outline points: both
 * constructors, from asset names or from loaded textures, set its collision updater to an
 * OutlineCollisionUpdater bound to this actor.
 */
using Base;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace PlatformBase
{
    public class OutlineCollisionActor : Clusterizable
    {
        public OutlineCollisionActor(ContentManager content, string pictureName, string collisionName, ClusterSet clusterSet)
            : base(content, pictureName, collisionName, clusterSet)
        {
            CollisionUpdater = new OutlineCollisionUpdater(this);
        }

        public OutlineCollisionActor(ContentManager content, Texture2D a_pictureTex, Texture2D a_collisionTex, ClusterSet clusterSet)
            : base(content, a_pictureTex, a_collisionTex, clusterSet)
        {
            CollisionUpdater = new OutlineCollisionUpdater(this);
        }

    }
}
