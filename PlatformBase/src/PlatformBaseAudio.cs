using Base;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;

namespace PlatformBase
{
    public static class PlatformBaseAudio
    {
		/// <summary>
		/// The order of these arrays sets the bank indices. The sound list has to stay aligned with
		/// PlatformBaseSounds, for example Jump.
		/// </summary>
		private static string[] musicNames = new string[] { "audio/waves/musics/win", "audio/waves/musics/demoOver" };
		private static string[] soundNames = new string[] { "audio/waves/sounds/hit", "audio/waves/sounds/jump", "audio/waves/sounds/springJump" };

        public static AudioInst Instance;

        /// <summary>
        /// Has to run before any PlaySoundEffect call, because Instance stays null until then.
        /// </summary>
        public static void Initialize(ContentManager a_content)
        {
            Instance = new AudioInst();
            Instance.Initialize(a_content, musicNames, soundNames);
        }

    }
}
