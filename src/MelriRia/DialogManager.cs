using UnityEngine;

namespace MelriRia
{
	public class DialogManager
	{
		private static readonly DialogManager _sharedManager = new DialogManager();

		public static DialogManager sharedManager()
		{
			return _sharedManager;
		}

		/// <summary>
		/// Opens the alert prefab, named for the screen that asks, with the title and message.
		/// </summary>
		public Dialog displayAlert(string screenName, string message, string title, string resourceRequestTag)
		{
			GameObject prefab = ResourceManager.sharedManager.LoadPrefab("DIALOG_ALERT", resourceRequestTag);
			Dialog dialog = Object.Instantiate(prefab).GetComponent<Dialog>();
			dialog.name = screenName;
			dialog.m_Title.text = title;
			dialog.m_Message.text = message;
			return dialog;
		}
	}
}
