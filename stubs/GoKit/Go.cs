// Stand-in for prime31 GoKit's Go (the plug-in is not here): a MonoBehaviour singleton on its own GameObject that
// advances the added tweens each frame by Time.deltaTime and drops the finished, destroyed and orphaned ones.
using System.Collections.Generic;
using UnityEngine;

public class Go : MonoBehaviour
{
	static Go _instance;
	readonly List<AbstractGoTween> _tweens = new List<AbstractGoTween>();

	static Go instance
	{
		get
		{
			if (_instance == null) _instance = new GameObject("GoKit").AddComponent<Go>();
			return _instance;
		}
	}

	public static void addTween(AbstractGoTween tween)
	{
		if (!instance._tweens.Contains(tween)) instance._tweens.Add(tween);
	}

	internal static void removeTween(AbstractGoTween tween)
	{
		if (_instance != null) _instance._tweens.Remove(tween);
	}

	public static void killAllTweensWithTarget(object target)
	{
		if (_instance == null) return;
		foreach (AbstractGoTween tween in _instance._tweens) tween.kill(target);
	}

	void Update()
	{
		foreach (AbstractGoTween tween in _tweens.ToArray())
		{
			if (tween.state == GoTweenState.Running) tween.goTo(tween.elapsed + Time.deltaTime);
			if (tween.state == GoTweenState.Destroyed || tween.state == GoTweenState.Complete && tween.autoRemoveOnComplete)
				_tweens.Remove(tween);
		}
	}
}
