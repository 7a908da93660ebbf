using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using PlatformBaseDataTypes;

namespace PlatformBase
{
    /// <summary>
    /// A uniform grid of cells, Width by Height, each ClusterWidth by ClusterHeight pixels, with
    /// one list of objects per cell. Positions passed to it are cell coordinates.
    /// </summary>
    public class ClusterSet
    {
        public uint ClusterWidth
        {
            get { return m_clusterWidth; }
            set { m_clusterWidth = value; }
        }

        public uint ClusterHeight
        {
            get { return m_clusterHeight; }
            set { m_clusterHeight = value; }
        }

        public uint Width
        {
            get { return m_width; }
            set { m_width = value; }
        }

        public uint Height
        {
            get { return m_height; }
            set { m_height = value; }
        }

        public List<Clusterizable>[] ClusterizablesListArray 
        {
            get { return m_clusterizablesListArray; }
            set { m_clusterizablesListArray = value; }
        }

        public ClusterSet(uint a_clusterWidth, uint a_clusterHeight, uint a_width, uint a_height)
        {
            m_clusterWidth = a_clusterWidth;
            m_clusterHeight = a_clusterHeight;
            m_width = a_width;
            m_height = a_height;

            uint size = a_width * a_height;
            m_clusterizablesListArray = new List<Clusterizable>[size];
            // size is the product of width and height as a uint; very large grids overflow
            // silently.
            for (int i = 0; i < size; i++)
            {
                m_clusterizablesListArray[i] = new List<Clusterizable>();
            }
        }


        public void AddToCell(Point position, Clusterizable a_clusterizable)
        {
            // Cells are stored row-major. Positions are not checked, so an out-of-grid point
            // throws or lands in the wrong row.
            m_clusterizablesListArray[position.Y * m_width + position.X].Add(a_clusterizable);
        }

        public void RemoveFromCell(Point position, Clusterizable a_clusterizable)
        {
            List<Clusterizable> listRef = m_clusterizablesListArray[position.Y * m_width + position.X];
            // Removes only the first matching entry, so an object added twice needs to be removed
            // twice.
            listRef.Remove(a_clusterizable);
        }

        // Based on the level position, find all the cells in this level that the given platform's sprite rectangle occupies.
        public void UpdateArray(Clusterizable a_clusterizable)
        {
            List<Point> cellIndices;
            GetCellsFromRectangle(a_clusterizable.SpriteRectangle, out cellIndices);
            a_clusterizable.UpdateCells(cellIndices);
        }

        public void UpdateArrayForRotationActor(Clusterizable a_clusterizable,int diagonalLength)
        {
            List<Point> cellIndices;


            // A square of 2 times the diagonal that starts at the sprite's corner minus the
            // diagonal, wide enough to cover any rotation of the sprite around a point on it.
            Rectangle testRect = new Rectangle(a_clusterizable.SpriteRectangle.X - diagonalLength,
                a_clusterizable.SpriteRectangle.Y - diagonalLength,
                2 * diagonalLength, 2 * diagonalLength);
            GetCellsFromRectangle(testRect, out cellIndices);
            a_clusterizable.UpdateCells(cellIndices);
        }

        // This returns the cell indices that the given rectangle is occupying.
        public void GetCellsFromRectangle(Rectangle a_rectangle, out List<Point> a_cellIndices)
        {
            // Figure out what cell the Top left corner is in and get its scalar value (cell count from 0)
            int leftCell = a_rectangle.X / (int)ClusterWidth;
            int topCell = a_rectangle.Y / (int)ClusterHeight;

            // Initialize the list
            a_cellIndices = new List<Point>();

            int cellWidth = a_rectangle.Width / (int)ClusterWidth;
            int cellHeight = a_rectangle.Height / (int)ClusterHeight;

            // Walks one extra cell past the integer span on each axis to cover partial overlaps.
            // Example: 100 px at cell 64 gives cells 0 to 2; cells outside the grid are skipped.
            for (int x = 0; x <= (cellWidth + 1); x++)  // To walk along x axis of the given rectangle
            {
                for (int y = 0; y <= (cellHeight + 1); y++) // To walk along y axis of the given rectangle
                {
                    int currentWalkingCellx = leftCell + x;
                    int currentWalkingCelly = topCell + y;

                    if (currentWalkingCellx >= 0 && currentWalkingCellx < Width && currentWalkingCelly >= 0 && currentWalkingCelly < Height)
                    {
                        // Add this cell to our list
                        a_cellIndices.Add(new Point(currentWalkingCellx, currentWalkingCelly));
                    }
                }
            }
        }

        // The number of pixels across a cell (x axis):
        private uint m_clusterWidth;
        // The number of pixels down a cell (y axis):
        private uint m_clusterHeight;
        // The number of cells across (x axis):
        private uint m_width;
        // The number of cells down (y axis):
        private uint m_height;
        // The array of cells:
        List<Clusterizable>[] m_clusterizablesListArray;
    }
}
