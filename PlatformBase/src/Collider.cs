/*
 * Gives a collidable sprite the probe data used to test it against other objects: four rows of
 * points just outside each edge of the collision texture, the top and bottom marked pixel of each
 * column, and an optional impact texture copied into a color array. The constructor builds rows
 * and outline straight from CollisionTex, so it relies on the base constructor having set that
 * texture. Collision results gather through AddCollisionStruct and are emptied with
 * ClearCollisionStructList before each new round, as LevelBase.HandleCollision does. HandleHit and
 * the jump and speed methods are virtual defaults.
 */
using System.Collections.Generic;
using Base;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace PlatformBase
{
    public class Collider : Collidable
    {
        private List<CollisionStruct> m_collisionStructList;
        /// <summary>
        /// Set true by OutlineCollisionUpdater on a hit; nothing in this class sets it back to
        /// false, so the caller resets it through the setter.
        /// </summary>
        private bool m_isColliding;
        private Point[] m_rowUp; //row directly above the collider
        private Point[] m_rowDown; //row directly below the collider
        private Point[] m_rowLeft; //row directly on the left of the collider
        private Point[] m_rowRight; //row directly on the right of the collider

        private List<Point> m_outlinePixelList;//List of point going to the edge of the collision texture, merging the two parts of the texture if there is a hole
        //Impact gestion
        private Texture2D m_impactTex;
        private Color[] m_impactTextureData;
        /// <summary>
        /// Returns the live list, so callers see entries added after they took it.
        /// </summary>
        public List<CollisionStruct> CollisionStructList
        {
            get { return m_collisionStructList; }
        }

        public Collider(ContentManager content, string pictureName, string collisionName, string impactName)
            : base(content, pictureName, collisionName)
        {
            m_collisionStructList = new List<CollisionStruct>();
            m_isColliding = false;
            InitCollisionRows();
            InitOutline();
            // An empty impactName leaves ImpactTex and ImpactTextureData null; a null one throws
            // on Length.
            ImpactTex = null;//debug gestion of null impactName
            if (impactName.Length != 0)
            {
                ImpactTex = content.Load<Texture2D>(impactName);
                ExtractImpactData();
            }
        }

        public void InitCollisionRows()
        {
            // Rows skip rowMinLength pixels at each end of a side, keeping corner pixels out. For
            // a 10-pixel-wide texture squareWidth is 6 and RowUp holds X 2..7 at Y -1, one row
            // above the texture; RowDown uses Y = Height, one row below. A side of 4 gives empty
            // rows; below 4 the length is negative and the allocation throws.
            int rowMinLength = 2;//Modifiable
            //RowUp
            int squareWidth = CollisionTex.Width - 2 * rowMinLength;
            int squareHeight = CollisionTex.Height - 2 * rowMinLength;
            RowUp = new Point[squareWidth];
            for (int i = rowMinLength; i <= CollisionTex.Width - 1 - rowMinLength; i++)
            {
                RowUp[i - rowMinLength].X = i;
                RowUp[i - rowMinLength].Y = -1;
            }
            //RowDown
            RowDown = new Point[squareWidth];
            for (int i = rowMinLength; i <= CollisionTex.Width - 1 - rowMinLength; i++)
            {
                RowDown[i - rowMinLength].X = i;
                RowDown[i - rowMinLength].Y = CollisionTex.Height;
            }
            //RowLeft
            RowLeft = new Point[squareHeight];
            for (int i = rowMinLength; i <= CollisionTex.Height - 1 - rowMinLength; i++)
            {
                RowLeft[i - rowMinLength].X = -1;
                RowLeft[i - rowMinLength].Y = i;
            }
             //RowRight
            RowRight = new Point[squareHeight];
            for (int i = rowMinLength; i <= CollisionTex.Height - 1 - rowMinLength; i++)
            {
                RowRight[i - rowMinLength].X = CollisionTex.Width;
                RowRight[i - rowMinLength].Y = i;
            }
        }

        public void InitOutline()
        {
            // Per column, keeps the topmost and bottommost pixel that has the local anchor color
            // or the hit color. Matches at y 3, 7 and 12 add (x, 3) and (x, 12); a single match at
            // y 5 adds only (x, 5); a column with none adds nothing.
            m_outlinePixelList = new List<Point>();
            Color anchor = new Color(0, 0, 254, 255);
            Color hitCollision = HitCollisionColor;
            Color[] colorArray = CollisionColorArray;
            for (int x = 0; x < CollisionTex.Width; x++)
            {
                int min = -1;
                int max = -1;
                for (int y = 0; y < CollisionTex.Height; y++)
                {
                    // The color array is row-major: index = y * Width + x.
                    Color curColor = colorArray[y * CollisionTex.Width + x];
                    if (curColor == anchor || curColor == hitCollision)
                    {
                        if (min == -1) { min = y; }
                        else{max = y;}
                    }
                }
                if (min != -1) { m_outlinePixelList.Add(new Point(x, min)); }
                if (max != -1) { m_outlinePixelList.Add(new Point(x, max)); }
            }
        }
        public void ClearCollisionStructList()
        {
            m_collisionStructList.Clear();
        }
        public void AddCollisionStruct(CollisionStruct a_collisionStruct)
        {
            // Skips duplicates: Contains compares every entry with the struct's Equals.
            if (!m_collisionStructList.Contains(a_collisionStruct))
            {
                m_collisionStructList.Add(a_collisionStruct);
            }
        }

        public void ExtractImpactData()
        {
            // Reads every pixel row-major; needs ImpactTex loaded first, which the constructor
            // only does for a non-empty name.
            m_impactTextureData = new Color[m_impactTex.Width * m_impactTex.Height];
            m_impactTex.GetData(m_impactTextureData);
        }

        /// <summary>
        /// Default hooks: a hit is reported handled, both jump tests report no jump, and speed
        /// injection is ignored unless an override changes them.
        /// </summary>
        public virtual bool HandleHit(Collidable a_collidable)
        {
            return true;
        }

        public virtual bool TestAndHandleJump()
        {
            return false;
        }
        public virtual bool TestAndHandleBigJump(float a_injectedVerticalSpeed)
        {
            return false;
        }
        public virtual void HandleSpeedInjection(Vector2 a_injectedSpeed)
        {
        }
        #region Accessor/Mutator
        public bool IsColliding
        {
            get { return m_isColliding; }
            set { m_isColliding = value; }
        }

        public Point[] RowUp
        {
            get { return m_rowUp; }
            set { m_rowUp = value; }
        }
        
        public Point[] RowDown
        {
            get { return m_rowDown; }
            set { m_rowDown = value; }
        }
        
        public Point[] RowLeft
        {
            get { return m_rowLeft; }
            set { m_rowLeft = value; }
        }
        
        public Point[] RowRight
        {
            get { return m_rowRight; }
            set { m_rowRight = value; }
        }

        public List<Point> OutlinePixelList
        {
            get { return m_outlinePixelList; }
            set { m_outlinePixelList = value; }
        }

        public Texture2D ImpactTex
        {
            get { return m_impactTex; }
            set { m_impactTex = value; }
        }
        public Color[] ImpactTextureData
        {
            get { return m_impactTextureData; }
            set { m_impactTextureData = value; }
        }
        #endregion
    }
}
