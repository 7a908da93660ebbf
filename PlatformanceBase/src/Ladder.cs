/*
 * Makes an actor that replaces the gravity of any collider touching it with its own value.
 * Pressing A on a part whose collision color is the water color injects a fixed speed into the
 * collider. With repulse on, a collider landing on it from above is parented to it and its gravity
 * is switched off, so it rides the ladder.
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
    public class Ladder : RefinedCollisionActor, IInputHandler
    {
        /// <summary>
        /// Applied to every contact, whatever the direction.
        /// </summary>
        private Vector2 m_gravity;
        /// <summary>
        /// Only used by the two-argument HandleAPressed on water-colored pixels.
        /// </summary>
        private Vector2 m_injectedSpeed;
        /// <summary>
        /// Passed to the base constructor and also kept to decide parenting on downward contacts.
        /// </summary>
        private bool m_repulse;

        // ---------------------------------------------------------
        public Ladder(
            ContentManager content,
            string pictureName,
            string collisionName,
            ClusterSet clusterSet,
            Hero a_hero,
            Vector2 a_gravity,
			Vector2 a_injectedSpeed,
            bool a_repulse = false
            )
            : base(content, pictureName, collisionName, clusterSet, a_hero, a_repulse)
        {
            m_gravity = a_gravity;
            m_injectedSpeed = a_injectedSpeed;
            m_repulse = a_repulse;
        }

        // ---------------------------------------------------------
        public virtual void HandleAPressed(Collider a_collider, CollisionStruct collisionStruct)
        {
            // Pixels of any other collision color ignore the press.
            if(collisionStruct.CollisionColor == Collidable.WaterColor)
            {
                a_collider.HandleSpeedInjection(m_injectedSpeed);
            }
        }

        // ---------------------------------------------------------
        public virtual void HandleAPressed(Collider a_collider, CollisionStruct collisionStruct, float a_value)
        {
        }

        // ---------------------------------------------------------
        public virtual bool OnlyResolveAButtonIfHasBeenReleased()
        {
            // Returns true for every ladder; subclasses can override it.
            return true;
        }
        
        // ---------------------------------------------------------
        public override bool HandleContact(Collider a_collider, ref CollisionStruct collisionStruct)
        {
            base.HandleContact(a_collider, ref collisionStruct);
            // Set after the base handling so the ladder's gravity replaces whatever the base
            // chose.
            collisionStruct.Gravity = m_gravity;

            // Only a downward contact with repulse on parents the collider; other contacts keep
            // the base's parenting and gravity handling.
            if (m_repulse
                && collisionStruct.Direction == ECollisionDirection.Down)
            {
                a_collider.Parent = this;
                collisionStruct.ToParent = true;
                collisionStruct.HandleGravity = false;
            }

            // Every contact is reported as handled.
            return true;
        }        
        // ---------------------------------------------------------
        // End Ladder
        // ---------------------------------------------------------
    }//End Ladder
}
