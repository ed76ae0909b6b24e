using System;
using UnityEngine;

namespace MelriRia.Bonuses
{
	/// <summary>
	/// Base of the bonus games: StartBonus runs the game and hands the won score to onBonusEnd.
	/// </summary>
	public abstract class AbstractBonus : MonoBehaviour
	{
		public abstract void StartBonus(int scoreAmount, Action<int> onBonusEnd);

		public virtual BonusType getBonusType()
		{
			// SKILL is the only kind the project names.
			return BonusType.SKILL;
		}
	}
}
