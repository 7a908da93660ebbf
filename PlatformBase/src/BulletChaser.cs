/*
 * Specializes a chaser so every item it allocates is a new Bullet built from the content manager,
 * picture and collision names, cluster set and collider given at creation, while the position
 * updater, baking time, item count and texture updater go to the base.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;

namespace PlatformBase
{
    public class BulletChaser : IChaser
    {
        /// <summary>
        /// Held only to hand to each Bullet in AllocateItem.
        /// </summary>
        private ContentManager m_content;
        private ClusterSet m_clusterSet;
        private string m_pictureName;
        private string m_collisionName;
        private Collider m_collider;

        /// <summary>
        /// The constructor is protected, so this is the way in; it builds and then initializes in
        /// one step.
        /// </summary>
        public static BulletChaser Create(ContentManager a_content, IPositionUpdater a_positionUpdater, int a_bakingTimeMs, int a_nbItems, Base.ITextureUpdater a_textureUpdater, string a_pictureName, string a_collisionName, ClusterSet a_clusterSet, Collider a_collider)
        {
            BulletChaser bulletchaser = new BulletChaser(a_content, a_positionUpdater, a_bakingTimeMs, a_nbItems, a_textureUpdater,a_pictureName,a_collisionName,a_clusterSet, a_collider);
            bulletchaser.Initialize();//IMPORTANT : Otherwise items will not be alloacted
            return bulletchaser;
        }


        protected BulletChaser(ContentManager a_content, IPositionUpdater a_positionUpdater, int a_bakingTimeMs, int a_nbItems, Base.ITextureUpdater a_textureUpdater, string a_pictureName, string a_collisionName, ClusterSet a_clusterSet, Collider a_collider)
            : base(a_content, a_positionUpdater, a_bakingTimeMs, a_nbItems, a_textureUpdater)
        {
            m_content = a_content;
            m_pictureName = a_pictureName;
            m_collisionName = a_collisionName;
            m_clusterSet = a_clusterSet;
            m_collider = a_collider;
        }

        /// <summary>
        /// All bullets share the same cluster set and collider references.
        /// </summary>
        public override Movable AllocateItem()
        {
            return new Bullet(m_content, m_pictureName,m_collisionName, m_clusterSet,m_collider);
        }
    }
}
