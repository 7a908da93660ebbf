/*
 * Swings a bridge between flat and upright. Rotation moves by speed times elapsed seconds and is
 * clamped at a quarter turn and just above zero. At each bound the direction reverses after a
 * pause of just over half a second.
 */
using Base;
using PlatformBaseDataTypes;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace PlatformBase
{
	public class DrawBridge : RotationActor
	{
		bool m_isStopped;
		int m_sinceStopMs;

		public DrawBridge(ContentManager content, string pictureName, string collisionName, ClusterSet clusterSet, Collider a_collider, float a_speed, int a_rotationCenterX, int a_rotationCenterY)
			: base(content, pictureName, collisionName, clusterSet, a_collider, a_speed, a_rotationCenterX, a_rotationCenterY)
		{
			m_isStopped = false;
			Rotation = 0.001f;
		}

		#region IUpdatable implementation
		/// <summary>
		/// Does not call the RotationActor Update, so the step below is the only rotation applied
		/// per frame.
		/// </summary>
		public override bool Update(GameTime gameTime)
		{
			float elapsedTimeSinceLastUpdate =  (float)gameTime.ElapsedGameTime.TotalMilliseconds;

			if (m_isStopped)
			{
				// Truncates each frame's milliseconds: at 16.67 ms frames it adds 16 each time and
				// resumes on the 32nd frame, at 512.
				m_sinceStopMs += (int)gameTime.ElapsedGameTime.TotalMilliseconds;
				if (m_sinceStopMs > 500)
				{
					m_isStopped = false;
				}
				else
					return false;
			}

			Rotation += elapsedTimeSinceLastUpdate * m_speed / 1000.0f;
			if (Rotation > (float)(System.Math.PI / 2.0f))
			{
				Rotation = (float)(System.Math.PI / 2.0f);
				m_isStopped = true;
				m_sinceStopMs = 0;
				m_speed = -m_speed;
			}
			else if (Rotation < .00001f)
			{
				Rotation = .00001f;
				m_isStopped = true;
				m_sinceStopMs = 0;
				m_speed = -m_speed;
			}
			return true;
		}
		#endregion
    }
}
