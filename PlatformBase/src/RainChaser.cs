/*
 * A bullet chaser that passes each loop event, together with its own index, to a shared manager,
 * so one manager can steer several chasers. Instances come only from Create, which builds the
 * object and then calls Initialize.
 */
using Base;
using PlatformBaseDataTypes;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace PlatformBase
{
	public class RainChaser : BulletChaser
	{
		private int m_index;
		private RainChaserManager m_rainChaserManager;

		/// <summary>
		/// The constructor is protected, so this is the only way to create an instance, and
		/// Initialize runs after all constructors have set their fields, including the index and
		/// manager.
		/// </summary>
		public static RainChaser Create(ContentManager a_content, IPositionUpdater a_positionUpdater, int a_bakingTimeMs, int a_nbItems, ITextureUpdater a_textureUpdater, string a_pictureName, string a_collisionName, ClusterSet a_clusterSet, Collider a_collider, int a_index, RainChaserManager a_rainChaserManager)
		{
			RainChaser rainChaser = new RainChaser(a_content, a_positionUpdater, a_bakingTimeMs, a_nbItems, a_textureUpdater, a_pictureName, a_collisionName, a_clusterSet, a_collider, a_index, a_rainChaserManager);
			rainChaser.Initialize();
			return rainChaser;
		}

		protected RainChaser(ContentManager a_content, IPositionUpdater a_positionUpdater, int a_bakingTimeMs, int a_nbItems, ITextureUpdater a_textureUpdater, string a_pictureName, string a_collisionName, ClusterSet a_clusterSet, Collider a_collider, int a_index, RainChaserManager a_rainChaserManager)
			: base(a_content, a_positionUpdater, a_bakingTimeMs, a_nbItems, a_textureUpdater, a_pictureName, a_collisionName, a_clusterSet, a_collider)
		{
			m_index = a_index;
			m_rainChaserManager = a_rainChaserManager;
		}

		public override void OnLoop(ref ChaserInfo a_chaserInfo)
		{
			// The info is passed by reference, so the caller sees any changes the manager makes.
			m_rainChaserManager.OnLoop(m_index, ref a_chaserInfo);
		}
	}
}
