/*
 * The level goal. On contact with the hero it pauses time and marks the princess in the hero's
 * completion, but only the first time. On every contact it sets the game status to Success.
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
    public class Princess : RefinedCollisionActor
    {
        // ---------------------------------------------------------
        public Princess(ContentManager content,
                          string pictureName,
                          string collisionName,
                          ClusterSet clusterSet,
                          Hero a_hero)
                          : base(content, pictureName, collisionName, clusterSet, a_hero, false)
        {
        }

        //------------------------------------------------------
        public override bool HandleContact(Collider a_collider, ref CollisionStruct collisionStruct)
        {
            base.HandleContact(a_collider, ref collisionStruct);

            // The collider is used as a Hero, so only the hero is expected to reach this contact.
            Hero tempHero = a_collider as Hero;
            // Pausing and setting the completion happen only on the first contact. Later frames
            // just keep the status.
            if(tempHero.GameStatus != EGameStatus.Success)
            {
                Time.Pause();
                // Completion is changed through its own method rather than replaced, so it keeps
                // any value a checkpoint copied in earlier.
                tempHero.Completion.SetPrincess();
            }
            // The status is set after the check above. The second contact frame already sees
            // Success and skips the pause.
            tempHero.GameStatus = EGameStatus.Success;
            
            return true;
        }
        // ---------------------------------------------------------
        // End Princess
        // ---------------------------------------------------------
    }//End Princess
}
