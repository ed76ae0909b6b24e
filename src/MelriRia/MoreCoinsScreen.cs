/*
 * Offers coins for watching a Chartboost rewarded video or for connecting Facebook, and reports
 * each step to analytics. Create instantiates the prefab, whose Awake wires the buttons and
 * Chartboost events and then hides the object. Construct stores the reward amounts, the player and
 * the two callbacks, and shows the object again. A video press starts a loading indicator and
 * requests the video; the completion, failure and close events stop the indicator, and completion
 * hands the video reward to the caller. A successful Facebook login hands over the Facebook reward
 * instead.
 */
using System;
using UnityEngine;



using ChartboostSDK;

namespace MelriRia
{
	[RequireComponent(  typeof(Screen))]
	public class MoreCoinsScreen : MonoBehaviour
	{
		private Screen mScreen;
		public GameObject m_CloseButtonObject;
		public GameObject m_VideoButtonObject;
		public GameObject m_FacebookButtonObject;
		public GameObject m_DownloadBufferObject;
		
		private tk2dUIItem mVideoButton;
		private tk2dUIItem mFacebookButton;
		private tk2dUIItem mCloseButton;
		
		/// <summary>
		/// Text children of the two buttons; null when the button is absent or, for Facebook,
		/// already hidden because the player is logged in.
		/// </summary>
		private ITextComponent mVideoReward;
		private ITextComponent mFacebookReward;

        private IPlayer _player;

		private Action<int> mOnVideoSeen;
		private Action<long> mOnFacebookConnect;
		
		private int mCoins;
		private int mFacebookCoins;

		static readonly string SCREEN_MORE_COINS = "SCREEN_MORE_COINS";

		static readonly string VIDEO_PRESS  	    = "MORE_COINS_VIDEO_PRESS";
		static readonly string VIDEO_REWARD_AMOUNT	= "MORE_COINS_VIDEO_REVARD_AMOUNT";
		static readonly string FACEBOOK_PRESS  	    = "MORE_COINS_FACEBOOK_PRESS";
		static readonly string FACEBOOK_CONNECTED	= "MORE_COINS_FACEBOOK_CONNECTED";
		static readonly string FACEBOOK_FAILED	    = "MORE_COINS_FACEBOOK_FAILED";
		static readonly string NO_VIDEO_ERROR	    = "ERROR_NO_VIDEO";
		
		/// <summary>
		/// Setting the amount also updates the video button's text when that text exists.
		/// </summary>
		private int Coins
		{
			get{ return mCoins;}
			
			set
			{
				mCoins = value;
				if(mVideoReward != null)
				{
					mVideoReward.text = mCoins.ToString();
				}
			}
		}

        private int FacebookCoins
		{
			get{ return mFacebookCoins;}
			
			set
			{
                mFacebookCoins = value;
				if(mFacebookReward != null)
				{
					mFacebookReward.text = mFacebookCoins.ToString();
				}
			}
		}
		
		void Awake()
		{
			mScreen =  GetComponent <Screen>();
			
			// The close button object is required, because unlike the video and Facebook buttons
			// it is not null-checked.
			mCloseButton = m_CloseButtonObject.GetComponent<tk2dUIItem>();
			mCloseButton.OnClick += this.onClose;
			
			
			if(m_VideoButtonObject != null)
			{
				mVideoButton = m_VideoButtonObject.GetComponent<tk2dUIItem>();
				mVideoButton.OnClick += this.onVideoButtonPress;
				
				mVideoReward = m_VideoButtonObject.GetComponentInChildren<ITextComponent>();
			}
			
			if(m_FacebookButtonObject != null)
			{
				// A logged-in player gets no Facebook offer, so the button is hidden and never
				// wired, which leaves mFacebookButton null for onClose.
				if (FacebookManager.instance.isLoggedIn()) {
					m_FacebookButtonObject.SetActive(false);
				}
				else {
					mFacebookButton = m_FacebookButtonObject.GetComponent<tk2dUIItem>();
					mFacebookButton.OnClick += this.onFacebookButtonPress;
					
					mFacebookReward = m_FacebookButtonObject.GetComponentInChildren<ITextComponent>();
				}
			}
			
			//initial disable object while creating
			this.gameObject.SetActive(false);
            // Chartboost's events are static, so these handlers are removed in OnDestroy to stop
            // them from being called on a destroyed screen.
            Chartboost.didCompleteRewardedVideo += OnChartboostVideoSeen;
            Chartboost.didFailToLoadRewardedVideo += OndidFailToLoadRewardedVideo;
            Chartboost.didCloseRewardedVideo += OnDidCloseRewardedVideo;
		}

