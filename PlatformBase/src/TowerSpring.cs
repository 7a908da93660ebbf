/*
 * A spring that tells its tower manager about a contact only when the base Spring handler returns
 * true, meaning the first successful jump since its last Update.
 */
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using PlatformBaseDataTypes;

namespace PlatformBase
{
    public class TowerSpring : Spring
    {
        public TowerSpring(ContentManager content, string pictureName, string collisionName, ClusterSet clusterSet, Collider a_collider, Vector2 a_injectedSpeed)
               : base(content, pictureName, collisionName, clusterSet, a_collider, a_injectedSpeed)
        {
        }

        //--------------------------------------------------------
        // HandleContact : redéfinition de la méthode de Clusterizable
        // 
        //--------------------------------------------------------
        public override bool HandleContact(Collider a_collider, ref CollisionStruct collisionStruct)
        {
            if (base.HandleContact(a_collider, ref collisionStruct))
            {
                m_towerManager.HandleSpringContact(this);
                return true;
            }

            return false;
        }

        
        /// <summary>
        /// Nothing here assigns this field, so it must be set before a contact that can return
        /// true.
        /// </summary>
        public TowerManager m_towerManager;
    }
}
