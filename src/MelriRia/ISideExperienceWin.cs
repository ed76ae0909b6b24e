/*
 * A win that also reports its side-win type besides the IWin members.
 */
namespace MelriRia
{
	public interface ISideExperienceWin : IWin
	{
		SIDE_WIN_TYPE getSideWinType();
	}
}
