using System;

namespace MelriRia
{
	public class FacebookManager
	{
		public static FacebookManager instance { get; } = new FacebookManager();

		public bool isLoggedIn()
		{
			// placeholder: filled by issue 11
			return false;
		}

		public void login(IFacebookData facebookData, Action onSuccess, Action onFailure)
		{
			// placeholder: filled by issue 11
		}
	}
}
