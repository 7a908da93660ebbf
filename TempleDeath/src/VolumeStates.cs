/*
 * Declares a two-value enum with Off first, so Off is 0 and On is 1.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;


namespace TempleDeath
{
    public enum VolumeStates
    {
        Off,
        On,
    }
}
