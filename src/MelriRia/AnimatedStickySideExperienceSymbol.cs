/*
 * Animated symbol that starts its own sprite animator and a sound, with no underlying symbols or
 * resource string. Only the reel-index overload of getAnimationForEvent does anything, and it acts
 * on every event type. The other overload yields nothing. underlyingSymbols and
 * onAnimatedSymbolSplit always return null, and any split callback that is set is discarded.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace MelriRia
{
	public class AnimatedStickySideExperienceSymbol : MonoBehaviour, IAnimatedSymbol
	{
		public AudioClip symbolSound;

		#region implemented abstract members of IAnimatedSymbol

		public void addUnderlyingSymbol (Symbol symbol)
		{
		}

		public void setResourceRequestString (string resourceString)
		{
		}

		public IEnumerator getAnimationForEvent (SymbolAnimationEvents animationEvent, bool soundShouldPlay = true)
		{
			yield break;
		}

		public IEnumerator getAnimationForEvent (SymbolAnimationEvents animationEvent, int reelIndex, bool soundShouldPlay = true)
		{
			return runStickyAnimation();
		}

		public List<Symbol> underlyingSymbols {
			get {
				return null;
		}}

		public System.Action<IAnimatedSymbol> onAnimatedSymbolSplit {
			get {
				return null;
			}
			set {
			}
		}

		#endregion

		IEnumerator runStickyAnimation ()
		{
			this.GetComponent<tk2dSpriteAnimator>().Play();
			// The clip and sound start together. The coroutine then ends at once and does not wait
			// for either.
			SoundManager.sharedManager().playEffectAndBlockForInterval(symbolSound, "Sticky_KO_SFX_v2", .5f);
			yield break;
		}
	}
}
