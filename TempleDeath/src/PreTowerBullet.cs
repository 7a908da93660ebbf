/*
 * A tower bullet whose only contact behaviour is to reset the tower manager held by its base
 * class.
 */
using Microsoft.Xna.Framework;
using PlatformBase;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace TempleDeath
{
    /// <summary>
    /// Torn pritsib
    /// </summary>
    public class PreTowerBullet : TowerBullet
    {
        /// <summary>
        /// All setup is forwarded unchanged to TowerBullet.
        /// </summary>
        public PreTowerBullet( ContentManager content, string pictureName, string collisionName, ClusterSet clusterSet, Collider a_collider )
            : base( content, pictureName, collisionName, clusterSet, a_collider )
        {
        }
        /// <summary>
        /// Resetib templi seisundi
        /// </summary>
        /// <param name="a_collider">Colliderkomponent</param>
        /// <param name="collisionStruct">Kokkupuutega seotud informatsioon</param>
        public override bool HandleContact( Collider a_collider, ref CollisionStruct collisionStruct )
        {
            // Runs on every contact, whatever the collider or collision data, and then returns
            // true.
            m_towerManager.Reset();
            return true;
        }
    }
}
