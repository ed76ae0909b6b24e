using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// One reel of the machine with its symbols, top to bottom.
	/// </summary>
	public class Reel : MonoBehaviour
	{
		public List<Symbol> symbolList = new List<Symbol>();

		/// <summary>
		/// Puts the object under the reel where it stands, so it stays and moves with the reel.
		/// </summary>
		public void addReelObject(GameObject reelObject)
		{
			reelObject.transform.parent = transform;
		}
	}
}
