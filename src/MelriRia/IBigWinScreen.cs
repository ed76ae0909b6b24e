/*
 * Declares a big win screen set up through Construct and displayed by Show, which takes a callback
 * for closing.
 */
using System;

namespace MelriRia
{
	public interface IBigWinScreen {
		
		void Construct(BIG_WIN_TYPE bigWinType, float winAmount, string resourceRequestTag);
		void Show(Action onClose);
	}
}
