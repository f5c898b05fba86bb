using System.Collections.Generic;
using UnityEngine;

namespace Core
{
    /// <summary>
    /// Plays the music (one looping source that fades between tracks) and the sounds (a source
    /// each, reused once its sound has ended). Sounds can be switched off; the music has its own
    /// stop. The component is added once to a lasting object, which makes it the Instance.
    /// </summary>
    public sealed class AudioManager : SingletonBehaviour<AudioManager>
    {
        AudioSounder music;
        readonly List<AudioSounder> sounds = new List<AudioSounder>();
        bool soundEnabled = true;

        protected override void Awake()
        {
            base.Awake();
            sInstance = this;

            AudioSource source = gameObject.AddComponent<AudioSource>();
            source.loop = true;
            music = new AudioSounder(source);
        }

        public void SetMusicFadeTime(float fadeInTime, float fadeOutTime)
        {
            music.FadeInTime = fadeInTime;
            music.FadeOutTime = fadeOutTime;
        }

        public void PlayMusic(string url, float volume)
        {
            music.Play(url, volume);
        }

        public void StopMusic()
        {
            music.Stop();
        }

        public void PlaySound(string url, float volume = 1f)
        {
            if (!soundEnabled)
            {
                return;
            }

            AudioSounder sounder = null;
            for (int i = 0; i < sounds.Count; i++)
            {
                if (!sounds[i].IsPlaying())
                {
                    sounder = sounds[i];
                    break;
                }
            }
            if (sounder == null)
            {
                sounder = new AudioSounder(gameObject.AddComponent<AudioSource>());
                sounds.Add(sounder);
            }
            sounder.Play(url, volume);
        }

        /// <summary>
        /// How many sounds of this url are playing now.
        /// </summary>
        public int GetPlayCountByUrl(string url)
        {
            int count = 0;
            for (int i = 0; i < sounds.Count; i++)
            {
                if (sounds[i].IsPlaying() && sounds[i].Url == url)
                {
                    count++;
                }
            }
            return count;
        }

        public void StopAllSounds()
        {
            for (int i = 0; i < sounds.Count; i++)
            {
                sounds[i].Stop();
            }
        }

        /// <summary>
        /// Switching sounds off also stops those playing.
        /// </summary>
        public void SetSoundEnabled(bool enabled)
        {
            soundEnabled = enabled;
            if (!enabled)
            {
                StopAllSounds();
            }
        }
    }
}
