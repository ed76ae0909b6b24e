/*
 * Interface with a pair of calls, one changing the background and one restoring it.
 */
namespace MelriRia
{
	public interface IBackgroundChanger
	{
		void ChangeBackground();

		void RestoreBackground();
	}
}
