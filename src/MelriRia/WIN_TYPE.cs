/*
 * Win kinds; SIDE_EXPERIENCE is the only value declared.
 */
namespace MelriRia
{
	public enum WIN_TYPE
	{
		SIDE_EXPERIENCE
	}
}
