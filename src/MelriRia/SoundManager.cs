using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// Plays the game's sounds on AudioSources of its own object: one-shot and looped effects, the
	/// spin sound, the background music and a secondary background music that crosses in over it.
	/// Volume fades are tweened through AudioSourceTweenHelper.
	/// </summary>
	public class SoundManager : MonoBehaviour
	{
		private const float FADE_TIME = 0.5f;

		private static SoundManager instance;

		public AudioClip spinSound;

		private AudioSource spinSource;
		private AudioSource backgroundSource;
		private AudioSource secondaryBackgroundSource;
		private readonly Dictionary<string, float> lastPlayTimeByKey = new Dictionary<string, float>();
		private readonly Dictionary<AudioSource, GoTween> fadeBySource = new Dictionary<AudioSource, GoTween>();

		public static SoundManager sharedManager()
		{
			if (instance == null)
			{
				instance = new GameObject("SoundManager").AddComponent<SoundManager>();
			}
			return instance;
		}

		void Awake()
		{
			spinSource = gameObject.AddComponent<AudioSource>();
			spinSource.loop = true;
			backgroundSource = gameObject.AddComponent<AudioSource>();
			backgroundSource.loop = true;
			secondaryBackgroundSource = gameObject.AddComponent<AudioSource>();
			secondaryBackgroundSource.loop = true;
		}

		public void playEffect(AudioClip clip)
		{
			playEffectFromClip(clip);
		}

		public AudioSource playEffectFromClip(AudioClip clip)
		{
			return playEffectFromClip(clip, 1f);
		}

		public AudioSource playEffectFromClip(AudioClip clip, float pitch)
		{
			AudioSource source = gameObject.AddComponent<AudioSource>();
			source.clip = clip;
			source.pitch = pitch;
			source.Play();
			return source;
		}

		/// <summary>
		/// Plays the clip unless the same key played within the interval; says whether it played.
		/// </summary>
		public bool playEffectAndBlockForInterval(AudioClip clip, string key, float interval)
		{
			float lastPlayTime;
			if (lastPlayTimeByKey.TryGetValue(key, out lastPlayTime) && Time.time - lastPlayTime < interval)
			{
				return false;
			}
			lastPlayTimeByKey[key] = Time.time;
			playEffect(clip);
			return true;
		}

		public AudioSource PlayEffectLooped(AudioClip clip)
		{
			AudioSource source = playEffectFromClip(clip);
			source.loop = true;
			return source;
		}

		public void StopEffectLooped(AudioSource source)
		{
			StopEffect(source);
		}

		public void StopEffect(AudioSource source)
		{
			if (source != null)
			{
				source.Stop();
				Destroy(source);
			}
		}

		public void playSpinSound()
		{
			stopFade(spinSource);
			spinSource.clip = spinSound;
			spinSource.volume = 1f;
			spinSource.Play();
		}

		public void stopSpinSound(float fade = 0f)
		{
			fadeVolume(spinSource, 0f, fade, () => spinSource.Stop());
		}

		public void crossInSpinSound()
		{
			spinSource.clip = spinSound;
			spinSource.volume = 0f;
			spinSource.Play();
			fadeVolume(spinSource, 1f, FADE_TIME, null);
		}

		public void changeBackgroundMusic(AudioClip clip)
		{
			stopFade(backgroundSource);
			backgroundSource.clip = clip;
			backgroundSource.volume = 1f;
			backgroundSource.Play();
		}

		/// <summary>
		/// The clip fades in on the secondary source while the background music fades out.
		/// </summary>
		public void crossInBackgroundMusic(AudioClip clip)
		{
			secondaryBackgroundSource.clip = clip;
			secondaryBackgroundSource.volume = 0f;
			secondaryBackgroundSource.Play();
			fadeVolume(secondaryBackgroundSource, 1f, FADE_TIME, null);
			fadeVolume(backgroundSource, 0f, FADE_TIME, null);
		}

		/// <summary>
		/// The secondary music fades out and stops while the background music fades back in.
		/// </summary>
		public void fadeOutSecondryBackgroundMusic()
		{
			fadeVolume(secondaryBackgroundSource, 0f, FADE_TIME, () => secondaryBackgroundSource.Stop());
			fadeVolume(backgroundSource, 1f, FADE_TIME, null);
		}

		/// <summary>
		/// A fade replaces the one running on the same source, so an earlier fade-out can't stop it later.
		/// </summary>
		private void fadeVolume(AudioSource source, float volume, float time, System.Action onDone)
		{
			stopFade(source);
			if (time <= 0f)
			{
				source.volume = volume;
				if (onDone != null) onDone();
				return;
			}
			GoTweenConfig config = new GoTweenConfig().addTweenProperty(new FloatTweenProperty("volumeProp", volume, false));
			GoTween fade = new GoTween(new AudioSourceTweenHelper(source), time, config, tween => { if (onDone != null) onDone(); });
			fadeBySource[source] = fade;
			Go.addTween(fade);
		}

		private void stopFade(AudioSource source)
		{
			GoTween fade;
			if (fadeBySource.TryGetValue(source, out fade)) fade.destroy();
		}
	}
}
