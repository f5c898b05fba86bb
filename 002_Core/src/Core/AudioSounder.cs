/*
 * Plays audio clips by url on a single AudioSource, taking them from the ResourceManager cache or
 * loading them asynchronously when they are not cached. Play goes through _play, which fades the
 * current clip out before swapping in the new one and fading it in. Stop fades out and then resets
 * state in onStopComplete. _url and the pause flag track playback on top of the source, so
 * IsPlaying can treat a pending load or a pause as still playing.
 */
using System;
using System.IO;
using DG.Tweening;
using UnityEngine;

namespace Core
{
	/// <summary>
	/// 声音实体
	/// </summary>
	internal sealed class AudioSounder
    {
		public readonly AudioSource Source;
		bool pauseing;
		string _url;
	    public float FadeInTime { get; set; }
	    public float FadeOutTime { get; set; }
		public string Url { get { return _url; } }

	    public AudioSounder(AudioSource Source)
	    {
		   this.Source = Source;
		   this.Source.playOnAwake = false;
	    }

		/// <summary>
		/// 是否正在播放
		/// </summary>
		/// <returns></returns>
		public bool IsPlaying()
		{
			// True while the source plays, while a load is pending (url set but no clip yet) or
			// while paused with a url set; otherwise playback is over and state is cleared.
			if (Source.isPlaying || Source.clip == null && _url != null || pauseing && _url != null)
				return true;

			// 已经播放完毕了
			Source.clip = null;
			_url = null;
			pauseing = false;
			return false;
		}

		/// <summary>
		/// 播放音频(可带淡入淡出效果)
		/// </summary>
		/// <param name="url"></param>
	    /// <param name="volume"></param>
		public void Play(string url, float volume = 1f)
	    {
            Debug.Assert(url != null);
			// Drop any fade still running on the source so its completion cannot act on the new clip.
			Source.DOKill();
			_url = url;

			var assetName = Path.GetFileNameWithoutExtension(url);
			// The cache is looked up by file name without extension, e.g. "sfx/click.wav" looks up
			// "click", while the loader below gets the full url.
			var clip = ResourceManager.Instance.TryGetAsset<AudioClip>(assetName);
            if (clip != null)
            {
                _play(clip, volume);
            }
            else
            {
				Debug.LogWarningFormat("AudioClip No Cache => url:{0}", url);
                ResourceManager.Instance.Load<AudioClip>(url, (clip1) =>
                {
                    // The _url check drops a load that finishes after a later Play call has
                    // changed the url.
                    if (this != null && Source != null && clip1 != null && _url == url)
                        _play(clip1, volume);
                }, ResourceManager.CacheType.None);
            }
        }

        void _play(AudioClip clip, float volume)
        {
            TweenCallback startPlay = () =>
            {
                Source.Stop();
                Source.clip = clip;
                Source.Play();
                pauseing = false;

                // fade in
                if (FadeInTime <= 0)
                {
                    Source.volume = volume;
                }
                else
                {
                    Source.volume = 0f;
                    Source.DOFade(volume, FadeInTime).SetEase(Ease.Linear);
                }
            };

            // The fade-out runs from this volume and its duration scales with it, e.g. volume 0.5
            // and FadeOutTime 2 gives a 1-second fade.
            Source.volume = volume;

            // fade out
            if (FadeOutTime <= 0 || Source.clip == null)
            {
                // With no current clip there is nothing to fade out, so the new clip starts at
                // once.
                startPlay();
            }
            else
            {
                Source.DOFade(0, volume*FadeOutTime).SetEase(Ease.Linear).OnComplete(startPlay);
            }
        }

		/// <summary>
		/// 播放单次音频
		/// </summary>
		/// <param name="url"></param>
	    public void PlayOneShot(string url)
	    {
            Debug.Assert(url != null);

	        var assetName = Path.GetFileNameWithoutExtension(url);
            var clip = ResourceManager.Instance.TryGetAsset<AudioClip>(assetName);
	        if (clip != null)
	        {
				Source.PlayOneShot(clip);
	        }
            else
            {
				Debug.LogWarningFormat("AudioClip No Cache => url:{0}", url);
                ResourceManager.Instance.Load<AudioClip>(url, clip1 =>
                {
                    if (this != null && Source != null && clip1 != null)
                        Source.PlayOneShot(clip1);
                }, ResourceManager.CacheType.Single);
            }
		}

		/// <summary>
		/// 停止音频播放
		/// </summary>
		public void Stop()
		{
            // Fade duration scales with the current volume, so a quieter source stops sooner.
            if (FadeOutTime > 0)
                Source.DOFade(0, Source.volume * FadeOutTime).SetEase(Ease.Linear).OnComplete(onStopComplete);
			else
				onStopComplete();
		}

	    /// <summary>
	    /// 继续播放
	    /// </summary>
	    public void UnPause()
	    {
			if (pauseing)
		    {
			    pauseing = false;

			    // The fade targets volume 1, not the volume given to Play, and the source resumes
			    // only when the fade completes.
			    if (FadeInTime > 0)
				    Source.DOFade(1, Source.volume * FadeInTime).SetEase(Ease.Linear).OnComplete(Source.UnPause);
			    else
				    Source.UnPause();
		    }
	    }

		/// <summary>
		/// 停止播放完毕
		/// </summary>
		void onStopComplete()
		{
			Source.Stop();
			Source.clip = null;
			_url = null;
			// Volume goes back to 1 so the next playback does not inherit the faded level.
			Source.volume = 1f;

			pauseing = false;
		}
    }
}
