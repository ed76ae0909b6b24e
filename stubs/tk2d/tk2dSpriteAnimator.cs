// Stand-in for 2D Toolkit's tk2dSpriteAnimator and tk2dSpriteAnimationClip (the plug-in is not here): the animator
// keeps which of its clips plays; no frames are drawn. The host fills `clips`; the first is the default clip.
using System.Collections.Generic;
using UnityEngine;

public class tk2dSpriteAnimator : MonoBehaviour
{
	public List<tk2dSpriteAnimationClip> clips = new List<tk2dSpriteAnimationClip>();
	public bool playAutomatically;

	public tk2dSpriteAnimationClip CurrentClip { get; private set; }
	public bool Playing { get; private set; }

	void Start()
	{
		if (playAutomatically) Play();
	}

	// Plays the current clip, or the default clip when none was played yet, from its start.
	public void Play() { PlayFrom(0f); }

	public void PlayFrom(float clipStartTime)
	{
		if (CurrentClip == null && clips.Count > 0) CurrentClip = clips[0];
		Playing = CurrentClip != null;
	}

	public void Play(string name)
	{
		tk2dSpriteAnimationClip clip = clips.Find(c => c.name == name);
		if (clip == null)
		{
			Debug.LogWarning("tk2dSpriteAnimator: no clip named " + name);
			return;
		}
		CurrentClip = clip;
		Playing = true;
	}
}

public class tk2dSpriteAnimationClip
{
	public enum WrapMode { Loop, Once }

	public string name;
	public WrapMode wrapMode = WrapMode.Loop;
}
