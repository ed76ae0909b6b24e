using UnityEngine;

namespace MelriRia
{
	public class WildExpandedAnimationController : MonoBehaviour
	{
		public void destroyExpandedWildSymbols(int reelIndex)
		{
			// placeholder: filled by issue 5
		}

		public void resetAnimations()
		{
			// placeholder: filled by issue 5
		}
	}
}
