/*
 * Abstract base of level-up screens, holding protected fields for the screen, new level, bonus and
 * close callback; Construct is left to subclasses.
 */
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// Base of the level-up screens.
	/// </summary>
	public abstract class AbstarctLevelUpScreen : MonoBehaviour
	{
		public delegate void OnClose();

		protected Screen screen;
		protected int newLevel;
		protected long bonusAmount;
		protected OnClose onCloseCallback;

		public abstract void Construct(int newLevel, long bonusAmount, OnClose onCloseCallback);
	}
}
