/*
 * Bonus kinds; SKILL is the single member, so its value is 0.
 */
namespace MelriRia.Bonuses
{
	public enum BonusType
	{
		SKILL
	}
}
