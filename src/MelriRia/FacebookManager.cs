// Stand-in for the Facebook sign-in service (not here): login always succeeds, records the account in the given
// IFacebookData and keeps it in the player preferences, where isLoggedIn finds it.
using System;

namespace MelriRia
{
	public class FacebookManager
	{
		private const string FACEBOOK_ID_KEY = "FACEBOOK_ID";

		public static FacebookManager instance { get; } = new FacebookManager();

		public bool isLoggedIn()
		{
			return PlayerPreferencesWriter.HasKey(FACEBOOK_ID_KEY);
		}

		public void login(IFacebookData facebookData, Action onSuccess, Action onFailure)
		{
			if (!isLoggedIn())
			{
				PlayerPreferencesWriter.SetString(FACEBOOK_ID_KEY, Guid.NewGuid().ToString("N"));
			}
			facebookData.setFacebookID(PlayerPreferencesWriter.GetString(FACEBOOK_ID_KEY));
			facebookData.setDidConnectToFB(true);
			onSuccess();
		}
	}
}
