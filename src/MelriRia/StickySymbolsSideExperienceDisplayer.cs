/*
 * Unity component that plays sticky-symbol animations. Create adds it to a parent object and
 * stores the machine settings. Unity's Start then loads the machine's StickySymbols prefab,
 * parents an instance under this object and takes its animation controller. DisplaySideExperience
 * gives that controller the win's symbol data and reel system, and reports the win amount through
 * onWinEnd when the animation finishes. The controller is assigned only in Start, so
 * DisplaySideExperience depends on Start having run first.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace MelriRia
{
	public class StickySymbolsSideExperienceDisplayer : MonoBehaviour,ISideExperienceDisplayer
	{
		MachineSettings _machineSettings;
		StickySymbolsAnimationController _stickySymbolsAnimationController;
		GameObject _currentStickySymbolsExperienceInstance;
		GameObject _stickySymbolsReelsRecPrefab;

		public StickySymbolsSideExperienceDisplayer () {}

		public void DisplaySideExperienceOnFollowUpSpin (ISpinResult spinResult)
		{
            // NOOP
        }

		public void SetOnDisplayWinGain (Action<long> onWinGain)
		{
            // NOOP
        }

		public void OnMachineExit ()
		{
            // NOOP
        }

		public bool shouldPromptProgressLossOnExit ()
		{
			return false;
		}

		/// <summary>
		/// Construct runs straight after AddComponent and before Unity calls Start, so
		/// _machineSettings is set by the time the prefab is loaded.
		/// </summary>
		public static ISideExperienceDisplayer Create(GameObject parent, MachineSettings machineSettings){
			StickySymbolsSideExperienceDisplayer instance=parent.AddComponent<StickySymbolsSideExperienceDisplayer>();
			instance.Construct (machineSettings);
			return instance;
		}

		void Construct(MachineSettings machineSettings){
			_machineSettings = machineSettings;
		}

		void Start(){
			SetupStickySymbolsExperience ();
		}

		void SetupStickySymbolsExperience () {

			GameObject _currentStickySymbolsExperiencePrefab = ResourceManager.sharedManager.LoadPrefab("StickySymbols/StickySymbols", _machineSettings.MACHINE_TAG);

			GameObject baseObj=Instantiate(_currentStickySymbolsExperiencePrefab);
			// Setting transform.parent this way keeps the instance's world position.
			baseObj.transform.parent = gameObject.transform;

			_stickySymbolsAnimationController = baseObj.GetComponent<StickySymbolsAnimationController> ();
			_stickySymbolsAnimationController.SetMachineSettings (_machineSettings);
		}

		public bool hasSideExperienceToDisplay (IWin win)
		{
			if(win.getWinType() == WIN_TYPE.SIDE_EXPERIENCE) {

				ISideExperienceWin sideexperinceWin = win as ISideExperienceWin;

				if (sideexperinceWin.getSideWinType () == SIDE_WIN_TYPE.STICKY_SYMBOLS_WIN) {
					return true;
				}
			}

			return false;
		}

		public void DisplaySideExperience (IWin win, Action<long> onWinEnd)
		{

			if(win.getWinType() == WIN_TYPE.SIDE_EXPERIENCE) {

				ISideExperienceWin sideexperinceWin = win as ISideExperienceWin;

				if (sideexperinceWin.getSideWinType () == SIDE_WIN_TYPE.STICKY_SYMBOLS_WIN) {


					StickySymbolsSideExperienceWin stickySymbolsSideExperienceWin = win as StickySymbolsSideExperienceWin;

					List<StickySymbolsSideExperienceSymbolData> symbolData = stickySymbolsSideExperienceWin.getSymbolsSideExperienceData ();

					// Reports the amount stored in the win, which the director took from the
					// spin's side-experience wins.
					Action onEndAnimation = delegate {

						onWinEnd (stickySymbolsSideExperienceWin.getWinAmount());

                    };

                    _stickySymbolsAnimationController.setAnimationsHolderArray(((StickySymbolsSideExperienceWin)sideexperinceWin).reelSystem);
                    _stickySymbolsAnimationController.RunStickySymbolsAnimation(symbolData, onEndAnimation);
				}

			} else {
				// Logged only when the win is not a side-experience win at all; a side-experience
				// win of another kind is skipped without a log.
				LogManager.sharedManager.LogError ("REQUESTED TO DISPLAY SIDE EXPERIENCE WHICH ISN'T COMPATIBLE");
			}
		}

		public void DisplaySideExperienceOnSpinStart (ISpinResult spinResult)
		{
            // NOOP
        }

		public void DisplaySideExperienceOnSpinEnd ()
		{
            // NOOP
        }

		public void DisplayInitialState (ResultSet spinResult)
		{
            // NOOP
        }
    }
}
