/*
 * Per-reel hooks for a side experience: handle each result symbol, react when a reel stops, reset,
 * and decide whether a reel animates by comparing the previous and current spin results.
 */
using UnityEngine;

namespace MelriRia
{
	public interface ISideExperienceOnReel
	{
		void HandleResultSymbol(Symbol symbol, ResultSymbolData symbolData);

		void Reset ();

		void OnReelMovementStop (int reelIndex);

		bool shouldAnimateReel(ISpinResult previousSpinResult, ISpinResult currentSpinResult, int reelIndex);
	}
}
