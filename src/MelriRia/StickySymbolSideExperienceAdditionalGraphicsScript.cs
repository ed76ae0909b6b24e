using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// The extra graphic shown with sticky symbols: it pops in on start and shrinks away on end.
	/// </summary>
	public class StickySymbolSideExperienceAdditionalGraphicsScript : MonoBehaviour
	{
		private const float ANIMATION_TIME = 0.3f;

		public void startAnimation()
		{
			transform.localScale = Vector3.zero;
			transform.scaleTo(ANIMATION_TIME, Vector3.one, false);
		}

		public void endAnimation()
		{
			transform.scaleTo(ANIMATION_TIME, Vector3.zero, false);
		}
	}
}
