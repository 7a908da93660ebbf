using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace PlatformanceBase
{
    // ------------------------------------------------------------
    /// <summary>
    /// These values index the soundNames array in PlatformanceBaseAudio, so the two must stay
    /// in the same order.
    /// </summary>
    public enum PlatformanceBaseSounds
    {
        AwakeGhost = 0,
        ActivateCheckPoint,
        Die
    }
}
