/*
 * A bank manager that keeps the dynamic level it serves, readable and replaceable through
 * CurrentLevel.
 */
using Base;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace PlatformBase
{
	public class LevelBankManager : BankManager
	{
		private DynamicLevel m_level;

		public LevelBankManager(DynamicLevel a_level)
		{
			m_level = a_level;
		}

		public DynamicLevel CurrentLevel
		{
			get { return m_level; }
			set { m_level = value; }
		}
	}
}
