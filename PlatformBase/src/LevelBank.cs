/*
 * A bank that adds its layer objects to the level when loaded and removes them when unloaded.
 */
using Base;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
namespace PlatformBase
{
	public class LevelBank : Bank
	{
		private DynamicLevel m_level;

		public LevelBank(DynamicLevel a_level)
		{
			m_level = a_level;
		}
		// Manage incoming and outgoing banks
        public override void Unload()
        {
			// The level drops this bank's objects before the base unload runs, and Load adds them
			// before the base load.
			m_level.Remove(this);
			base.Unload();
        }

		public override void Load()
		{
			m_level.Add(this);
			base.Load();
		}

		public DynamicLevel CurrentLevel
		{
			get { return m_level; }
			set { m_level = value; }
		}
	}
}
