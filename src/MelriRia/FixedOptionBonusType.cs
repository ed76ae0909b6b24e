/*
 * Enumerates fixed option bonus kinds; Roullette, valued zero, is the only member.
 */
namespace MelriRia
{
	public enum FixedOptionBonusType
	{
		Roullette = 0,
	}
}
