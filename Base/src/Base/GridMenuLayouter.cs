using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;

namespace Base
{
    /// <summary>
    /// Lays entries out row by row on a fixed grid and moves the selection one cell at a time. The
    /// column count must be above zero, because both layout and navigation take the index modulo
    /// it.
    /// </summary>
    public class GridMenuLayouter : IMenuEntriesLayouter
    {
        public GridMenuLayouter(int a_columnNb, int a_columnsize, int a_rowSize, Vector2 a_screenPosition)
        {
            m_columnNb = a_columnNb;
            m_columnSize = a_columnsize;
            m_rowSize = a_rowSize;

            m_screenPosition = a_screenPosition;
        }


        public List<MenuEntry> SetLayout(ref List<MenuEntry> a_menuEntryList, Vector2 a_transitionOffset)
        {
            float y = 0;
            float x = 0;
            int nbColumn = 0;
            int nbRow = 0;

            for (int i = 0; i < a_menuEntryList.Count; i++)
            {
                // Each position is rebuilt from the origin, so calling this again each frame
                // doesn't pile up offsets.
                a_menuEntryList[i].Position = m_screenPosition + a_transitionOffset;

                // Row-major layout: with 3 columns, entry 4 sits in column 1, row 1, one column
                // width right and one row height down.
                x = a_menuEntryList[i].Position.X + nbColumn * m_columnSize;
                y = a_menuEntryList[i].Position.Y + nbRow * m_rowSize;

                a_menuEntryList[i].Position = new Vector2(x, y);


                nbColumn++;

                // Wrap after every full row, e.g. after entries 2, 5, 8 when there are 3 columns.
                if ((i + 1) % m_columnNb == 0)
                {
                    nbRow++;
                    nbColumn = 0;
                }
            }
            return a_menuEntryList;
        }

        //return index of the menu entry to select
        public int GetSelectedEntryFromInput(InputState a_input, PlayerIndex? a_controllingPlayer, int a_currentSelectedEntry, int a_menuEntryListCount)
        {
            int selectedEntry = a_currentSelectedEntry;

            // Move to the menu entry on the right.
            if (a_input.IsMenuRight(a_controllingPlayer))
            {
                selectedEntry = a_currentSelectedEntry + 1;

                //No menu entry to the right, exit the function
                if (selectedEntry % m_columnNb == 0)
                {
                    selectedEntry = a_currentSelectedEntry;
                    return selectedEntry;
                }

                if (selectedEntry >= a_menuEntryListCount) // last button
                {
                    selectedEntry = a_currentSelectedEntry;
                    return selectedEntry;
                }

                //everything ok, do the changeOver sound
                BaseAudio.Instance.PlaySoundEffect((int)BaseSounds.MenuNextEntry);

                return selectedEntry;
            }

            // Move to the menu entry on the left.
            if (a_input.IsMenuLeft(a_controllingPlayer))
            {
                selectedEntry = a_currentSelectedEntry - 1;

                //No menu entry to the left, exit the function
                if ((selectedEntry + 1) % m_columnNb == 0)
                {
                    selectedEntry = a_currentSelectedEntry;
                    return selectedEntry;
                }

                //everything ok, do the changeOver sound
                BaseAudio.Instance.PlaySoundEffect((int)BaseSounds.MenuNextEntry);

                return selectedEntry;
            }

            // Move to the menu entry above.
            if (a_input.IsMenuUp(a_controllingPlayer))
            {
                selectedEntry = a_currentSelectedEntry - m_columnNb;

                if (selectedEntry < 0) // first item
                {
                    selectedEntry = a_currentSelectedEntry;
                    return selectedEntry;
                }

                //everything ok, do the changeOver sound
                BaseAudio.Instance.PlaySoundEffect((int)BaseSounds.MenuNextEntry);

                return selectedEntry;
            }

            // Move to the menu entry below.
            if (a_input.IsMenuDown(a_controllingPlayer))
            {
                selectedEntry = a_currentSelectedEntry + m_columnNb;

                // This also blocks moving down into an empty cell of a partial last row: with 5
                // entries and 3 columns, 2 plus 3 is 5 and is refused.
                if (selectedEntry >= a_menuEntryListCount) // last item
                {
                    selectedEntry = a_currentSelectedEntry;
                    return selectedEntry;
                }

                //everything ok, do the changeOver sound
                BaseAudio.Instance.PlaySoundEffect((int)BaseSounds.MenuNextEntry);

                return selectedEntry;
            }

            return selectedEntry;
        }

        private Vector2 m_screenPosition;
        private int m_columnNb;
        private int m_columnSize;
        private int m_rowSize;
    }
}