        /// <summary>
        /// Rewrites both amounts through their setters so that the button texts match the stored
        /// values once the object is active.
        /// </summary>
        void Start() {
            Coins = mCoins;
            FacebookCoins = mFacebookCoins;
        }

        private void OndidFailToLoadRewardedVideo(CBLocation cbLoc, CBImpressionError cbError)
        {
            // The no-video event is reported only when no Chartboost view is on screen.
            if (Chartboost.isAnyViewVisible() == false)
            {
                AnalyticsManager.sharedManager().reportEventWithStandardParameters(NO_VIDEO_ERROR, new System.Collections.Generic.Dictionary<string, string> { { "ChartBoostError", cbError.ToString() } });
            }
            switch (cbError)
            {
                // An ad that is already showing is not treated as a failure, so no alert is shown
                // and the loading indicator is left running.
                case CBImpressionError.ImpressionAlreadyVisible:
                    return;
                // When no ad is in stock, the player is told to try later; any other error is
                // treated as a connection problem.
                case CBImpressionError.NoAdFound:
                    if (Chartboost.isAnyViewVisible() == false)
                    {
                        DialogManager.sharedManager().displayAlert(SCREEN_MORE_COINS,
                                                                   "Sorry, no rewarded video is available at the moment. Please try again in a few hours.",
                                                                   "More Coins", GameConfig.data.FIRST_STAGE);
                    }
                    break;
                default:
                    if (Chartboost.isAnyViewVisible() == false)
                    {
                        DialogManager.sharedManager().displayAlert(SCREEN_MORE_COINS,
                                                                   "Sorry, no rewarded video is available at the moment. Please check your internet connection.",
                                                                   "More Coins", GameConfig.data.FIRST_STAGE);
                    }
                    break;
            }
            // Every path except ImpressionAlreadyVisible ends the loading indicator started in
            // onVideoButtonPress.
            LoadingManager.sharedManager().stopLoading();
        }

        void OnDidCloseRewardedVideo(CBLocation cbLoc)
        {
            LoadingManager.sharedManager().stopLoading();
        }

        void OnDidCacheRewardedVideo(CBLocation cbLoc)
        {
        }

        /// <summary>
        /// The reward argument from Chartboost is not used; the caller receives the amount given to
        /// Construct, so Construct(500, ...) pays 500 whatever Chartboost reports.
        /// </summary>
        private void OnChartboostVideoSeen(CBLocation cbLoc, int reward)
        {
            LoadingManager.sharedManager().stopLoading();
            AnalyticsManager.sharedManager().reportEventWithStandardParameters(VIDEO_REWARD_AMOUNT, new System.Collections.Generic.Dictionary<string, string> { { "Amount", Coins.ToString() } });
			if(mOnVideoSeen != null)
			{
				mOnVideoSeen(Coins);
			}
			else
			{
				LogManager.sharedManager.LogError("OnVideoSeen should not be null!");
			}
	   	}
		
