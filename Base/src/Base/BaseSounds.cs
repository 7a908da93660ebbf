/*
 * Names for the base music tracks and menu sound effects.
 */
namespace Base
{
    public enum BaseMusics
    {
        Intro,
        Main,
    }

    public enum BaseSounds
    {
        MenuSelect,
        MenuCancel,
        MenuNextEntry,
    }
}
