/*
 * Read-only game configuration: app identifiers and keys for outside services, feature flags, ad
 * placement tables, asset bundle stages and their requirements, leveling and balance values, and
 * lookups that turn a stage name or ad placement string into its configuration.
 */
using UnityEngine;
using System.Collections.Generic;

namespace MelriRia
{
	public interface IGameConfig
	{
		string APP_ID{get;}
		string APP_VERSION { get; }
		string FB_APP_ID{get;}
		string APPLOVIN_SDK_KEY{get;}

		string FLURRY_API_KEY{get;}
		string CB_APP_ID { get; }
		string CB_APP_SIGNATURE { get; }
		string APPSFLYER_DEV_KEY { get; }
		string APP_NAME { get; }
		string APPSFLYER_iOS_APP_ID { get; }

		string UNITY_ADS_GAME_ID { get; }

		string ONE_SIGNAL_APP_ID { get; }
		string ONE_SIGNAL_GOOGLE_PROJECT_NUMBER { get; }

		bool HAS_LIFESTREET_INTEGRATION { get; }
		string LIFESTREET_TAG_KEY { get; }
		string LIFESTREET_TAG_SLOT { get; }
		string LIFESTREET_TAG_SITE { get; }

		bool HAS_LIFESTREET_TRACKER { get; }
		string LIFESTREET_TRACKER_URL_APPSTART { get; }
		string LIFESTREET_TRACKER_URL_PURCHASE { get; }

		bool USE_EXPERIMENTAL_ADMOB_MEDIATION { get; }
		string EXPERIMENTAL_ADMOB_MEDIATION_AD_ID { get; }

		/// <summary>
		/// Both ad placement tables are keyed by string, and the placement lookups below also take
		/// a string placement name.
		/// </summary>
		Dictionary<string, AdMobPlacementConfiguration> ADMOB_CONFIGURATION { get; }
		Dictionary<string, FBAudiencePlacementConfiguration> FBAUDIENCE_CONFIGURATION { get; }
		string GOOGLE_ANALYTICS_ID{ get; }

		/// <summary>
		/// Declared as a float, so fractional durations fit.
		/// </summary>
		float collectHoursDuration{ get; }

		int FACEBOOK_CONNECT_REWARD_LEVEL_MULTIPLIER { get; }

		bool HAS_LOBBY { get; }

		bool HAS_FEATURED_MACHINE_FROM_SERVER { get; }

		string FIRST_STAGE { get; }

		bool IS_PORTRAIT { get; }

		/// <summary>
		/// Asset bundle configurations as a list; getStageConfiguration resolves a single one from
		/// a stage name string.
		/// </summary>
		List<AssetBundleConfiguration> ASSET_BUNDLE_CONFIGURATIONS { get; }

		List<StageRequirements> STAGES_REQUIREMENTS { get; }

		float MULTIPLIER_OF_BASE_SCORE_FACTOR_FOR_LEVELING { get; }

		bool HAS_STAGE_LOADER { get; }

		bool DISABLE_ADS_TO_NEW_PLAYER { get; }

		/// <summary>
		/// An int here, while IPlayer keeps its balance as a long.
		/// </summary>
		int STARTING_BALANCE { get; }

		ProgressiveJackpotConfiguration PROGRESSIVE_JACKPOT_CONFIGURATION { get; }

		bool HAS_COLLECT_COMPONENT { get; }

		AssetBundleConfiguration getStageConfiguration(string stageName);

		StageRequirements getStageRequirements(string stageName);

		string getAdMobAdUnitId (string placement);

		string getFBAudiencePlacementID (string placement);
	}
}
