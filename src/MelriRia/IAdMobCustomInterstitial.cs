/*
 * Declares requesting and showing an interstitial ad, plus hooks for destroy, pause and resume.
 */
using UnityEngine;

namespace MelriRia
{
	public interface IAdMobCustomInterstitial {

		void requestInterstitialAd(AdMobCustomInterstitialRequest request);

		void showInterstitial();

		void onDestroy();

		void onPause();

		void onResume();
	}
}
