/*
 * Declares the three states of the ending demo screen, in order Buy, DoNotBuy and Neutral.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;

using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace TempleDeath
{
    public enum EndingDemoScreenStates
    { 
        Buy,
        DoNotBuy,
        Neutral
    };
}
