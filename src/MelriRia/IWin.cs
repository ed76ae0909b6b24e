/*
 * A win that reports its win type and its amount as a long.
 */
namespace MelriRia
{
	public interface IWin
	{
		WIN_TYPE getWinType();

		long getWinAmount();
	}
}
