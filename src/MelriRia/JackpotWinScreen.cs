/*
 * Shows a jackpot win amount and plays a congratulation sound in place of the spin sound. It
 * closes either on a close-button tap, which is accepted only after five seconds, or automatically
 * after ten seconds.
 */
using UnityEngine;

using System.Collections;


namespace MelriRia
{
	[RequireComponent(  typeof(Screen))]
	public class JackpotWinScreen : AbstractJackpotWinScreen
	{
		private Screen mScreen;
		public tk2dUIItem m_CloseButton;
		public tk2dTextMesh m_WinAmountLayer;
		/// <summary>
		/// Set by the first close so that the ten-second coroutine does not close the screen a
		/// second time.
		/// </summary>
		bool colseClicked;

		void OnDestroy()
		{
			m_CloseButton = null;
			m_WinAmountLayer = null;

			mScreen = null;
		}

	
		void Start () 
		{
			mScreen =  GetComponent <Screen>();
			m_WinAmountLayer.text = Tools.getNumericFormatString(winAmount);


			SoundManager.sharedManager ().stopSpinSound ();
			SoundManager.sharedManager().playEffect(ResourceManager.sharedManager.LoadSound("Jackpot_Congrats", resourceRequestTag));

			StartCoroutine(registerCloseButton());
			StartCoroutine(scheduleAutomaticClose());
		}

		public long WinAmount
		{
			get{return winAmount;}

			set
			{
				winAmount = value;
				m_WinAmountLayer.text = Tools.getNumericFormatString(winAmount);
			}
		}

		private void onCloseButtonClick()
		{
			colseClicked = true;
			// Unsubscribing keeps repeat taps from starting another Close, and the spin sound and
			// OnScreenClose run only once Screen.Close reports completion.
			m_CloseButton.OnClick -= this.onCloseButtonClick;

			mScreen.Close(delegate{
        		SoundManager.sharedManager().playSpinSound();
				OnScreenClose();
			});
		}

		private IEnumerator registerCloseButton()
		{
			yield return new WaitForSeconds(5.0f);
			m_CloseButton.OnClick += this.onCloseButtonClick;
		}

		private IEnumerator scheduleAutomaticClose()
		{
			yield return new WaitForSeconds(10f);

			if (colseClicked == false) {
				onCloseButtonClick ();
			}
		}


		void Update ()
		{
	
		}
	}
}
