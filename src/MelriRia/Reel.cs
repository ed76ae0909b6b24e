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

		public void addReelObject(GameObject reelObject)
		{
			// placeholder: filled by issue 7
		}
	}
}
