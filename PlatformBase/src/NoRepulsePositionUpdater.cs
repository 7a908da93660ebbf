/*
 * Position updater that never moves: it always reports the origin and ignores SetPosition and
 * every repulse, so a movable using it has its local position held at (0, 0).
 */
using Microsoft.Xna.Framework;

using Base;

namespace PlatformBase
{
    /// <summary>
    /// No repulses.
    /// </summary>
    public class NoRepulsePositionUpdater : IPositionUpdater, IUpdatable
    {
		public virtual bool Update ( GameTime gameTime )
		{
			return false;
		}

		public virtual Vector2 GetPosition ()
		{
			return new Vector2 (0, 0);
		}

		public virtual void SetPosition ( Vector2 a_position )
		{
		}

		public virtual void RightRepulse ()
		{
		}

		public virtual void LeftRepulse ()
		{
		}

        public virtual void UpRepulse()
        {
        }

		public virtual void DownRepulse ( bool handlePosition )
		{
		}
    }
}
