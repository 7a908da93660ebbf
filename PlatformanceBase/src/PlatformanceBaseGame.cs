/*
 * Extends PlatformBaseGame so that the Platformance sound effects are loaded during game
 * initialization, after the base initialization has run.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Base;
using PlatformBase;

namespace PlatformanceBase
{
    // ------------------------------------------------------------
    public class PlatformanceBaseGame : PlatformBaseGame
    {
        // ------------------------------------------------------------
        public PlatformanceBaseGame(EFps a_ePhoneFps) : base(a_ePhoneFps)
        {
        }

        // ------------------------------------------------------------
        protected override void Initialize()
        {
            base.Initialize();

            // Loads the shared sound set through the game's content manager, so
            // PlatformanceBaseAudio.Instance is ready once Initialize returns.
            PlatformanceBaseAudio.Initialize(Content);
        }

        // ---------------------------------------------------------
        // End PlatformanceBaseGame
        // ---------------------------------------------------------
    }
}
