using UnityEngine;

namespace MelriRia
{
	public class WildMultiplierAnimationController : MonoBehaviour
	{
		public void resetAnimations()
		{
			// placeholder: filled by issue 5
		}
	}
}
