/*
 * Closes its Screen from either button, after sending UniRate rateNow for the rate button or
 * remindLater for the close button.
 */
using UnityEngine;

namespace MelriRia
{
	[RequireComponent(  typeof(Screen))]
	public class RateWindow : MonoBehaviour
	{
		private Screen mScreen;

		public tk2dUIItem closeBtn;
		public tk2dUIItem rateBtn;

		void OnDestroy()
		{
			closeBtn = null;
			rateBtn = null;

			mScreen = null;
		}

		protected void Start()
		{
			mScreen = this.GetComponent <Screen>(); 
			closeBtn.OnClick += this.onClose;
			// The rate action fires on OnUp rather than on OnClick.
			rateBtn.OnUp += this.onRate;
			
		}

		private void onRate()
		{
			UniRate.Instance.SendMessage("rateNow");
			mScreen.Close();
		}

		protected void onClose()
		{
			UniRate.Instance.SendMessage("remindLater");
			mScreen.Close();
		}
	}
}
