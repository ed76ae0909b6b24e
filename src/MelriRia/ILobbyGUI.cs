/*
 * Lobby screen contract: shows level, progress, balance and collect state, plays coin animations,
 * tracks stage downloads by stage name, and runs stage launch, locked, enter and exit sequences
 * that report completion through callbacks.
 */
namespace MelriRia
{
	using UnityEngine;
	using System;

	public interface ILobbyGUI {

		void setLevelProgress (int level, long progress);

		void setLevel(int level);

		void setCollectState(bool canCollect, string collectTimeString);

		/// <summary>
		/// The balance can be set in three ways: this plain form, an immediate form, and one that
		/// takes a float duration.
		/// </summary>
		void setBalance(long balance);

        void setBalanceImmediate(long balance);

		void setBalance(long balance, float duration);

		void shootCoinsAnimation ();

		void shootCoinsAnimationFromPosition(Vector3 shootingSourcePosition);

		void setStageOpenTriggerType (StageOpenTriggerType openTriggerType);

		AssetBundleConfiguration getStageConfiguration(string stageName);

		/// <summary>
		/// Progress is a float reported per stage name, alongside separate start, completion and
		/// downloading status calls.
		/// </summary>
		void setStageDownloadProgress(string stageName, float progress);

		void onStageDownloadStarted(string stageName);

		/// <summary>
		/// Completion reports whether the download succeeded and carries a result string.
		/// </summary>
		void onStageDownloadCompleted(string stageName, bool downloadSucceeded, string resultString);

		/// <summary>
		/// These sequence methods return nothing, so callers continue inside the passed Action
		/// rather than after the call.
		/// </summary>
		void runStageLaunchAnimationSequence(string stageName, Action onComplete);

		void runStageLockedAnimationSequence(string stageName, Action onComplete);

        void setStageDownloadStatus(string stageName, bool isDownloading);

        void SetActiveFacebookConnectIncenative(bool isActive);

        void runStageEnterAnimationSequence (Action onCompletion);
        
        void runStageExitAnimationSequence (Action onCompletion);

        void OnShowDailyBonus(string resourceRequestTag, Player player);
	}
}
