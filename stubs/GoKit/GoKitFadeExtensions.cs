// Stand-in for the project's Fade tween extensions on GoKit (not part of stock GoKit; the original is not here): a
// GoTween that moves only the alpha of the target's `color` to endAlpha. It is not added to Go: the caller adds it or
// puts it in a chain or flow.
using TMPro;
using UnityEngine;

public static class GoKitFadeExtensions
{
	public static GoTween Fade(this SpriteRenderer self, float duration, float endAlpha) { return fade(self, duration, endAlpha); }

	public static GoTween Fade(this tk2dSprite self, float duration, float endAlpha) { return fade(self, duration, endAlpha); }

	public static GoTween Fade(this TextMeshPro self, float duration, float endAlpha) { return fade(self, duration, endAlpha); }

	static GoTween fade(object target, float duration, float endAlpha)
	{
		return new GoTween(target, duration, new GoTweenConfig().addTweenProperty(new AlphaTweenProperty(endAlpha)), null);
	}

	// The colour's other channels stay as they are at each step.
	sealed class AlphaTweenProperty : NamedTweenProperty<Color>
	{
		internal AlphaTweenProperty(float endAlpha) : base("color", new Color(0f, 0f, 0f, endAlpha), false) { }

		internal override Color add(Color a, Color b) { return a + b; }

		internal override Color lerp(Color a, Color b, float t)
		{
			Color color = value;
			color.a = a.a + (b.a - a.a) * t;
			return color;
		}
	}
}
