// Stand-in for the UniRate plug-in (the plug-in and the store are not here): a singleton on its own GameObject that
// counts the "rateNow" (open the store page) and "remindLater" (ask again later) messages it receives.
using UnityEngine;

public class UniRate : MonoBehaviour
{
	static UniRate instance;

	public static UniRate Instance
	{
		get
		{
			if (instance == null) instance = new GameObject("UniRate").AddComponent<UniRate>();
			return instance;
		}
	}

	// Readable by the host: how often the store page was opened, and how often a later reminder was asked for.
	public int rateNowCount;
	public int remindLaterCount;

	void rateNow() { rateNowCount++; }

	void remindLater() { remindLaterCount++; }
}
