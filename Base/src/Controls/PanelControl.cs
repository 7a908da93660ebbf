/*
 * Positions a panel's children one after another, as a column or a row, starting at the margins
 * and advancing by each child's size plus spacing.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Controls
{
	public class PanelControl : Control
	{
		public void LayoutColumn( float xMargin, float yMargin, float ySpacing )
		{
			float totalSize = yMargin;
			for( int i = 0; i < ChildCount; i++ )
			{
				Control child = this[ i ];
				child.Position = new Vector2() { X=xMargin, Y=totalSize };
				// With yMargin 10, spacing 5 and child heights 20 and 30, the children get Y = 10
				// and Y = 35.
				totalSize += child.Size.Y + ySpacing;
			}
			InvalidateAutoSize();
		}

		public void LayoutRow( float xMargin, float yMargin, float xSpacing )
		{
			float totalSize = xMargin;
			for( int i = 0; i < ChildCount; i++ )
			{
                Control child = this[i];
                child.Position = new Vector2() { X = totalSize, Y = yMargin };
                totalSize += child.Size.X + xSpacing;
			}
			InvalidateAutoSize();
		}
	}
}