		/// <summary>
		/// Loads and instantiates the prefab under resourceRequestTag and configures it; the prefab
		/// must carry a MoreCoinsScreen component.
		/// </summary>
		public static MoreCoinsScreen Create(string resourceRequestTag, Player player, int videoReward,  int facebookReward, Action<int> onVideoSeen, Action<long> onFacebookConnect)
		{
			GameObject prefab = ResourceManager.sharedManager.LoadPrefab("SCREEN_MORE_COINS_2_MACHINE", resourceRequestTag);
			GameObject panel = UnityEngine.Object.Instantiate(prefab);
			
			MoreCoinsScreen screenLogic = panel.GetComponent<MoreCoinsScreen>();
			screenLogic.Construct(videoReward,  facebookReward, onVideoSeen, onFacebookConnect, player);
			
			return screenLogic;
		}
		
		public void Construct(int videoReward, int facebookReward, Action<int> onVideoSeen, Action<long> onFacebookConnect, Player player)
		{
			Coins = videoReward;
			FacebookCoins = facebookReward;
			_player = player;
			
			mOnVideoSeen = onVideoSeen;
			mOnFacebookConnect = onFacebookConnect;
			
			// Shows the object that Awake hid, which lets Start run.
			this.gameObject.SetActive(true);
		}
		
		void onClose()
		{
			// All button handlers are removed before closing so that no tap can start a video or a
			// login while the screen closes.
			mCloseButton.OnClick -= this.onClose;
			
			if(mVideoButton != null)
			{
				mVideoButton.OnClick -= this.onVideoButtonPress;
			}
			
			if(mFacebookButton != null)
			{
				mFacebookButton.OnClick -= this.onFacebookButtonPress;
			}

            mScreen.Close();
		}
		
		void onFacebookButtonPress()
		{
			AnalyticsManager.sharedManager().reportEventWithStandardParameters(FACEBOOK_PRESS, new System.Collections.Generic.Dictionary<string, string> { { "Amount", FacebookCoins.ToString() } });
            // The player is passed as IFacebookData, and the outcome arrives in
            // OnFacebookLoginSuccess or OnFacebookLoginFail.
            FacebookManager.instance.login(_player as IFacebookData, OnFacebookLoginSuccess, OnFacebookLoginFail);
		}
		
		void onVideoButtonPress()
		{
            // The 60-second indicator covers the wait for Chartboost and is stopped by the
            // completion, failure or close handler.
            LoadingManager.sharedManager().startLoading(60, "Loading Video...");
			AnalyticsManager.sharedManager().reportEventWithStandardParameters(VIDEO_PRESS, new System.Collections.Generic.Dictionary<string, string> { { "Amount", Coins.ToString() } });
            Chartboost.showRewardedVideo(CBLocation.locationFromName("Reward_Video"));
		}
		
		void OnFacebookLoginSuccess()
		{
			AnalyticsManager.sharedManager().reportEventWithStandardParameters(FACEBOOK_CONNECTED, new System.Collections.Generic.Dictionary<string, string> { { "Amount", FacebookCoins.ToString() } });

            // Hides the Facebook offer once the login has taken effect and keeps it visible
            // otherwise.
            if (m_FacebookButtonObject!=null)
                m_FacebookButtonObject.SetActive(!FacebookManager.instance.isLoggedIn());

			if(mOnFacebookConnect != null)
			{
                // The int Facebook reward widens to the long that the callback takes.
                mOnFacebookConnect(FacebookCoins);
			}
		}
		
		void OnFacebookLoginFail()
		{
			AnalyticsManager.sharedManager().reportEventWithStandardParameters(FACEBOOK_FAILED, new System.Collections.Generic.Dictionary<string, string> { { "Amount", FacebookCoins.ToString() } });

            // After a failed login the button stays shown unless the manager reports a logged-in
            // player anyway.
            if (m_FacebookButtonObject!=null)
                m_FacebookButtonObject.SetActive(!FacebookManager.instance.isLoggedIn());
		}
		
		void OnDestroy()
		{
			Chartboost.didCompleteRewardedVideo -= OnChartboostVideoSeen;
            Chartboost.didFailToLoadRewardedVideo -= OndidFailToLoadRewardedVideo;
            Chartboost.didCloseRewardedVideo -= OnDidCloseRewardedVideo;
		}
	}
}
