/*
 * Sack win kinds; the enum declares no named values.
 */
namespace MelriRia
{
	public enum SackWinType
	{
	}
}
