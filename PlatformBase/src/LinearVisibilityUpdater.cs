/*
 * Blinks by time: visibility holds for the visible period, then for the invisible period, and so
 * on. Each phase is timed from the total game time at which it began.
 */
using Base;
using PlatformBaseDataTypes;
using Microsoft.Xna.Framework;

namespace PlatformBase
{
	public class LinearVisibilityUpdater : IVisibilityUpdater, IUpdatable
	{
		private bool m_visible;
		private double m_visiblePeriodMs;
		private double m_invisiblePeriodMs;
		/// <summary>
		/// Zero means not started; the first Update records the time and reports no change.
		/// </summary>
		private double m_refTime;

		public LinearVisibilityUpdater(bool a_initialVisibility, double a_visiblePeriodMs, double a_invisiblePeriodMs)
		{
			m_visible = a_initialVisibility;
			m_visiblePeriodMs = a_visiblePeriodMs;
			m_invisiblePeriodMs = a_invisiblePeriodMs;
		}

		#region IVisibilityUpdater implementation

		public virtual bool GetVisibility()
		{
			return Visible;
		}

		public virtual void SetVisibility(bool a_visible)
		{
		}

		#endregion

		#region IUpdatable implementation

		public virtual bool Update(GameTime gameTime)
		{
			if (m_refTime == .0)
			{
				m_refTime = gameTime.TotalGameTime.TotalMilliseconds;
				return false;
			}

			double ellapsed = gameTime.TotalGameTime.TotalMilliseconds - m_refTime;
			// A phase ends only when it has lasted strictly longer than its period: with periods
			// 500 and 250, a sprite shown at 1000 ms hides on the first update past 1500 and
			// reappears on the first update more than 250 ms after that.
			if (Visible)
			{
				if (ellapsed > m_visiblePeriodMs)
				{
					m_refTime = gameTime.TotalGameTime.TotalMilliseconds;
					Visible = false;
				}
			}
			else
			{
				if (ellapsed > m_invisiblePeriodMs)
				{
					m_refTime = gameTime.TotalGameTime.TotalMilliseconds;
					Visible = true;
				}
			}

			return true;
		}

		#endregion

		#region Properties

		public bool Visible
		{
			get { return m_visible; }
			set{ m_visible = value; }
		}

		#endregion
	}
}
