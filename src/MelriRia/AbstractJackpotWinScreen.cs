using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// Base of the jackpot win screens: the amount won and the tag to load its resources with.
	/// </summary>
	public abstract class AbstractJackpotWinScreen : MonoBehaviour
	{
		public long winAmount;
		public string resourceRequestTag;

		public void OnScreenClose()
		{
			// placeholder: filled by issue 9
		}
	}
}
