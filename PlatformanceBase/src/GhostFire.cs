/*
 * A one-shot trigger that wakes the hero's ghost. On first hero contact it shows the ghost, plays
 * a sound, and builds a CheckPointsPathPositionUpdater from the stored speed, slow count and
 * offset, starting at checkpoint index 4. That single updater is handed both to the checkpoint
 * manager, so later checkpoint touches can redirect it, and to the ghost, which is moved by it.
 * The trigger then hides itself. Because the updater reads checkpoints 4 and 5 on construction, at
 * least six checkpoints must be registered before contact.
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
    public class GhostFire : RefinedCollisionActor
    {
        // ---------------------------------------------------------
        private CheckPointManager m_checkPointManager;
        /// <summary>
        /// Normal ghost speed in units per second. The updater starts at a third of it, by integer
        /// division, so 100 gives 33.
        /// </summary>
        private int m_ghostSpeed;
        /// <summary>
        /// Number of checkpoints past the start index the ghost covers at slow speed before
        /// switching to normal speed.
        /// </summary>
        private int m_nbSlowCheckpoints;
        /// <summary>
        /// Added to every checkpoint's world position, so the ghost follows a path shifted by this
        /// amount.
        /// </summary>
        private Vector2 m_offsetToCheckpoint;

        // ---------------------------------------------------------
        public GhostFire(ContentManager content,
                          string pictureName,
                          string collisionName,
                          ClusterSet clusterSet,
                          Hero a_hero,
                          CheckPointManager a_checkPointManager,
                          int a_ghostSpeed,
                          int a_nbSlowCheckpoints,
                          Vector2 a_offsetToCheckpoint)
                          : base(content, pictureName, collisionName, clusterSet, a_hero, false)
        {
            // These values are only stored here. They are used when the updater is built on
            // contact.
            m_checkPointManager = a_checkPointManager;
            m_ghostSpeed = a_ghostSpeed;
            m_nbSlowCheckpoints = a_nbSlowCheckpoints;
            m_offsetToCheckpoint = a_offsetToCheckpoint;
        }

        //------------------------------------------------------
        public override bool HandleContact(Collider a_collider, ref CollisionStruct collisionStruct)
        {
            // Contact is neutralised, with no parenting and default gravity, before the ghost
            // wakes.
            base.HandleContact(a_collider, ref collisionStruct);
            collisionStruct.ToParent = false;
            collisionStruct.HandleGravity = true;
            collisionStruct.Gravity = CollisionStruct.DefaultGravity;
            
            
            Hero tempHero = a_collider as Hero;
            // The ghost comes from the hero, so the hero must have been given one for this trigger
            // to do anything.
            Ghost tempGhost = tempHero.CurrentGhost;
            // Wakes the ghost only once. There is nothing to do if no ghost is assigned or it is
            // already awake.
            if(tempGhost == null
                || tempGhost.Visible)
            {
                return false;
            }
            
            // Showing the ghost also makes the check above return false on every later contact.
            tempGhost.Visible = true;
            PlatformanceBaseAudio.Instance.PlaySoundEffect((int) PlatformanceBaseSounds.AwakeGhost);
            
            //Put the ghost on the checkpoints path from index 4; at the hero's checkpoint it follows the hero.
            CheckPointsPathPositionUpdater tempCheckPointPositionUpdater = new CheckPointsPathPositionUpdater(CurrentCheckPointManager, 4,m_ghostSpeed, m_nbSlowCheckpoints, m_offsetToCheckpoint, tempHero);
            // Registering the updater lets later checkpoint changes redirect the ghost.
            CurrentCheckPointManager.CurrentCheckPointsPathPositionUpdater = tempCheckPointPositionUpdater; 
            // The same instance is shared: the manager calls its OnCheckPointReached, and the
            // ghost's update loop moves it.
            tempGhost.PositionUpdater = tempCheckPointPositionUpdater;
            
            
            // The trigger hides itself after use.
            Visible = false;
            
            // Returns true only on the contact that woke the ghost.
            return true;
        }

        //------------------------------------
        public virtual void HandleAPressed(Collider a_collider, CollisionStruct collisionStruct)
        {
        }

        // ------------------------------------------------------------
        // Fields
        //------------------------------------
        public CheckPointManager CurrentCheckPointManager
        {
            get
            {
                return m_checkPointManager;
            }
        }
        
        //------------------------------------------------------
        // End fields
        //------------------------------------------------------
    }//End GhostFire
}
