/*
 * Extends HeroBase with checkpoint respawn, hit counting and a hit effect. A hit first stops any
 * climbing catch, then asks the CheckPointManager to snap the hero to the active checkpoint; only
 * when the manager reports success is a hit counted, the hit sound played, the hit effect shown
 * where the hero was, and the hero hidden with its gravity updater switched off. Jumps are only
 * allowed while the hero is not moving upward. The manager and ghost are assigned through setters
 * after construction and must be set before a hit or snap occurs.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Base;
using PlatformBase;

namespace PlatformanceBase
{
    // ------------------------------------------------------------
    // Hero
    // ------------------------------------------------------------
    public class Hero : HeroBase
    {
        //---------------------------------------------------------
        private CheckPointManager m_checkPointManager;
        /// <summary>
        /// Only stored and exposed here.
        /// </summary>
        private Ghost m_ghost;
        private PlatformanceCompletionEnum m_completion;
        /// <summary>
        /// Counts successful snaps from SnapToActiveCheckpoint; SnapToActiveCheckpointNoHit leaves
        /// it unchanged.
        /// </summary>
        private int m_nbHits;
        /// <summary>
        /// Added to the position captured before the snap, which is already WorldPosition minus 6,
        /// so the effect sits at WorldPosition plus (-11, -17): (100, 200) gives (89, 183).
        /// </summary>
        private Vector2 m_hitFXOffset = new Vector2(-5,-11);

        // -------------------------------------------------------
        public Hero(ContentManager content,
                    string pictureName,
                    string collisionName)
            : base(content, pictureName, collisionName)
        {
            // Uses the registered creator's GetDefault result cast to PlatformanceCompletionEnum;
            // the base class version of GetDefault returns null.
            m_completion = (PlatformanceCompletionEnum) PlatformanceCompletionEnum.Create().GetDefault();
            m_nbHits = 0;
        }

        // ---------------------------------------------------------
        // Fields
        // ------------------------------------------------------------

        // ------------------------------------------------------------
        public CheckPointManager CurrentCheckPointManager
        {
            get
            {
                return m_checkPointManager;
            }

            set
            {
                m_checkPointManager = value;
            }
        }

        // ------------------------------------------------------------
        public Ghost CurrentGhost
        {
            get
            {
                return m_ghost;
            }

            set
            {
                m_ghost = value;
            }
        }
       
        // ------------------------------------------------------------
        public PlatformanceCompletionEnum Completion
        {
            get
            {
                return m_completion;
            }

            set
            {
                m_completion = value;
            }
        }
        
        // ------------------------------------------------------------
        public int NbHits
        {
            get
            {
                return m_nbHits;
            }

            set
            {
                m_nbHits = value;
            }
        }
        
        // ------------------------------------------------------------
        // End fields
        // ------------------------------------------------------------

        // ------------------------------------------------------------
        public void SnapToActiveCheckpointNoHit()
        {
            // Moves the hero without counting a hit, playing a sound, showing the effect or hiding
            // the hero.
            CurrentCheckPointManager.SnapToActiveCheckpoint(this);
        }
        // ------------------------------------------------------------
        public override bool HandleHit(Collidable a_collidable)
        {
            // The 'as' cast leaves catching untouched when the hero uses any other position
            // updater.
            GravityClimbPositionUpdater tempUpdater = PositionUpdater as GravityClimbPositionUpdater;
            
            if(tempUpdater != null)
            {
                tempUpdater.IsCatching = false;
            }
            
            // The snap result is ignored; the hit is reported as handled either way.
            SnapToActiveCheckpoint();
            
            return true;
        }
        // ------------------------------------------------------------
        public override bool TestAndHandleJump()
        {
            // Expects the position updater to be a GravityPositionUpdater.
            GravityPositionUpdater tempUpdater = PositionUpdater as GravityPositionUpdater;
            // Jumping subtracts JumpSpeed from Y, so negative Y is upward and a jump is refused
            // while already rising: Speed.Y 0 with JumpSpeed 5 becomes -5.
            if(tempUpdater.Speed.Y >= 0)
            {
                tempUpdater.Speed = new Vector2(tempUpdater.Speed.X, tempUpdater.Speed.Y - JumpSpeed);
                return true;
            }
            
            return false;
        }
        
        // ------------------------------------------------------------
        public virtual bool SnapToActiveCheckpoint()
        {
            // Captured before the snap moves the hero, so the effect appears where the hit
            // happened.
            Vector2 tempOldPosition = new Vector2(WorldPosition.X - 6,WorldPosition.Y - 6);
            
            if(CurrentCheckPointManager.SnapToActiveCheckpoint(this))
            {
                m_nbHits++;               
                PlatformBaseAudio.Instance.PlaySoundEffect((int) PlatformBaseSounds.Hit);

                //Show hit fx
                CurrentHitFx.LocalPosition = tempOldPosition + m_hitFXOffset;
                HeroHitFxTextureUpdater tempUpdater = CurrentHitFx.TextureUpdater as HeroHitFxTextureUpdater;
                // Resetting the clock restarts the effect's animation from its start.
                tempUpdater.Clock = 0;
                CurrentHitFx.Visible = true;

                // The hero stays hidden and its gravity updater inactive; nothing in this class
                // turns them back on.
                Visible = false;
                
                GravityPositionUpdater tempPositionUpdater = PositionUpdater as GravityPositionUpdater;
                tempPositionUpdater.IsActive = false;
                return true;
            }
            
            return false;
        }
    }//End Hero
}
