/*
 * Animated symbol that, when a winning line is drawn, hides its underlying symbol sprites and
 * plays a prefab animation in their place. The prefab is loaded lazily on the first
 * getAnimationForEvent call, by the first underlying symbol's current sprite name plus "_PB". It
 * is parented to this object with a small z offset. So addUnderlyingSymbol and
 * setResourceRequestString must run before that first call. Only ON_WINNING_LINE_DRAWING produces
 * a coroutine; other events, or a prefab that failed to load, give null.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

namespace MelriRia {

	public class AnimatedSymbolWithSpriteAnimation : MonoBehaviour, IAnimatedSymbol
	{
		List<Symbol> _underlyingSymbols = new List<Symbol>();		
		string resourceRequestString;
		GameObject animationObject;
		/// <summary>
		/// Set before the load is tried, so a failed lookup is never retried and animationObject
		/// stays null for this component's lifetime.
		/// </summary>
		bool prefabInstantiated;
		System.Action<IAnimatedSymbol> symbolSplitEvent;

		public System.Action<IAnimatedSymbol> onAnimatedSymbolSplit
		{
			get { return symbolSplitEvent; }
			set { symbolSplitEvent = value; }
		}

		public List<Symbol> underlyingSymbols { get { return _underlyingSymbols; } }

		void Start ()
		{
		}

		/// <summary>
		/// The call that passes prefabLoaded resolves to UnityEngine.Object.Instantiate, not back
		/// to this parameterless method.
		/// </summary>
		void Instantiate () 
		{
			if (!prefabInstantiated) 
			{
				prefabInstantiated = true;

				// Throws if no underlying symbol has been added yet.
				var spriteName = _underlyingSymbols[0].GetGraphicsNodeSpriteName();
				var prefabName = spriteName + "_PB";
				var prefabLoaded = ResourceManager.sharedManager.LoadPrefab(prefabName, resourceRequestString);

				if (prefabLoaded != null) 
				{
					animationObject = Instantiate(prefabLoaded);
					animationObject.transform.parent = gameObject.transform;
					animationObject.transform.localPosition = new Vector3(0, 0, -.1f);
					tk2dSpriteAnimator animator = animationObject.GetComponent<tk2dSpriteAnimator>();
					// Turned off so the prefab stays on its first frame until
					// spriteAnimationCoroutine calls Play.
					animator.playAutomatically = false;
				}
			}
		}

		void Update ()
		{
		}

		public void addUnderlyingSymbol (Symbol symbol)
		{
			_underlyingSymbols.Add(symbol);
		}

		public void setResourceRequestString (string resourceString)
		{
			resourceRequestString = resourceString;
		}

		public IEnumerator getAnimationForEvent (SymbolAnimationEvents animationEvent, bool soundShouldPlay = true)
		{
			// Passes reel 0, so calls through this overload are treated as the first reel and may
			// play the sound.
			return getAnimationForEvent(animationEvent, 0, soundShouldPlay);
		}

		public IEnumerator getAnimationForEvent (SymbolAnimationEvents animationEvent, int reelNumber, bool soundShouldPlay = true)
		{
			Instantiate();
			if (animationObject == null) {
				return null;
			}

			IEnumerator returnIenum = null;
			switch (animationEvent) 
			{
				case SymbolAnimationEvents.ON_WINNING_LINE_DRAWING: 
					returnIenum = spriteAnimationCoroutine(reelNumber, soundShouldPlay);
					break;
			}

			return returnIenum;
		}

		IEnumerator spriteAnimationCoroutine (int reelNumber, bool soundShouldPlay) 
		{
			foreach(Symbol symbol in _underlyingSymbols)
			{
				// Hides the covered cells. Symbol.Reset reactivates them later.
				symbol.sprite.gameObject.SetActive(false);
			}
			tk2dSpriteAnimator srpiteAnimator = animationObject.GetComponent<tk2dSpriteAnimator>();
			srpiteAnimator.Play();
			// Only the call for reel 0 plays the sound. Other reels animate silently.
			if (reelNumber == 0) 
			{
				SoundHolder soundHolder = animationObject.GetComponent<SoundHolder>();
				if (soundHolder != null && soundHolder.sound != null && soundShouldPlay) 
				{
					SoundManager.sharedManager().playEffectAndBlockForInterval(soundHolder.sound, "Sticky_KO_SFX_v2", .5f);
				}
			}
			// Set after Play, so the clip that is now current runs once instead of looping.
			srpiteAnimator.CurrentClip.wrapMode = tk2dSpriteAnimationClip.WrapMode.Once;
			// Ends at once and does not wait for the clip to finish.
			yield break;
		}
	}
}
