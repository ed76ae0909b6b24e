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

	sealed class AlphaTweenProperty : AbstractTweenProperty
	{
		readonly NamedValue<Color> color;

		// The colour's other channels stay as they are at each step.
		internal AlphaTweenProperty(float endAlpha)
		{
			color = new NamedValue<Color>("color", new Color(0f, 0f, 0f, endAlpha), false, null, (a, b, t) =>
			{
				Color value = color.value;
				value.a = a.a + (b.a - a.a) * t;
				return value;
			});
		}

		internal override bool init(object target) { return color.init(target); }
		internal override void tick(float t) { color.tick(t); }
	}
}
