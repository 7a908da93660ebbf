/*
 * A refined-collision actor whose contacts, after the base handling runs, are handed to the
 * colliding object's GravityClimbPositionUpdater when it has one, so that updater decides the
 * result reported for the contact.
 */
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using PlatformBaseDataTypes;

namespace PlatformBase
{
    public class Creeper : RefinedCollisionActor
    {
        public Creeper(ContentManager content, string pictureName, string collisionName, ClusterSet clusterSet, Collider a_hero)
            : base(content, pictureName, collisionName, clusterSet, a_hero,false)
        {
        }

        public override bool HandleContact(Collider a_collider, ref CollisionStruct collisionStruct)
        {
            // Looked up before the base call; colliders without a GravityClimbPositionUpdater just
            // get the base result.
            GravityClimbPositionUpdater positionUpdater = a_collider.PositionUpdater as GravityClimbPositionUpdater;

            bool ret = base.HandleContact(a_collider, ref collisionStruct);
            if (positionUpdater == null)
            {
                return ret;
            }
            // The base result is still computed but then discarded, and the climb updater receives
            // the collision struct as the base call left it.
            return positionUpdater.HandleContact(a_collider,collisionStruct) ;
        }
    }
}
