/*
 * Treats a level picture as a collidable and, when both cell sizes are nonzero, lays a ClusterSet
 * grid over it. HandleCollision resolves one collider against the level and every clusterizable in
 * the grid cells its sprite rectangle covers, then decides whether the collider keeps a parent and
 * which gravity its GravityPositionUpdater uses. A Down contact with the level parents the
 * collider to it and turns its gravity off.
 */
using System.Collections.Generic;
using Base;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace PlatformBase
{
    public class LevelBase : Collidable, IUpdatable, IInputHandler
    {
        public const int m_cClusterSetCellWidth = 10;
        public const int m_cClusterSetCellHeight = 12;
        private Base.Collections.MultiValueDictionary<int, Drawable> m_layerObjectsList;
        private Color m_collisionColor;
        private Texture2D m_collisionTex;
        private Color[] m_collisionTextureData;
        private ContentManager m_content;
        private int m_clusterSetCellWidth;
        private int m_clusterSetCellHeight;
        private ClusterSet m_clusterSet;
        private HeroBase m_hero;

        public LevelBase(ContentManager content, string pictureName, string collisionName, HeroBase a_hero, int a_clusterSetCellWidth, int a_clusterSetCellHeight)
            : base(content, pictureName, collisionName)
        {
            m_content = content;
            m_hero = a_hero;
            m_collisionColor = Color.White;
            m_layerObjectsList = new Base.Collections.MultiValueDictionary<int, Drawable>();
            m_clusterSetCellWidth = a_clusterSetCellWidth;
            m_clusterSetCellHeight = a_clusterSetCellHeight;
            if (m_clusterSetCellWidth != 0 && m_clusterSetCellHeight != 0)
            {
                // Zero in either cell size skips the grid, and HandleCollision then tests only the
                // level. Cell counts use integer division: a 1005 x 600 picture with 10 x 12 cells
                // gives 100 columns and 50 rows, dropping the 5-pixel remainder from the count.
                m_clusterSet = new ClusterSet((uint)m_clusterSetCellWidth, (uint)m_clusterSetCellHeight, (uint)PictureTex.Width / (uint)m_clusterSetCellWidth, (uint)PictureTex.Height / (uint)m_clusterSetCellHeight);
            }
        }

        #region Accessors/Mutators
        public Base.Collections.MultiValueDictionary<int, Drawable> LayerObjectsList
        {
            get { return m_layerObjectsList; }
            set { m_layerObjectsList = value; }
        }

        public Color CollisionColor
        {
            get { return m_collisionColor; }
            set { m_collisionColor = value; }
        }

        public Texture2D collisionTex
        {
            get { return m_collisionTex; }
            set { m_collisionTex = value; }
        }

        public Color[] collisionTextureData
        {
            get { return m_collisionTextureData; }
            set { m_collisionTextureData = value; }
        }

        public Vector2 Gravity
        {
            get { return CollisionStruct.DefaultGravity; }
        }

        public ContentManager CurrentContentManager
        {
            get { return m_content; }
            set { m_content = value; }
        }

        public ClusterSet GlobalClusterSet
        {
            get { return m_clusterSet; }
            set { m_clusterSet = value; }
        }

        public HeroBase CurrentHero
        {
            get { return m_hero; }
        }
        #endregion

        public override bool HandleContact(Collider a_collider, ref CollisionStruct collisionStruct)
        {
            // The base contact handling runs first; a Down contact then parents the collider to
            // the level and turns its gravity off. Always returns true.
            base.HandleContact(a_collider, ref collisionStruct);
            if (collisionStruct.Direction == ECollisionDirection.Down)
            {
                a_collider.Parent = this;
                collisionStruct.ToParent = true;
                collisionStruct.HandleGravity = false;
            }
            return true;
        }

        public void HandleCollision(Collider a_hero)
        {
            // Cleared first so the list reflects only this call's tests.
            a_hero.ClearCollisionStructList();
            //Manage parenting
            bool toParent = false;
            bool handleGravity = true;
            Vector2 gravity = new Vector2(CollisionStruct.DefaultGravity.X, CollisionStruct.DefaultGravity.Y);

            // The level's own result is folded in whether or not cs.Collide is set, and its
            // gravity is not read, so the default stays unless a cluster item supplies one.
            CollisionStruct cs = Collide(a_hero);
            toParent |= cs.ToParent;
            handleGravity &= cs.HandleGravity;
            if (GlobalClusterSet != null)
            {
                List<Point> listIndexClusterPos;
                GlobalClusterSet.GetCellsFromRectangle(a_hero.SpriteRectangle, out listIndexClusterPos);
                foreach (Point indexClusterPos in listIndexClusterPos)
                {
                    // Cell lists are stored row-major: index = Y * Width + X.
                    List<Clusterizable> listClusterizables = GlobalClusterSet.ClusterizablesListArray[indexClusterPos.Y * GlobalClusterSet.Width + indexClusterPos.X];
                    for (int i = 0; i < listClusterizables.Count; ++i)
                    {
                        Clusterizable clusterizableTemp = listClusterizables[i];
                        cs = clusterizableTemp.Collide(a_hero);
                        if (cs.Collide)
                        {
                            // Parenting is OR-ed and gravity handling AND-ed over every hit;
                            // gravity comes from the last colliding item seen while handling was
                            // still on. Item A (handles gravity, g1) then item B (does not) leaves
                            // handleGravity false, so g1 is never applied.
                            toParent |= cs.ToParent;
                            handleGravity &= cs.HandleGravity;
                            if (handleGravity)
                            {
                                gravity = cs.Gravity;
                            }
                        }
                    }
                }
            }
            // No contact asked for a parent, so any previous one is dropped.
            if (!toParent)
            {
                a_hero.Parent = null;
            }
            // The hero's position updater must be a GravityPositionUpdater; any other type makes
            // the cast null and the next line throws.
            GravityPositionUpdater gpu = a_hero.PositionUpdater as GravityPositionUpdater;
            gpu.HandleGravity = handleGravity;
            // When gravity is off the updater keeps whatever gravity it had.
            if (handleGravity)
            {
                gpu.Gravity = gravity;
            }
        }
        public override void Draw(SpriteBatch spriteBatch, DisplayWindow a_displayWindow)
        {
            // A level without a picture draws nothing.
            if (PictureTex != null)
            {
                base.Draw(spriteBatch, a_displayWindow);
            }
        }

        public override bool Update(GameTime gameTime)
        {
            base.Update(gameTime);
            return true;
        }

        //Define a virtual method for handling A key pressed or re-pressed
        public virtual void HandleAPressed(Collider a_collider, CollisionStruct collisionStruct)
        {
            // A jump, with the jump sound, happens only while standing on something.
            if (collisionStruct.Direction == ECollisionDirection.Down)
            {
                // The result of TestAndHandleJump is not checked, so the sound plays even when the
                // collider reports no jump, as the default Collider does.
                a_collider.TestAndHandleJump();
                PlatformBaseAudio.Instance.PlaySoundEffect((int)PlatformBaseSounds.Jump);
            }
        }

        public virtual void HandleAPressed(Collider a_collider, CollisionStruct collisionStruct, float a_value)
        {
        }
        public virtual bool OnlyResolveAButtonIfHasBeenReleased()
        {
            return true;
        }
        public void ExtractTextureCollisionData()
        {
            // Reads m_collisionTex, which in this class only the collisionTex setter assigns; set
            // it before calling.
            m_collisionTextureData = new Color[m_collisionTex.Width * m_collisionTex.Height];
            m_collisionTex.GetData(m_collisionTextureData);
        }
    }
}
