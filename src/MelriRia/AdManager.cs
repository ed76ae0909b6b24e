namespace MelriRia
{
	public class AdManager
	{
		public static AdManager instance { get; } = new AdManager();

		public void startTransition()
		{
			// placeholder: filled by issue 32
		}
	}
}
