using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// Shows the wild expanded over a reel, one object per reel index (null where none shows).
	/// </summary>
	public class WildExpandedAnimationController : MonoBehaviour
	{
		public GameObject[] expandedWildSymbols = new GameObject[0];

		public void destroyExpandedWildSymbols(int reelIndex)
		{
			if (reelIndex < expandedWildSymbols.Length && expandedWildSymbols[reelIndex] != null)
			{
				Destroy(expandedWildSymbols[reelIndex]);
				expandedWildSymbols[reelIndex] = null;
			}
		}

		public void resetAnimations()
		{
			for (int i = 0; i < expandedWildSymbols.Length; i++)
			{
				destroyExpandedWildSymbols(i);
			}
		}
	}
}
