/*
 * A level whose content changes at run time. A bank being loaded merges its layer objects into the
 * level's layer list, and an unloaded bank takes them back out. The bank manager is updated from
 * the level's own update.
 */
using Base;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace PlatformBase
{
	public class DynamicLevel : LevelBase
	{
		LevelBankManager m_bankManager;

		public DynamicLevel(ContentManager content, string pictureName, string collisionName, HeroBase a_hero, int a_clusterSetCellWidth, int a_clusterSetCellHeight, LevelBankManager a_bankManager)
			: base(content, pictureName, collisionName, a_hero, a_clusterSetCellWidth, a_clusterSetCellHeight)
		{
			m_bankManager = a_bankManager;
		}

		#region Load/unload and manage banks
		public void Add(LevelBank a_bank)
		{
			LayerObjectsList.Merge(a_bank.LayerObjectsList);
		}

		public void Remove(LevelBank a_bank)
		{
			LayerObjectsList.Remove(a_bank.LayerObjectsList);
		}
		#endregion

		#region IUpdatable implementation
		public override bool Update(GameTime gameTime)
		{
			// The bank manager runs before the base update, so banks changed in this frame are
			// already reflected in the layer list when the level updates.
			m_bankManager.Update(gameTime);
			base.Update(gameTime);
			return true;
		}
		#endregion

		#region Properties

		public LevelBankManager CurrentBankManager
		{
			get { return m_bankManager; }
			set { m_bankManager = value; }
		}

		#endregion
    }
}
