using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// Shows the wilds over the reels changed during free spins until the reels stop.
	/// </summary>
	public class ConstReelsChangedSideExperienceAnimationController : MonoBehaviour
	{
		public List<GameObject> wildSymbols = new List<GameObject>();

		public void destroyWildSymbols()
		{
			foreach (GameObject wildSymbol in wildSymbols)
			{
				Destroy(wildSymbol);
			}
			wildSymbols.Clear();
		}

		public void resetAnimations()
		{
			destroyWildSymbols();
		}
	}
}
