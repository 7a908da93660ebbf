/*
 * Builds a deferred-visibility platform that reacts only to contacts on anchor-colored pixels.
 * Other contacts return false before the base handling runs, so they are ignored entirely. The
 * constructor also installs a new DeferredVisibilityUpdater with the same deferral and break times
 * it passes to the base.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using PlatformBase;
using Base;

namespace PlatformanceBase
{
    // ------------------------------------------------------------
    // PrincessDoor
    // ------------------------------------------------------------
    public class PrincessDoor : DeferredVisibilityPlatform
    {
        //---------------------------------------------------------
        public PrincessDoor(ContentManager content,
                    string pictureName,
                    string collisionName,
                    ClusterSet clusterSet,
                    Hero a_hero,
                    double a_deferredTimeMs,
                    double a_breakTimeMs)
                    :base(content, pictureName, collisionName, clusterSet, a_hero, a_deferredTimeMs, a_breakTimeMs)
        {
            // Replaces whatever visibility updater the base set up, using the same two timings.
            VisibilityUpdater = new DeferredVisibilityUpdater(a_deferredTimeMs, a_breakTimeMs);
        }

        //------------------------------------------------------
        public override bool HandleContact(Collider a_collider, ref CollisionStruct collisionStruct)
        {
            // Only the anchor color counts; any other color returns false and skips the base
            // contact handling.
            if(collisionStruct.CollisionColor != Collidable.AnchorColor)
            {
                return false;
            }

            // The base result is ignored and the contact is reported as handled.
            base.HandleContact(a_collider, ref collisionStruct);
            return true;
        }
        // ---------------------------------------------------------
        // End PrincessDoor
        // ---------------------------------------------------------
    }
}
