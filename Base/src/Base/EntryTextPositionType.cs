namespace Base
{
    /// <summary>
    /// type of position the text has in the selectable zone of the menu entry
    /// </summary>
    public enum EntryTextPositionType
    {
        GlobalPosition,
        /// <summary>
        /// The text is placed relative to the entry's icon rather than at an absolute position.
        /// </summary>
        OffestFromIcon,
    };
}
