/*
 * Adds wall catching to gravity movement. A contact in the Right direction stops the mover and
 * holds it, skipping gravity updates while vertical input climbs. Leaving needs the stick to pass
 * through the dead zone first and then be pushed past it, which launches a small hop.
 */
using PlatformBase;
using Microsoft.Xna.Framework;

namespace PlatformBase
{
	public class GravityClimbPositionUpdater : GravityPositionUpdater
	{
		/// <summary>
		/// Half width of the dead zone for horizontal input while hanging.
		/// </summary>
		private const float c_moveXSensibility = .5f;
		private bool m_isCatching;
		bool m_xMoveResetRequested;

		public GravityClimbPositionUpdater(Vector2 a_initialPosition, Vector2 a_initialSpeed, float a_acceleration, Vector2 a_gravity, float a_friction, float a_maxHoriSpeed, float a_maxVertSpeed)
			: base(a_initialPosition, a_initialSpeed, a_acceleration, a_gravity, a_friction, a_maxHoriSpeed, a_maxVertSpeed)
		{
			m_isCatching = false;
			m_xMoveResetRequested = true;
		}

		protected void UpDownOnCatch(Vector2 a_dir)
		{
			if (!IsCatching)
				return;
			// Input is not scaled by time: a moveY of 1 raises the position by 1 on every call.
			Position = new Vector2(Position.X, Position.Y - a_dir.Y);
		}

		#region IInputHandler implementation

		public override void HandleEntry(float a_moveX, float a_moveY, float gameTimeDelta)
		{
			if (!IsCatching)
            {
				base.HandleEntry(a_moveX, a_moveY, gameTimeDelta);
				return;
			}

			UpDownOnCatch(new Vector2(.0f, a_moveY));

			// Returning to the dead zone clears the request, so a stick already held at catch time
			// cannot launch at once.
			if ((a_moveX > -c_moveXSensibility) && (a_moveX < c_moveXSensibility))
				m_xMoveResetRequested = false;

			if (m_xMoveResetRequested)
				return;

			if ((a_moveX >= c_moveXSensibility) || (a_moveX <= -c_moveXSensibility))
			{
				// A moveX of 0.8 gives speed (4.8, -2).
				Speed = new Vector2(6f * a_moveX, -2.0f);
				PlatformBaseAudio.Instance.PlaySoundEffect((int)PlatformBaseSounds.Jump);
				IsCatching = false;
			}
		}

        #endregion

        #region IPositionUpdater implementation

		public override bool IsClimbing()
		{
			return IsCatching;
		}

        #endregion

        #region IUpdatable implementation

		public override bool Update(GameTime gameTime)
		{
			if (!IsActive)
				return false;

			if (IsCatching)
				return true;

			return base.Update(gameTime);
		}
        #endregion

		#region ICollisionHandler implementation

		public bool HandleContact(Collider a_collider, CollisionStruct a_collisionStruct)
		{
			if (a_collisionStruct.Direction == ECollisionDirection.Right)
			{					
				// Only a fresh catch re-arms the request, so repeated contacts while hanging do
				// not cancel a stick that was already released.
				if (!IsCatching)
					m_xMoveResetRequested = true;

				IsCatching = true;
				Speed = new Vector2(.0f, .0f);
				return true;
			}
			return false;
		}

        #endregion

		#region Properties

		public bool IsCatching
		{
			get { return m_isCatching; }
			set { m_isCatching = value; }
		}

		#endregion		
	}
}
