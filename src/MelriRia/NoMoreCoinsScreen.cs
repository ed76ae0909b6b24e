/*
 * Closes its Screen when the buy button is tapped, then raises onBuyPressed for the listener.
 */
using UnityEngine;

namespace MelriRia
{
	[RequireComponent(  typeof(Screen))]
	public class NoMoreCoinsScreen : MonoBehaviour
	{
		private Screen mScreen;

		public tk2dUIItem buyButton;

		public delegate void buyPressed();	
		public event buyPressed onBuyPressed;

		void OnDestroy()
		{
			this.onBuyPressed = null;
			this.buyButton = null;
			this.mScreen = null;
		}

		void Start()
		{
			this.mScreen = this.GetComponent <Screen>(); 
			this.buyButton.OnClick += this.onBuy;
		}

		void onBuy()
		{
			this.mScreen.Close();
			// Raised after Close is requested, so listeners run while this screen is closing.
			this.onBuyPressed();
		}

		void Update ()
		{
	
		}
	}
}
