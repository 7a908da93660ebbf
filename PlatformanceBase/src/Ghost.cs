/*
 * Acts on contact with a visible hero. It hides the hero and, the first time only, pauses time,
 * swaps the music for the ghost sound, and restarts the hero's death effect at the hero's
 * position. HeroDieFxTextureUpdater later sets the game status once that effect loops. The ghost's
 * motion comes from the path updater that GhostFire installs.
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
    public class Ghost : SimpleCollisionActor
    {
        /// <summary>
        /// Added to the hero's corner. For a hero at (100,50), the corner is (94,44) and the effect
        /// is placed at (89,33).
        /// </summary>
        private Vector2 m_dieFXOffset = new Vector2(-5,-11);
        
        // ---------------------------------------------------------
        public Ghost(ContentManager content,
                          string pictureName,
                          string collisionName,
                          ClusterSet clusterSet,
                          Hero a_hero)
                          : base(content, pictureName, collisionName, clusterSet, a_hero)
        {
        }

        //------------------------------------------------------
        public override bool HandleContact(Collider a_collider, ref CollisionStruct collisionStruct)
        {
            base.HandleContact(a_collider, ref collisionStruct);

            Hero tempHero = a_collider as Hero;
            // A hidden hero is respawning or already dead, so the ghost ignores it.
            if(!tempHero.Visible)
            {
                return false;
            }
            // Hiding the hero here makes the visibility check above return false on later contact
            // frames.
            tempHero.Visible = false;
            
            // Pauses time and starts the death effect only once, even if contact repeats.
            if(!tempHero.CurrentDieFx.Visible)
            {
                Time.Pause();
                
                PlatformanceBaseAudio.Instance.StopMusic();
                PlatformanceBaseAudio.Instance.PlaySoundEffect((int) PlatformanceBaseSounds.AwakeGhost);

                Vector2 tempHeroCorner = new Vector2(tempHero.WorldPosition.X - 6,tempHero.WorldPosition.Y - 6);
                tempHero.CurrentDieFx.LocalPosition = tempHeroCorner + m_dieFXOffset;
                HeroDieFxTextureUpdater tempUpdater = tempHero.CurrentDieFx.TextureUpdater as HeroDieFxTextureUpdater;
                // Resets the animation to its first frame, so OnLoop only fires after one full
                // pass.
                tempUpdater.Clock = 0;
                // HeroDieFxTextureUpdater.OnLoop checks this flag before setting the game status
                // to Over.
                tempHero.CurrentDieFx.Visible = true;
            }

            return true;
        }        
        // ---------------------------------------------------------
        // End Ghost
        // ---------------------------------------------------------
    }//End Ghost
}
