/*
 * Bundles a position, a rotation and a scale animation so they can be played forward, played
 * backward, reset or marked ended together, each call forwarding the same operation to all three
 * in turn. QueryAnimationsState reports whether the three share one state, which lets callers wait
 * for the whole set rather than for one animation.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Base
{
    public class AnimationSet
    {
        private AnimationVector2 m_animPosition;
        private AnimationFloat m_animRotation;
        private AnimationFloat m_animScale;

        public AnimationSet()
        {
            // The default set passes (0,0) and (500,500) for position, 0 and 90 for rotation, and
            // 3 and 1 for scale, each with the Medium duration from Animation.Time.
            AnimPosition = new AnimationVector2(new Vector2(0, 0), new Vector2(500, 500), (int)Animation.Time.Medium);
            AnimRotation = new AnimationFloat(0f, 90f, (int)Animation.Time.Medium);
            AnimScale = new AnimationFloat(3f, 1f, (int)Animation.Time.Medium);
        }

        public AnimationVector2 AnimPosition
        {
            get { return m_animPosition; }
            set { m_animPosition = value; }
        }

        public AnimationFloat AnimRotation
        {
            get { return m_animRotation; }
            set { m_animRotation = value; }
        }

        public AnimationFloat AnimScale
        {
            get { return m_animScale; }
            set { m_animScale = value; }
        }

        /// <summary>
        /// Plays all animations.
        /// </summary>
        public void PlaySet()
        {
            AnimPosition.Play();
            AnimRotation.Play();
            AnimScale.Play();
        }

        /// <summary>
        /// Plays all animations in the inverse direction.
        /// </summary>
        public void PlayBackwardSet()
        {
            AnimPosition.PlayBackward();
            AnimRotation.PlayBackward();
            AnimScale.PlayBackward();
        }

        /// <summary>
        /// Resets all animations.
        /// </summary>
        public void ResetSet()
        {
            AnimPosition.Reset();
            AnimRotation.Reset();
            AnimScale.Reset();
        }

        /// <summary>
        /// Marks all animations as ended.
        /// </summary>
        public void SetToEnded()
        {
            // Assigns Status directly rather than playing the animations through to their end.
            AnimPosition.Status = Animation.State.Ended;
            AnimRotation.Status = Animation.State.Ended;
            AnimScale.Status = Animation.State.Ended;
        }

        /// <summary>
        /// Tells whether all the animations are in the specified state.
        /// </summary>
        public bool QueryAnimationsState(Animation.State a_state)
        {
            // True only when all three match; if even one differs, for instance position Ended
            // while scale is in another state, the result is false.
            if ((AnimPosition.Status == a_state) && (AnimRotation.Status == a_state)
                && AnimScale.Status == a_state)
            {
                return true;
            }
            return false;
        }
    }
}
