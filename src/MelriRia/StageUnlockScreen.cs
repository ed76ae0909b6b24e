/*
 * Screen for one stage. Construct stores the stage, player and close action, then resets. The
 * machine button raises OnMachinePress with the stored values. The download callbacks show the
 * progress text and decide whether the stage can be changed.
 */
using System;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// The stage-unlock screen: its machine button asks for the stage, and the progress text shows the stage's
	/// download from start to completion or failure. The stage can be changed once its download has succeeded.
	/// </summary>
	[RequireComponent(typeof(Screen))]
	public class StageUnlockScreen : AbstarctStageUnlockScreen
	{
		public tk2dUIItem machineButton;
		public GameObject progressTextObject;

		private string stageName;
		private Player player;
		private Action onClose;
		private bool canChangeStage;

		public override event Action<string, Player> OnMachinePress;

		public override bool CanChangeStage
		{
			get { return canChangeStage; }
		}

		private void Start()
		{
			// Subscribed in Start, so a click before Start runs raises nothing. The handler reads
			// whatever Construct last stored.
			machineButton.OnClick += onMachineButtonClick;
		}

		private void onMachineButtonClick()
		{
			if (OnMachinePress != null) OnMachinePress(stageName, player);
		}

		public override void Construct(string stageName, Player player, Action onClose)
		{
			this.stageName = stageName;
			this.player = player;
			this.onClose = onClose;
			// Reset clears canChangeStage and hides the text, so a reused screen starts fresh for
			// the new stage.
			Reset();
		}

		public override void CloseScreen()
		{
			// Cleared before the slide-out, so CanChangeStage reads false while the screen closes.
			canChangeStage = false;
			GetComponent<Screen>().Close(onClose);
		}

		public override void Reset()
		{
			canChangeStage = false;
			progressTextObject.SetActive(false);
		}

		public override void onStageDownloadStarted(string stageName)
		{
			showProgressText("0%");
		}

		public override void setStageDownloadProgress(string stageName, float progress)
		{
			// A progress of 0.456 gives RoundToInt(45.6) = 46, shown as "46%".
			showProgressText(Mathf.RoundToInt(progress * 100f) + "%");
		}

		public override void onStageDownloadCompleted(string stageName, bool downloadSucceeded, string resultString)
		{
			canChangeStage = downloadSucceeded;
			// A failure shows the download's result string in place of a percentage.
			showProgressText(downloadSucceeded ? "100%" : resultString);
		}

		private void showProgressText(string text)
		{
			// The text is set through ITextComponent, so the object needs a component that
			// implements it, such as TextComponent.
			progressTextObject.SetActive(true);
			((ITextComponent)progressTextObject.GetComponent(typeof(ITextComponent))).text = text;
		}
	}
}
