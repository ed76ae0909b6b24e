using System;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// Base of the stage-unlock screens: shows the stage's machines and their download state.
	/// </summary>
	public abstract class AbstarctStageUnlockScreen : MonoBehaviour
	{
		public abstract event Action<string, Player> OnMachinePress;

		public abstract bool CanChangeStage { get; }

		public abstract void Construct(string stageName, Player player, Action onClose);

		public abstract void CloseScreen();

		public abstract void Reset();

		public abstract void onStageDownloadStarted(string stageName);

		public abstract void setStageDownloadProgress(string stageName, float progress);

		public abstract void onStageDownloadCompleted(string stageName, bool downloadSucceeded, string resultString);
	}
}
