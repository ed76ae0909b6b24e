/*
 * Displays a side experience across a spin: at spin start, on follow-up spins, at spin end and for
 * a win, passing long amounts to the win-gain and win-end callbacks, and handling machine exit.
 */
using UnityEngine;
using System;

namespace MelriRia
{
	public interface ISideExperienceDisplayer
	{
		void SetOnDisplayWinGain (Action<long> onWinGain); //action to execute when showing the payout of the side exp
		void DisplaySideExperience (IWin win, Action<long> onWinEnd);
		void DisplaySideExperienceOnSpinStart (ISpinResult spinResult);
		void DisplaySideExperienceOnFollowUpSpin (ISpinResult spinResult);
		void DisplaySideExperienceOnSpinEnd ();
		void DisplayInitialState(ResultSet spinResult);

		bool hasSideExperienceToDisplay (IWin win);
		bool shouldPromptProgressLossOnExit ();

		void OnMachineExit();
	}
}
