using System.Collections.Generic;

using Microsoft.Xna.Framework;

namespace Base
{
    public interface IMenuEntriesLayouter
    {
        /// <summary>
        /// The list is passed by ref and a list is also returned; entries are laid out shifted by
        /// a_transitionOffset.
        /// </summary>
        List<MenuEntry> SetLayout(ref List<MenuEntry> a_menuEntryList, 
            Vector2 a_transitionOffset);

        /// <summary>
        /// Returns the selected index after this frame's input.
        /// </summary>
        int GetSelectedEntryFromInput(InputState a_input, 
            System.Nullable<PlayerIndex> a_controllingPlayer, 
            int a_currentSelectedEntry, 
            int a_menuEntryListCount);
    }
}
