/*
 * A chaser whose items are Platform objects. Create builds the chaser, stores the content manager,
 * the picture and collision names, the cluster set and the collider, and then runs Initialize.
 * AllocateItem then builds each Platform from those stored values, so every item shares the same
 * pictures, cluster set and collider.
 */
using System;
using BaseAlias = Base;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using PlatformBaseDataTypes;

namespace PlatformBase
{
    public class PlatformChaser : IChaser
    {
        /// <summary>
        /// This factory calls Initialize after all the fields are set, because AllocateItem needs
        /// the cluster set and the collider.
        /// </summary>
        public static PlatformChaser Create(ContentManager a_content, IPositionUpdater a_positionUpdater, 
                    int a_bakingTimeMs, int a_nbItems, BaseAlias.ITextureUpdater a_textureUpdater, String a_pictureName,String a_collisionName,ClusterSet a_clusterSet, Collider a_collider)
        {
            PlatformChaser ret = new PlatformChaser(a_content, a_positionUpdater, a_bakingTimeMs, a_nbItems, a_textureUpdater, a_pictureName,a_collisionName,a_clusterSet,a_collider);
            ret.Initialize();
            return ret;
        }

        /// <summary>
        /// The constructor is protected, so callers must go through Create and cannot skip the
        /// Initialize step.
        /// </summary>
        protected PlatformChaser(ContentManager a_content, IPositionUpdater a_positionUpdater, int a_bakingTimeMs, int a_nbItems, BaseAlias.ITextureUpdater a_textureUpdater,String a_pictureName,String a_collisionName,ClusterSet a_clusterSet,Collider a_collider)
            :base(a_content, a_positionUpdater, a_bakingTimeMs, a_nbItems, a_textureUpdater)
        {
            // These fields are assigned only after the base constructor has returned, which is why
            // item allocation has to wait until Initialize is called from Create.
            m_content = a_content;
            m_pictureName = a_pictureName;
            m_collisionName = a_collisionName;
            m_clusterSet = a_clusterSet;
            m_collider = a_collider;

        }

        /// <summary>
        /// Each new platform is registered with the same cluster set and collider.
        /// </summary>
        public override Movable AllocateItem()
        {
            return new Platform(m_content, m_pictureName,m_collisionName,m_clusterSet,m_collider);
        }

        private ContentManager m_content;
        private String m_pictureName;
        private String m_collisionName;
        /// <summary>
        /// Every platform from AllocateItem is built with this same cluster set instance.
        /// </summary>
        private ClusterSet m_clusterSet;
        private Collider m_collider;
    }
}
