using System.Collections.Generic;

namespace MelriRia
{
	public class AnalyticsManager
	{
		private static readonly AnalyticsManager _sharedManager = new AnalyticsManager();

		public static AnalyticsManager sharedManager()
		{
			return _sharedManager;
		}

		public void reportEventWithStandardParameters(string eventName, Dictionary<string, string> parameters)
		{
			// placeholder: filled by issue 11
		}
	}
}
