/*
 * Lets the player pick a bronze, silver or gold progressive jackpot. Awake caches the text
 * components. Init copies the given symbol's sprite onto every jackpot sprite and destroys that
 * symbol, then fills in each listed tier's minimum bet and current jackpot and wires its button. A
 * tap hands that tier's minimum bet to the onComplete callback and closes the Screen, while
 * FixedUpdate keeps all three jackpot amounts current from the player.
 */
using System;
using UnityEngine;

namespace MelriRia
{
	public class ProgressiveJackpotScreen : MonoBehaviour
	{
		public GameObject m_BronzeBet;
		public GameObject m_SilverBet;
		public GameObject m_GoldBet;
		
		public tk2dUIItem m_BronzeButton;
		public tk2dUIItem m_SilverButton;
		public tk2dUIItem m_GoldButton;
		
		public GameObject m_BronzeAmount;
		public GameObject m_SilverAmount;
		public GameObject m_GoldAmount;
		
		public tk2dSprite[] jackpotsSprite;
		
		private ITextComponent mBronzeBet;
		private ITextComponent mSilverBet;
		private ITextComponent mGoldBet;
		
		private ITextComponent mBronzeJp;
		private ITextComponent mSilverJp;
		private ITextComponent mGoldJp;
		
		private IPlayer mPlayer;

		private int mBronzeMinimumBet;
		private int mSilverMinimumBet;
		private int mGoldMinimumBet;
		
		private Action<int> mOnComplete;
		private Screen mScreen;


        private void Awake()
        {
			// Looked up through the ITextComponent interface so that any text component
			// implementing it can be used.
			mBronzeBet = (ITextComponent)m_BronzeBet.GetComponent(typeof(ITextComponent));
			mSilverBet = (ITextComponent)m_SilverBet.GetComponent(typeof(ITextComponent));
			mGoldBet = (ITextComponent)m_GoldBet.GetComponent(typeof(ITextComponent));
			
			mBronzeJp = (ITextComponent)m_BronzeAmount.GetComponent(typeof(ITextComponent));
			mSilverJp = (ITextComponent)m_SilverAmount.GetComponent(typeof(ITextComponent));
			mGoldJp = (ITextComponent)m_GoldAmount.GetComponent(typeof(ITextComponent));
			
            // Unlike the other screens, this class does not require a Screen, so the object must
            // have one for the selection handlers to close it.
            this.mScreen = GetComponent<Screen>();
        }

		public void init(ProgressiveJackpotParams[] progressiveJackpots, IPlayer player, Symbol symbol, Action<int> onComplete)
		{
			// The symbol is hidden right away and destroyed after its sprite is copied; Destroy
			// takes effect at the end of the frame, so reading its sprite here still works.
			symbol.gameObject.SetActive(false);

			foreach(tk2dSprite sprite in jackpotsSprite)
			{	
				sprite.SetSprite(symbol.sprite.Collection, symbol.spriteName);
			}
			
			Destroy(symbol.gameObject);
			
			this.mPlayer = player;
			
			foreach(ProgressiveJackpotParams jackpot in progressiveJackpots)
			{
				// Only tiers listed in progressiveJackpots get text and a button handler; an
				// unlisted tier's button does nothing and its minimum bet stays 0.
				if(jackpot.jackpotType == eJackpotType.BRONZE)
				{
					mBronzeBet.text = Tools.getNumericFormatString(jackpot.minimumBet);
					mBronzeMinimumBet = jackpot.minimumBet;
					mBronzeJp.text = Tools.getNumericFormatString(player.BronzeJackpot);
					m_BronzeButton.OnClick+=  this.bronzeSelected;
				}
				else if(jackpot.jackpotType == eJackpotType.SILVER)
				{
					mSilverBet.text = Tools.getNumericFormatString(jackpot.minimumBet);
					mSilverMinimumBet = jackpot.minimumBet;
					mSilverJp.text = Tools.getNumericFormatString(player.SilverJackpot);
					m_SilverButton.OnClick+=  this.silverSelected;
				}
				else if(jackpot.jackpotType == eJackpotType.GOLD)
				{
					mGoldBet.text = Tools.getNumericFormatString(jackpot.minimumBet);
					mGoldMinimumBet = jackpot.minimumBet;
					mGoldJp.text = Tools.getNumericFormatString(player.GoldJackpot);
					m_GoldButton.OnClick+=  this.goldSelected;
				}
				else
				{
					LogManager.sharedManager.LogError("Unknown progressive jackpot type");
				}
			}
			
			mOnComplete = onComplete;
		}

		private void bronzeSelected()
		{
			// The caller receives the tier's minimum bet, for example 1000 for a bronze tier
			// listed with minimumBet 1000.
			mOnComplete(mBronzeMinimumBet);
			mScreen.Close();
		}
		
		private void silverSelected()
		{
			mOnComplete(mSilverMinimumBet);
			mScreen.Close();
		}
		
		private void goldSelected()
		{
			mOnComplete(mGoldMinimumBet);
			mScreen.Close();
		}

		/// <summary>
		/// Runs on the physics step and, once a player is set, refreshes all three amounts, even
		/// for tiers that init did not list.
		/// </summary>
		private void FixedUpdate()
		{
			if(mPlayer != null)
			{
				mBronzeJp.text = Tools.getNumericFormatString(mPlayer.BronzeJackpot);
				mSilverJp.text = Tools.getNumericFormatString(mPlayer.SilverJackpot);
				mGoldJp.text = Tools.getNumericFormatString(mPlayer.GoldJackpot);
			}
		}
		
		void OnDestroy()
		{
			m_BronzeBet = null;
			m_SilverBet = null;
			m_GoldBet = null;
			
			m_BronzeButton = null;
			m_SilverButton = null;
			m_GoldButton = null;
			
			m_BronzeAmount = null;
			m_SilverAmount = null;
			m_GoldAmount = null;
			
			jackpotsSprite = null;

			mBronzeBet = null;
			mSilverBet = null;
			mGoldBet = null;
			
			mBronzeJp = null;
			mSilverJp = null;
			mGoldJp = null;
			
			mPlayer = null;
		}
	}
}
