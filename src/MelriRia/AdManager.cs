// Stand-in for the game's ad service (the ad service is not rebuilt here): startTransition, which would show an
// interstitial between stages, only counts the transitions.
namespace MelriRia
{
	public class AdManager
	{
		public static AdManager instance { get; } = new AdManager();

		public int transitionsStarted { get; private set; }

		public void startTransition()
		{
			transitionsStarted++;
		}
	}
}
