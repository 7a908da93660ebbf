/*
 * Static entry point that builds one shared AudioInst from fixed asset-name lists and wraps global
 * MediaPlayer state queries and volume. Initialize must run before Instance is used. It also saves
 * the starting music and effect volumes, then ties the effect master volume to the music volume.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;


namespace Base
{
    public static class BaseAudio
    {
        public static void Initialize(ContentManager a_content)
        {
            Instance = new AudioInst();
            Instance.Initialize(a_content, musicNames, soundNames);

           m_sMediaPlayerVolumeRecord = MediaPlayer.Volume;
            m_sSoundEffectMasterVolumeRecord = SoundEffect.MasterVolume;
            SoundEffect.MasterVolume = MediaPlayer.Volume;
        }

        public static AudioInst Instance;


        public static void OnExiting()
        {       
        }
        // STATIC METHODS
        public static bool MediaPlayerIsPlaying()
        {
            return MediaPlayer.State == MediaState.Playing;
        }

        public static bool MediaPlayerIsPlaying(BaseMusics a_baseMusics)
        {
            // Compares the queue's active song by reference with the Song stored at the enum's
            // index.
            return MediaPlayer.Queue.ActiveSong == Instance.Musics[(int)a_baseMusics];
        }


        public static bool MediaPlayerIsPaused()
        {
            return MediaPlayer.State == MediaState.Paused;
        }

        public static void SetMediaPlayerVolume(float a_volume)
        {
            // Values are clamped into 0.000001..1.0, so -0.5 becomes 0.000001 and 1.3 becomes 1.0.
            MediaPlayer.Volume = Microsoft.Xna.Framework.MathHelper.Clamp(a_volume, 0.000001f, 1.0f);
        }

        public static float MediaPlayerVolumeRecord { get { return m_sMediaPlayerVolumeRecord; } }
  

        /// <summary>
        /// List order defines the indices that BaseMusics and BaseSounds values select once cast to
        /// int.
        /// </summary>
        private static String[] musicNames = { "audio/waves/musics/muzak", "audio/waves/musics/muzak" };
        private static String[] soundNames = { "audio/waves/sounds/menuSelect", "audio/waves/sounds/menuCancel", 
                                                 "audio/waves/sounds/menuNextEntry" };

        /// <summary>
        /// Stays -1 until Initialize records the real volume.
        /// </summary>
        static private float m_sMediaPlayerVolumeRecord = -1.0f;
        static private float m_sSoundEffectMasterVolumeRecord = -1.0f; 
    }
}
