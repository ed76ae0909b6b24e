/*
 * Unity component that connects side-experience wins to the swap animation. Create adds it to a
 * parent and stores the machine settings. On Start it loads the animation controller prefab by
 * PATH for the machine tag, parents an instance under itself and hands it the settings.
 * DisplaySideExperience unpacks a symbol-swapping win, runs the animation and reports the win's
 * amount through onWinEnd once it finishes. The remaining interface members are empty or return
 * false.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace MelriRia
{
    public class SymbolSwappingSideExperienceDisplayer : MonoBehaviour, ISideExperienceDisplayer
    {
        private const string PATH = "SymbolSwappingAnimationController";
        private const string WRONG_WIN_TYPE_ERROR = "Symbol swapping displayer received a win that is not a side experience";

        private MachineSettings machineSettings;
        private SymbolSwappingAnimationController animationController;
        private GameObject replacingSymbol;
        private GameObject transitionGameObject;

        public void DisplaySideExperienceOnFollowUpSpin(ISpinResult spinResult)
        {
        }

        public void SetOnDisplayWinGain(Action<long> onWinGain)
        {
        }

        public void OnMachineExit()
        {
        }

        public bool shouldPromptProgressLossOnExit()
        {
            return false;
        }

        /// <summary>
        /// Construct runs right after AddComponent, and Unity defers Start, so machineSettings is
        /// set before SetupSymbolSwappingExperience reads MACHINE_TAG.
        /// </summary>
        public static ISideExperienceDisplayer Create(GameObject parent, MachineSettings machineSettings)
        {
            SymbolSwappingSideExperienceDisplayer displayer = parent.AddComponent<SymbolSwappingSideExperienceDisplayer>();
            displayer.Construct(machineSettings);
            return displayer;
        }

        private void Construct(MachineSettings machineSettings)
        {
            this.machineSettings = machineSettings;
        }

        private void Start()
        {
            SetupSymbolSwappingExperience();
        }
        private void SetupSymbolSwappingExperience()
        {
            GameObject symbolSwappingAnimationControllerPrefab = ResourceManager.sharedManager.LoadPrefab(PATH, machineSettings.MACHINE_TAG);
            GameObject symbolSwappingAnimationController = Instantiate(symbolSwappingAnimationControllerPrefab);
            // Parenting ties the controller's lifetime to the displayer's object.
            symbolSwappingAnimationController.transform.parent = this.gameObject.transform;
            // animationController exists only after Start, so DisplaySideExperience needs Start to
            // have run.
            animationController = symbolSwappingAnimationController.GetComponent<SymbolSwappingAnimationController>();
            animationController.SetMachineSettings(this.machineSettings);
        }

        public bool hasSideExperienceToDisplay(IWin win)
        {
            // Checks both the outer and the side win type before casting, so other side
            // experiences are reported as nothing to display.
            if (win.getWinType() == WIN_TYPE.SIDE_EXPERIENCE)
            {
                ISideExperienceWin sideWin = (ISideExperienceWin)win;
                if (sideWin.getSideWinType() == SIDE_WIN_TYPE.SYMBOL_SWAPPING_WIN)
                {
                    return true;
                }
            }
            return false;
        }

        public void DisplaySideExperience(IWin win, Action<long> onWinEnd)
        {
            // Non-side-experience wins are logged as errors. Side-experience wins of another kind
            // fall through silently, and onWinEnd is never called for them.
            if (win.getWinType() == WIN_TYPE.SIDE_EXPERIENCE)
            {   
				ISideExperienceWin sideWin = (ISideExperienceWin)win;
				if (sideWin.getSideWinType() == SIDE_WIN_TYPE.SYMBOL_SWAPPING_WIN)
				{
                  SymbolSwappingSideExperienceWin symbolSwappingSideExperienceWin =(SymbolSwappingSideExperienceWin)win;
                  List<SymbolSwappingSideExperienceSymbolData> symbolSwappingData = symbolSwappingSideExperienceWin.getSymbolsSideExperienceData();
                  // onWinEnd fires only when the tween flow completes, not when the animation
                  // starts.
                  Action onAnimationCompletion = () => { onWinEnd(symbolSwappingSideExperienceWin.getWinAmount());};
                  animationController.RunSymbolSwappingAnimation(symbolSwappingData, onAnimationCompletion);
				}
            }
            else
            {
                LogManager.sharedManager.LogError(WRONG_WIN_TYPE_ERROR);
            }
        }

        public void DisplaySideExperienceOnSpinStart(ISpinResult spinResult)
        {
        }

        public void DisplaySideExperienceOnSpinEnd()
        {
        }

        public void DisplayInitialState(ResultSet spinResult)
        {
        }
    }
}
