/*
 * Closes its attached Screen when the close button, wired in Start, is tapped.
 */
using UnityEngine;

namespace MelriRia
{
	[RequireComponent(  typeof(Screen))]
	public class Popup : MonoBehaviour
	{
		private Screen mScreen;

		public tk2dUIItem closeButton;

		void Start()
		{
			this.mScreen = this.GetComponent <Screen>(); 
			this.closeButton.OnClick += this.onClose;
		}

		void onClose()
		{
			this.mScreen.Close();
		}

		void Update ()
		{
	
		}
	}
}
