namespace MelriRia
{
	public class DialogManager
	{
		private static readonly DialogManager _sharedManager = new DialogManager();

		public static DialogManager sharedManager()
		{
			return _sharedManager;
		}

		public Dialog displayAlert(string screenName, string message, string title, string resourceRequestTag)
		{
			// placeholder: filled by issue 11
			return null;
		}
	}
}
