/*
 * A Unity component that plays respin animations for wins built by the director. Create adds the
 * component and stores settings; Start then loads the prefab and keeps its
 * RespinAnimationController, so display calls need Start to have run. DisplaySideExperience reads
 * the remaining count and the first and last flags, then starts a first-run, end or delay
 * coroutine. respinsLeft and shouldShowLastRunFlag carry over to
 * DisplaySideExperienceOnFollowUpSpin, which shows a remaining-count popup or the last-respin
 * animation.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace MelriRia
{
	public class RespinSideExperienceDisplayer : MonoBehaviour , ISideExperienceDisplayer
	{
		private int respinsLeft;
		private bool firstRunFlag;
		private bool shouldShowLastRunFlag;
		private MachineSettings machineSettings;
		private RespinAnimationController respinAnimationController;
		private GameObject machineRespinPopup;
		private GameObject respinExperienceParent;

		public RespinSideExperienceDisplayer()
		{

		}

		public void SetOnDisplayWinGain(Action<long> onWinGain)
		{

		}

		public void OnMachineExit()
		{

		}

		public bool shouldPromptProgressLossOnExit () {
			return false;
		}

		public void DisplaySideExperienceOnSpinEnd()
		{

		}

		public void DisplayInitialState(ResultSet spinResult)
		{

		}

		public void DisplaySideExperienceOnSpinStart(ISpinResult spinResult)
		{

		}

		public static ISideExperienceDisplayer Create(GameObject parent, MachineSettings machineSettings)
		{
			// Construct runs right after AddComponent, before Unity calls Start, so the settings
			// exist when the prefab is loaded.
			RespinSideExperienceDisplayer displayer = parent.AddComponent<RespinSideExperienceDisplayer> ();
			displayer.Construct (machineSettings);
			return displayer;
		}

		void Construct(MachineSettings machineSettings)
		{
			this.machineSettings = machineSettings;
		}

		void Start()
		{
			this.respinsLeft = 0;
			SetupRespinExperience();
		}

		void SetupRespinExperience()
		{
			GameObject respinExperiencePrefab = 
				ResourceManager.sharedManager.LoadPrefab(A.j.xw(/*RESPIN_EXPERIENCE_STRING*/61551), this.machineSettings.MACHINE_TAG);
			GameObject respinObj = Instantiate(respinExperiencePrefab);
			// Parenting makes the respin object follow the displayer's transform.
			respinObj.transform.parent = this.gameObject.transform;
			this.respinAnimationController = respinObj.GetComponent<RespinAnimationController>();
			this.respinAnimationController.SetMachineSettings(this.machineSettings);
		}

		public bool hasSideExperienceToDisplay(IWin win)
		{
			if (win.getWinType () == WIN_TYPE.SIDE_EXPERIENCE)
			{
				ISideExperienceWin sideExperienceWin = (ISideExperienceWin)win;
				if (sideExperienceWin.getSideWinType() == SIDE_WIN_TYPE.RESPIN_WIN)
				{
					return true;
				}
			}
			return false;
		}

		public void DisplaySideExperienceOnFollowUpSpin(ISpinResult spinResult)
		{
			// A count popup plays while more than one respin remains. At one, the last-respin
			// animation plays once, and clearing the flag keeps it from repeating until a new
			// first run sets it again.
			if (this.respinsLeft > 1 && this.shouldShowLastRunFlag)
			{
				StartCoroutine(this.respinAnimationController.runRespinsLeftPopup(this.respinsLeft));
			}
			else if (this.respinsLeft == 1)
			{
				if (this.shouldShowLastRunFlag)
				{
					StartCoroutine(this.respinAnimationController.animateLastRespin(this.respinsLeft));
					this.shouldShowLastRunFlag = false;
				}
			}
		}

		public void DisplaySideExperience(IWin win,Action<long> onWinEnd)
		{
			bool isLastWinExperience = false;
			bool isFirstWinExpereince = false;
			if (win.getWinType () == WIN_TYPE.SIDE_EXPERIENCE)
			{
				ISideExperienceWin sideExperienceWin = (ISideExperienceWin)win;
				// This cast runs before the side win type check, so any side experience win passed
				// here must be a RespinSideExperienceWin.
				this.respinAnimationController.setReelSystemForFrame(((RespinSideExperienceWin)sideExperienceWin).reelSystem);
				if (sideExperienceWin.getSideWinType() == SIDE_WIN_TYPE.RESPIN_WIN)
				{
					var respinSideExperienceWin = (RespinSideExperienceWin)win;
					List<RespinSideExperienceSymbolData> symbolData = 
						respinSideExperienceWin.getSymbolsSideExperienceData();
					Action finishedWinningRespinExperience = () => 
					{
						onWinEnd(respinSideExperienceWin.getWinAmount());
					};
					// The after-lines pass only shows the win popup; counts and flags are not read
					// on that pass.
					if (respinSideExperienceWin.getIfWinIsAfterLinesShow())
					{
						this.respinAnimationController.showWinPopUpIfNeeded(finishedWinningRespinExperience);
						return;
					}

					//Read remaining respins and first/last run flags
					foreach (RespinSideExperienceSymbolData symbol in symbolData)
					{
						respinsLeft = symbol.spinsRemaining;
						if (symbol.isFirstRun == true)
						{
							isFirstWinExpereince = true;
						}
						if (symbol.isLastRun == true)
						{
							isLastWinExperience = true;
						}
					}
					// A first run takes precedence over a last run if both flags are set.
					if (isFirstWinExpereince)
					{
						this.shouldShowLastRunFlag = true;
						var winAnimRoutine = StartCoroutine (this.respinAnimationController.runFirstRunOfExperience(symbolData, finishedWinningRespinExperience, this.respinsLeft));
					}
					else if (isLastWinExperience)
					{
						// With sticky symbols configured, the end sequence is not started here;
						// StickySymbolsAnimationController starts
						// runEndOfExperienceFromStickyExperience itself when its experience ends.
						if (!machineSettings.data.sideExperiencesConfiguration.hasStickySymbolsSideExperience)
						{
							var winAnimRoutine = StartCoroutine (this.respinAnimationController.runEndExperienceAnimation(symbolData, finishedWinningRespinExperience));
						}
						else
						{
							StartCoroutine (this.respinAnimationController.delayBeforeGivingBackControl(symbolData, finishedWinningRespinExperience));
						}
					}
					else
					{
						StartCoroutine (this.respinAnimationController.delayBeforeGivingBackControl(symbolData, finishedWinningRespinExperience));
					}
				}
			}
			else
			{
				LogManager.sharedManager.LogError(A.j.xw(/*WIN_IS_NOT_SIDE_EXPERIENCE_WIN*/60813));
			}
		}
	}
}
