using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// Shows the multipliers over the wild multiplier symbols until the next reset.
	/// </summary>
	public class WildMultiplierAnimationController : MonoBehaviour
	{
		public List<GameObject> multiplierSymbols = new List<GameObject>();

		public void resetAnimations()
		{
			foreach (GameObject multiplierSymbol in multiplierSymbols)
			{
				Destroy(multiplierSymbol);
			}
			multiplierSymbols.Clear();
		}
	}
}
