using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// An alert with a title, a message and a button that closes it.
	/// </summary>
	[RequireComponent(typeof(Screen))]
	public class Dialog : MonoBehaviour
	{
		public tk2dTextMesh m_Title;
		public tk2dTextMesh m_Message;
		public tk2dUIItem m_CloseButton;

		void Awake()
		{
			m_CloseButton.OnClick += onClose;
		}

		void onClose()
		{
			m_CloseButton.OnClick -= onClose;
			GetComponent<Screen>().Close();
		}
	}
}
