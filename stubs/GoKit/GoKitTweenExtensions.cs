// Stand-in for prime31 GoKit's GoKitTweenExtensions (the plug-in is not here): each method makes a GoTween of its
// transform, adds it with Go.addTween and returns it.
using UnityEngine;

public static class GoKitTweenExtensions
{
	public static GoTween positionTo(this Transform self, float duration, Vector3 endValue, bool isRelative = false)
	{
		return add(self, duration, new PositionTweenProperty(endValue, isRelative, false));
	}

	public static GoTween localPositionTo(this Transform self, float duration, Vector3 endValue, bool isRelative = false)
	{
		return add(self, duration, new PositionTweenProperty(endValue, isRelative, true));
	}

	public static GoTween scaleTo(this Transform self, float duration, Vector3 endValue, bool isRelative = false)
	{
		return add(self, duration, new ScaleTweenProperty(endValue, isRelative));
	}

	public static GoTween scaleTo(this Transform self, float duration, float endValue, bool isRelative)
	{
		return add(self, duration, new ScaleTweenProperty(new Vector3(endValue, endValue, endValue), isRelative));
	}

	static GoTween add(Transform self, float duration, AbstractTweenProperty property)
	{
		GoTween tween = new GoTween(self, duration, new GoTweenConfig().addTweenProperty(property), null);
		Go.addTween(tween);
		return tween;
	}
}
