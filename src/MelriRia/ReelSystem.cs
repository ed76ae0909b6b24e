using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// The machine's reels, left to right.
	/// </summary>
	public class ReelSystem : MonoBehaviour
	{
		public List<Reel> reelsList = new List<Reel>();

		public int numberOfReels
		{
			get { return reelsList.Count; }
		}
	}
}
