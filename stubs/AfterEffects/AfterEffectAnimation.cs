// Stand-in for the After Effects animation player's AfterEffectAnimation and AEAnimationEventNotifier (the plug-in is
// not here): the animation plays while its object is active, its frames advancing in time at frameRate; nothing is
// drawn. The notifier runs each registered action once, when the animation on its object reaches that frame.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class AfterEffectAnimation : MonoBehaviour
{
	public float opacity = 1f;
	public float frameRate = 25f;
	float frame;

	public int currentFrame { get { return (int)frame; } }

	public void GoToAndPlay(int frame) { this.frame = frame; }

	void Update() { frame += Time.deltaTime * frameRate; }
}

public class AEAnimationEventNotifier : MonoBehaviour
{
	readonly List<(int frame, Action action)> actions = new List<(int, Action)>();

	public void RegisterActionWithFrame(int frame, Action action) { actions.Add((frame, action)); }

	void Update()
	{
		AfterEffectAnimation animation = GetComponent<AfterEffectAnimation>();
		if (animation == null) return;
		foreach (var entry in actions.Where(a => animation.currentFrame >= a.frame).ToList())
		{
			actions.Remove(entry);
			entry.action();
		}
	}
}
