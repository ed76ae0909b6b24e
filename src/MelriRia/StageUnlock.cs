/*
 * Connects a stage unlock screen to a StageOpener that downloads and opens stages. Construct must
 * be called first: it builds the opener with this class's callbacks, finds the
 * AbstarctStageUnlockScreen on the same object, and sends the screen's machine presses to the
 * opener. Download start, progress and completion are passed back to the screen. When the opener
 * asks to open a stage, openStage either hands the name to onWillChangeStage or calls changeStage.
 * Static helpers use the player's balance and level and the stored preferences to decide which
 * stages are newly unlocked.
 */
using UnityEngine;
using System.Collections.Generic;

namespace MelriRia
{
	public class StageUnlock : MonoBehaviour
	{
		private AbstarctStageUnlockScreen stageUnlockScreen;
		private StageOpener stageOpener;
		/// <summary>
		/// Set only when changeStage goes ahead. From then on, openStage ignores further open
		/// requests.
		/// </summary>
		private bool userHasEnteredStage;

		/// <summary>
		/// When set, openStage passes the stage name here instead of calling changeStage itself.
		/// </summary>
		public System.Action<string> onWillChangeStage;

		public bool shouldEnterStageAfterDownload = true;

		public void Construct (string stageName, Player player, System.Action onClose)
		{
			stageOpener = new StageOpener(onDownloadCompleted, onStageDownloadStarted, onDownloadProgressChange, openStage, shouldOpenStageAfterDownload);

			// The as-cast yields null when no such component exists, and the next line then
			// throws.
			stageUnlockScreen = GetComponent(typeof(AbstarctStageUnlockScreen)) as AbstarctStageUnlockScreen;

			stageUnlockScreen.OnMachinePress += onMachinePress;
			stageUnlockScreen.Construct(stageName, player, onClose);
		}

		private void onMachinePress (string machine, Player player)
		{
			stageOpener.startOpenStageRequest(machine, player);
		}

		private bool shouldOpenStageAfterDownload (AssetBundleManager.DownloadCompletionInfo downloadInfo)
		{
			// A local download always opens the stage. A remote download opens it only when
			// shouldEnterStageAfterDownload is true.
			return downloadInfo.localDownload || shouldEnterStageAfterDownload;
		}

		public void changeStage (string stageName)
		{
			// If the screen refuses, nothing runs and userHasEnteredStage stays false, so a later
			// open request can try again.
			if (stageUnlockScreen.CanChangeStage)
			{
				stageUnlockScreen.CloseScreen();

				AdManager.instance.startTransition();
				SoundManager.sharedManager().fadeOutSecondryBackgroundMusic();
				stageOpener.openStage(stageName);

				userHasEnteredStage = true;
			}
		}

		private void openStage (string stageName)
		{
			if (!userHasEnteredStage)
			{
				if (onWillChangeStage != null)
				{
					onWillChangeStage(stageName);
				}
				else 
				{
					changeStage(stageName);
				}
			}
		}

		private void onStageDownloadStarted (string stageName)
		{
			stageUnlockScreen.onStageDownloadStarted(stageName);
		}

		private void onDownloadProgressChange (string stageName, float progress)
		{
			stageUnlockScreen.setStageDownloadProgress(stageName, progress);
		}

		private void onDownloadCompleted (string stageName, bool downloadSucceeded, string downloadInfo)
		{
			stageUnlockScreen.onStageDownloadCompleted(stageName, downloadSucceeded, downloadInfo);
		}

		public static List<string> getNewMachinesUnlockedForPlayer (Player player)
		{
			var machinesUnlocked = new List<string>();

			// A stage is listed only when balance and level both meet its requirements and it is
			// still locked. For example, balance 5000 and level 10, against required 1000 and
			// level 12, is skipped because of the level.
			List<StageRequirements> stagesRequirements = GameConfig.data.STAGES_REQUIREMENTS;

			foreach (StageRequirements requirements in stagesRequirements)
			{
				if (player.getBalance() >= requirements.requiredBalance)
				{
					if (player.getLevel() >= requirements.requiredLevel)
					{
						if (isStageLocked(requirements, player))
						{
							machinesUnlocked.Add(requirements.stageName);
						}
					}
				}
			}

			return machinesUnlocked;
		}

		public static void setStageUnlockedToPlayerPreferences (string stageName)
		{
			// Writes the same key and "YES" value that isStageLocked reads back, so later checks
			// count the stage as unlocked.
			PlayerPreferencesWriter.SetString(Lobby.STAGE_UNLOCKED_STRING + stageName, "YES");
		}

		/// <summary>
		/// A stage counts as unlocked if it is the stored featured machine, if its unlock key holds
		/// "YES", or if the lobby data reports it open. Otherwise it is locked.
		/// </summary>
		public static bool isStageLocked (StageRequirements requirements, Player player)
		{
			var unlocked = "YES";
			var unlockedPrefix = Lobby.STAGE_UNLOCKED_STRING;

			if (PlayerPreferencesWriter.HasKey(Lobby.FEATURED_MACHINE_STRING))
			{
				var featured = PlayerPreferencesWriter.GetString(Lobby.FEATURED_MACHINE_STRING);
				if (featured.Equals(requirements.stageName)) return false;
			}

			if (PlayerPreferencesWriter.HasKey(unlockedPrefix + requirements.stageName))
			{
				var isUnlocked = PlayerPreferencesWriter.GetString(unlockedPrefix + requirements.stageName);
				if (isUnlocked.Equals(unlocked)) return false;
			}

			return !LobbyPersistentData.instance.IsStageOpen(requirements.stageName);
		}

		public void Reset ()
		{
			stageUnlockScreen.Reset();
		}

		void OnDestroy ()
		{
			// Depends on Construct having created stageOpener.
			stageOpener.Unsubscribe();
		}
	}
}
