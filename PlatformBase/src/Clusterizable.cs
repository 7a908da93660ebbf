/*
 * Collidable that keeps itself registered in the cells of a shared cluster set. Moving
 * re-registers it only when the cluster holding its sprite's top-left corner changes, while
 * visibility changes always re-register it. UpdateCells drops every old cell before adding the new
 * ones and adds none while the actor is hidden, so a hidden actor is removed from all cells.
 */
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace PlatformBase
{
    public class Clusterizable : Collidable
    {
        ClusterSet m_commonClusterSet = null;

        /// <summary>
        /// Indicate the cells with which the actor collides. 
        /// </summary>
        List<Point> m_busyCells = null;

        Point m_currentClusterUpLeftCell;

        public Clusterizable ( ContentManager content, string pictureName, string collisionName, ClusterSet clusterSet ) : base ( content, pictureName, collisionName )
        {
            m_busyCells = new List<Point> ();

            CommonClusterSet = clusterSet;
            // (-1, -1) cannot equal a cell computed from non-negative coordinates, so the OnMove
            // call below is not skipped and the actor is registered at once.
            m_currentClusterUpLeftCell = new Point ( -1, -1 );
            
            OnMove ();
        }

        public Clusterizable ( ContentManager content, Texture2D a_pictureTex, Texture2D a_collisionTex, ClusterSet clusterSet ) : base ( content, a_pictureTex, a_collisionTex )
        {
            m_busyCells = new List<Point> ();

            CommonClusterSet = clusterSet;
            m_currentClusterUpLeftCell = new Point ( -1, -1 );
            
            OnMove ();
        }

        public override void OnMove ()
        {
            if (CommonClusterSet != null)
            {
                // Integer division gives the cluster column and row; for example, X = 250 with a
                // cluster width of 100 gives column 2.
                int clusterI = SpriteRectangle.X / (int)CommonClusterSet.ClusterWidth;
                int clusterJ = SpriteRectangle.Y / (int)CommonClusterSet.ClusterHeight;

                // Moves that stay within the same top-left cluster return here without touching
                // the cell registration.
                if (CurrentClusterLeftUpCell.X == clusterI && 
                    CurrentClusterLeftUpCell.Y == clusterJ)
                {
                    return;
                }

                CurrentClusterLeftUpCell = new Point(clusterI, clusterJ);
                CommonClusterSet.UpdateArray ( this );
            }
        }

        public override void OnVisibilityChanged ()
        {
            if ( CommonClusterSet != null )
            {
                CommonClusterSet.UpdateArray ( this );
            }
        }

        public override bool Update ( GameTime gameTime )
        {
            return base.Update ( gameTime );
        }

        public ClusterSet CommonClusterSet
        {
            get { return m_commonClusterSet; }
            set { m_commonClusterSet = value; }
        }

        public List<Point> BusyCells
        {
            get { return m_busyCells; }
            set { m_busyCells = value; }
        }

        public Point CurrentClusterLeftUpCell
        {
            get { return m_currentClusterUpLeftCell; }
            set { m_currentClusterUpLeftCell = value; }
        }

        /// <summary>
        /// Without a cluster set, the busy list is left as it is.
        /// </summary>
        public void CleanCells()
        {
            if (CommonClusterSet != null)
            {
                foreach (Point p in BusyCells)
                {
                    CommonClusterSet.RemoveFromCell ( p, this );
                }

                BusyCells.Clear();
            }
        }

        public void UpdateCells(List<Point> cellIndices)
        {
            // Clearing first means the list passed in replaces, rather than extends, the cells the
            // actor occupies.
            CleanCells();

            if (!Visible)
                return;

            foreach (Point p in cellIndices)
            {
                m_commonClusterSet.AddToCell(p, this);
                BusyCells.Add(p);
            }
        }
    }
}
