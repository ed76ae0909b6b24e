using System;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// Base of the jackpot win screens: the amount won, the tag to load its resources with, and
	/// onScreenClose telling the owner that the screen has closed.
	/// </summary>
	public abstract class AbstractJackpotWinScreen : MonoBehaviour
	{
		public long winAmount;
		public string resourceRequestTag;

		public event Action onScreenClose;

		public void OnScreenClose()
		{
			if (onScreenClose != null) onScreenClose();
		}
	}
}
