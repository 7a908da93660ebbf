/*
 * A platform that resolves only collisions coming from above. On a Down contact it asks the
 * collider to make a big jump with the vertical part of InjectedSpeed. It plays the spring sound
 * and returns true only for the first successful jump since its last Update. Every other contact
 * returns false, which TowerSpring relies on.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;

namespace PlatformBase
{
    public class Spring : Platform
    {
        public Spring(ContentManager content, string pictureName, string collisionName, ClusterSet clusterSet,Collider a_collider, Vector2 a_injectedSpeed)
                :base(content,pictureName,collisionName,clusterSet,a_collider)
        {
            m_injectedSpeed = a_injectedSpeed;
            // Relies on the base constructor having created a RefinedCollisionUpdater, so that it
            // can be limited to downward contacts.
            RefinedCollisionUpdater colUpdater = CollisionUpdater as RefinedCollisionUpdater;
            colUpdater.ResolveOnlyDownCollision = true;
        }

        public override bool HandleContact(Collider a_collider, ref CollisionStruct collisionStruct)
        {
            base.HandleContact(a_collider, ref collisionStruct);

            if (collisionStruct.Direction == ECollisionDirection.Down)
            {
                if (a_collider.TestAndHandleBigJump(m_injectedSpeed.Y))
                {
                    if (!m_soundPlayed)
                    {
                        PlatformBaseAudio.Instance.PlaySoundEffect((int)PlatformBaseSounds.SpringJump);
                        m_soundPlayed = true;
                        // A second successful jump in the same frame skips this branch and returns
                        // false.
                        return true;
                    }
                }
            }

            return false;
        }

        public override bool Update(GameTime gameTime)
        {
            // Clearing the flag each frame lets the next frame play the sound and return true
            // again.
            m_soundPlayed = false;
            return base.Update(gameTime);
        }

        public override void HandleAPressed(Collider a_collider, CollisionStruct collisionStruct)
        {
            // there is nothing to do when A Button is pressed.
        }

        public override void HandleAPressed(Collider a_collider, CollisionStruct collisionStruct,float a_value)
        {
        }

        /// <summary>
        /// Returning false means A presses on a spring do not wait for a release.
        /// </summary>
        public override bool OnlyResolveAButtonIfHasBeenReleased()
        {
            return false;
        }

        public Vector2 InjectedSpeed
        {
            get { return m_injectedSpeed; }
            set { m_injectedSpeed = value; }
        }

        private Vector2 m_injectedSpeed;
        bool m_soundPlayed;
    }
}
