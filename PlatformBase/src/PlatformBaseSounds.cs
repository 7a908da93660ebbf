/*
 * Indices of the music tracks and sound effects, cast to int when played.
 */
using Base;

namespace PlatformBase
{
    public enum PlatformBaseMusics
    {
        Win = 0,
        DemoOver
    }

    public enum PlatformBaseSounds
    {
        Hit = 0,
        Jump,
        SpringJump 
    }
}
