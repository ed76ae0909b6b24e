// Stand-in for the analytics service (not rebuilt here): each event is written to the log with its parameters.
using System.Collections.Generic;
using System.Linq;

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
			LogManager.sharedManager.Log("Analytics event " + eventName + ": " + string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value)));
		}
	}
}
