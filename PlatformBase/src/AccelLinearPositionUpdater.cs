/*
 * Moves along the base linear path, speeding up 3 percent on each update and dropping back to the
 * starting speed each time the end is reached.
 */
using Base;
using PlatformBaseDataTypes;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace PlatformBase
{
	public class AccelLinearPositionUpdater : LinearPositionUpdater
	{
		protected float m_initialSpeed;

		public AccelLinearPositionUpdater(LinearPositionUpdaterParams a_params, bool a_considerY) 
			: base(a_params, a_considerY)
		{
			m_initialSpeed = a_params.Speed;
		}

		public override void OnReachEnd()
		{
			Speed = m_initialSpeed;
		}

		public override bool Update(GameTime gameTime)
		{
			base.Update(gameTime);
			// Growth compounds per update, not per second: a speed of 2 becomes 2.06, then about
			// 2.12, and roughly doubles after 24 updates.
			Speed *= 1.03f;
			return true;
		}

		public float InitialSpeed
		{
			get { return m_initialSpeed; }
			set { m_initialSpeed = value; }
		}
	}
}
