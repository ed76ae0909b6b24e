using UnityEngine;

namespace MelriRia
{
	public class ConstReelsChangedSideExperienceAnimationController : MonoBehaviour
	{
		public void destroyWildSymbols()
		{
			// placeholder: filled by issue 5
		}

		public void resetAnimations()
		{
			// placeholder: filled by issue 5
		}
	}
}
