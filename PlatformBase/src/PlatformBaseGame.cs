/*
 * Game type that passes the chosen frame rate to the base game and initializes audio after base
 * initialization.
 */
using Base;

namespace PlatformBase
{
    public class PlatformBaseGame : GameStateManagementGame
    {
        public PlatformBaseGame( EFps a_ePhoneFps ) : base( a_ePhoneFps )
        {
        }   

        protected override void Initialize()
        {
            base.Initialize();
            PlatformBaseAudio.Initialize ( Content );
        }
    }
}
