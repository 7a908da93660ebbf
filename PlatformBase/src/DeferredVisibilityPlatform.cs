/*
 * A platform whose visibility comes from a DeferredVisibilityUpdater. The first contact starts
 * that timer, so the platform vanishes some time after being touched and comes back later.
 */
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using PlatformBaseDataTypes;

namespace PlatformBase
{
    public class DeferredVisibilityPlatform : Platform
    {

        //--------------------------------------------------------
        // DeferredVisibilityPlatform : C'est un constructeur.
        // 
        //--------------------------------------------------------
        public DeferredVisibilityPlatform(ContentManager content, string pictureName, string collisionName, ClusterSet clusterSet, Collider a_collider, double a_deferredTimeMs, double a_breakTimeMs)
            : base(content, pictureName, collisionName, clusterSet, a_collider)
        {
            VisibilityUpdater = new DeferredVisibilityUpdater(a_deferredTimeMs, a_breakTimeMs);
        }

        public override bool HandleContact(Collider a_collider, ref CollisionStruct collisionStruct)
        {
            base.HandleContact(a_collider, ref collisionStruct);

            // The constructor installed a DeferredVisibilityUpdater, and this cast relies on
            // VisibilityUpdater still being that type.
            DeferredVisibilityUpdater deferredVisibilityUpdater = VisibilityUpdater as DeferredVisibilityUpdater;
            // Contacts made during a running cycle do not restart it, because the reference time
            // is cleared only when the cycle ends.
            if (deferredVisibilityUpdater.Started == false)
            {
                deferredVisibilityUpdater.Started = true;
            }

            // Returns true whatever the base handler returned.
            return true;
        }
    }
}
