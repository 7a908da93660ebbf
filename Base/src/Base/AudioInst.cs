/*
 * Loads music and sound-effect content by asset name into two arrays, then plays entries by array
 * index through the XNA MediaPlayer and SoundEffect. Initialize must run before any play call,
 * because the arrays are only built there. The stop, pause and resume methods act on the one
 * global MediaPlayer rather than on a chosen song.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Base
{
    public class AudioInst
    {
        public void Initialize(ContentManager a_content, String[] a_musicNames, String[] a_soundNames)
        {
            if (a_musicNames != null)
            {
                // Slot i holds the asset loaded from name i, so callers' indices follow the order
                // of the name list.
                musics = new Song[a_musicNames.Length];

                for (int i = 0; i < a_musicNames.Length; i++)
                {
                    musics[i] = a_content.Load<Song>(a_musicNames[i]); 
                }
            }

            if (a_soundNames != null)
            {
                soundEffects = new SoundEffect[a_soundNames.Length];
                for (int i = 0; i < a_soundNames.Length; i++)
                {
                    soundEffects[i] = a_content.Load<SoundEffect>(a_soundNames[i]);
                }
            }
        }

        public void PlaySoundEffect(int a_soundIndex)
        {
            soundEffects[a_soundIndex].Play();
        }

        public void PlayMusic(int a_songIndex)
        {
            // The play runs through ExceptionHandler.TRY_CATCH with an empty handler lambda.
            ExceptionHandler.TRY_CATCH(() =>
            {
                MediaPlayer.Play(musics[a_songIndex]);
                MediaPlayer.IsRepeating = true; 
            },(a_x)=> { }  , ""); 
        }

        public void StopMusic()
        {
            MediaPlayer.Stop();
        }

        public void ResumeMusic()
        {
            MediaPlayer.Resume();
        }

        public void PauseMusic()
        {
            MediaPlayer.Pause();
        }


        /// INSTANCE ATTRIBUTES
        private SoundEffect[] soundEffects;
        private Song[] musics;


        // AudioInst accessors
        public Song[] Musics { get { return musics; } }
    }
}
