/*
 * Describes a symbol that gathers underlying symbols and yields coroutine animations for an
 * animation event, optionally for a given reel index, with sound playing unless the caller passes
 * false.
 */
using System.Collections;
using System.Collections.Generic;
using System;

namespace MelriRia
{
	public interface IAnimatedSymbol {

		void addUnderlyingSymbol (Symbol symbol);

		List<Symbol> underlyingSymbols { get; }

		void setResourceRequestString(string resourceString);
		IEnumerator getAnimationForEvent(SymbolAnimationEvents animationEvent, bool soundShouldPlay = true);

		IEnumerator getAnimationForEvent(SymbolAnimationEvents animationEvent, int reelIndex, bool soundShouldPlay = true);


        /// <summary>
        /// Settable callback that receives the animated symbol itself.
        /// </summary>
        Action<IAnimatedSymbol> onAnimatedSymbolSplit { get; set; }
	}
}
