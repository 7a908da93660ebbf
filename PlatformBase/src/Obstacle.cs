/*
 * A collision actor that, after the base contact handling, reports itself as a hit to the touching
 * collider and always returns true.
 */
using Base;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using PlatformBaseDataTypes;

namespace PlatformBase
{
    public class Obstacle : RefinedCollisionActor
    {
        public Obstacle(ContentManager content, string pictureName, string collisionName, ClusterSet clusterSet, Collider a_collider)
            : base(content, pictureName, collisionName, clusterSet, a_collider, false)
        {
        }

        public override bool HandleContact(Collider a_collider, ref CollisionStruct collisionStruct)
        {
            base.HandleContact(a_collider, ref collisionStruct);

            a_collider.HandleHit(this);
            return true;
        }
    }
}
