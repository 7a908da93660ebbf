/*
 * Holds one shared AudioInst loaded with three sound effects, whose array order matches the
 * PlatformanceBaseSounds values used to play them. Initialize must run before Instance is used,
 * and each call creates a new instance.
 */
using Microsoft.Xna.Framework.Content;
using PlatformBase;
using Base;


namespace PlatformanceBase
{
    // ------------------------------------------------------------
    public static class PlatformanceBaseAudio
    {
        // ------------------------------------------------------------
        public static AudioInst Instance;

        // ------------------------------------------------------------
        static string[] soundNames =
        {
            "audio/waves/sounds/awakeGhost",
            "audio/waves/sounds/activateCheckPoint",
            "audio/waves/sounds/die"
        };


        // ------------------------------------------------------------
        public static void Initialize(ContentManager a_content)
        {
            // Each call replaces the previous instance, so earlier references keep the old one.
            Instance = new AudioInst();
            Instance.Initialize(a_content,null,soundNames);
        }
    }
}
