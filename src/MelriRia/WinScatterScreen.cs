using UnityEngine;
using System;
using MelriRia;

namespace MelriRia{
/// <summary>
/// A screen that displays the player the amount of free spin he has just won in the game
/// </summary>
[RequireComponent(typeof(Screen))]
public class WinScatterScreen : MonoBehaviour, IScatterWinScreen
{

		//ui
		public Action onClosePressed;
		public tk2dUIItem m_CloseButton;
		public GameObject TextFreeSpinsObject;
		private ITextComponent TextFreeSpins;
		private Screen screen;
		private string machineTag;
		private bool hasScatterSound;

		private Action<IWin> onComplete;
		private IWin win;

		/// <summary>
		/// This must run before Start, because Start loads the sound with machineTag.
		/// </summary>
		public void Construct(MachineSettings machineSettings, IWin win, Action<IWin> onComplete) {
			this.machineTag = machineSettings.MACHINE_TAG;
			this.hasScatterSound = machineSettings.HAS_SCATTER_SOUND;
			TextFreeSpins = (ITextComponent)TextFreeSpinsObject.GetComponent(typeof(ITextComponent));
			this.onComplete = onComplete;
			this.win = win;
			// The win amount is cast to int as the free spin count, so any fractional part is
			// dropped.
			FreeSpins = (int)win.getWinAmount();
		}

		private void Start()
		{
			screen = GetComponent<Screen>();
			m_CloseButton.OnClick += onClose;
			SoundManager.sharedManager().stopSpinSound();
			SoundManager.sharedManager().playEffect(ResourceManager.sharedManager.LoadSound("FreeSpinsSounds/FreeSpins_Show",machineTag));
		}
		
		/// <summary>
		/// Get/Set the free spins amount
		/// </summary>
		public int FreeSpins
		{
			get
			{
				return int.Parse(TextFreeSpins.text);
			}
			set
			{
				TextFreeSpins.text = value.ToString();
			}
		}
		/// <summary>
		/// Closes the screen
		/// </summary>
		private void onClose()
		{
			// onClosePressed runs only after the close completes, but onComplete below runs at
			// once, before the close finishes.
			screen.Close(()=>{if (onClosePressed != null) onClosePressed();SoundManager.sharedManager().playSpinSound();});
			if(onComplete != null)
				onComplete(win);
		}
		private void Update()
		{
		}
}
}
