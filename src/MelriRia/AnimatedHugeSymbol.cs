/*
 * Stands in for a symbol that is wider and taller than one cell, and plays a single split
 * animation when its reel stops. The Symbols added through addUnderlyingSymbol are the cells it
 * covers. On the first ON_REEL_STOP it shrinks its own sprite to zero, then grows each underlying
 * sprite from zero to full size, and calls onAnimatedSymbolSplit once that flow completes.
 * setResourceRequestString must be called before the reel stops, because the quake sound is loaded
 * with that string.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

namespace MelriRia {
	[RequireComponent(typeof(tk2dSprite))]
	public class AnimatedHugeSymbol : MonoBehaviour, IAnimatedSymbol
	{
		List<Symbol> _underlyingSymbols = new List<Symbol>();
		/// <summary>
		/// Set on the first ON_REEL_STOP. After that, every event returns null, so the split can
		/// play only once per component.
		/// </summary>
		bool alreadyBeenStoppedOnce;
		tk2dSprite sprite;
		string resourceRequestString;
		System.Action<IAnimatedSymbol> symbolSplitEvent;

		public System.Action<IAnimatedSymbol> onAnimatedSymbolSplit
		{
			get { return symbolSplitEvent; }
			set { symbolSplitEvent = value; }
		}

		public List<Symbol> underlyingSymbols { get { return _underlyingSymbols; } }

		public void setResourceRequestString (string resourceString)
		{
			resourceRequestString = resourceString;
		}	

		public void addUnderlyingSymbol (Symbol symbol)
		{
			_underlyingSymbols.Add(symbol);
		}

		// Use this for initialization
		void Start ()
		{
			// The sprite is cached here, so hugeSymbolAnimation depends on Start having run before
			// the reel stops.
			sprite = GetComponent<tk2dSprite>();
		}
		
		public IEnumerator getAnimationForEvent (SymbolAnimationEvents animationEvent, int reelNumber, bool soundsShouldPlay = true)
		{
			return getAnimationForEvent(animationEvent, true);
		}

		public IEnumerator getAnimationForEvent (SymbolAnimationEvents animationEvent, bool soundsShouldPlay = true)
		{
			// Callers get null, not an empty enumerator, and have nothing to run.
			if (alreadyBeenStoppedOnce)
				return null;
			switch (animationEvent) 
			{
				case SymbolAnimationEvents.ON_REEL_STOP: 		
					alreadyBeenStoppedOnce = true;
					return hugeSymbolAnimation();
			}
			return null;
		}

		IEnumerator hugeSymbolAnimation ()
		{
			SoundManager.sharedManager().playEffect(ResourceManager.sharedManager.LoadSound("quake_sound", resourceRequestString));
			var flow = new GoTweenFlow();
			// The flow's timeline: this sprite scales to 0 from 0s to 0.5s, and each underlying
			// sprite scales to 1 from 0.5s to 1s.
			flow.insert(0, tweenSymbolScale(sprite.gameObject, 0, .5f, GoEaseType.BackIn));
			foreach(Symbol symbol in _underlyingSymbols)
			{
				flow.insert(.5f, tweenSymbolScale(symbol.sprite.gameObject, 1, .5f, GoEaseType.BackOut));
				// Scale is zeroed before the sprite is activated, so each underlying sprite first
				// appears at zero size and grows in at 0.5s.
				symbol.sprite.gameObject.transform.localScale = new Vector3(0,0);
				symbol.sprite.gameObject.SetActive(true);
			}
			flow.play();
			// Runs when the whole one-second flow finishes, not when the coroutine's wait ends.
			flow.setOnCompleteHandler((AbstractGoTween tween) => {
				if (symbolSplitEvent != null)
					symbolSplitEvent(this);
			});
			flow.autoRemoveOnComplete = true;
			yield return new WaitForSeconds(1f);
		}

		/// <summary>
		/// Builds a tween but does not start it. The tween scales x and y to scaleFactor and keeps
		/// z at 1, and the flow decides when it plays.
		/// </summary>
		GoTween tweenSymbolScale (GameObject gameObject, float scaleFactor, float tweenTime, GoEaseType easeType)
		{
			GoTweenConfig scaleToDefultConfig = new GoTweenConfig();
			scaleToDefultConfig.addTweenProperty(new ScaleTweenProperty(new Vector3(scaleFactor, scaleFactor, 1), false));
			scaleToDefultConfig.setEaseType(easeType);
			GoTween tween = new GoTween(gameObject.transform, tweenTime, scaleToDefultConfig, (AbstractGoTween t) => { });
			return tween;
		}
	}
}
