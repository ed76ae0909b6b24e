/*
 * Plays a short free-spins retrigger animation and destroys the object when it ends. Consturct
 * instantiates the prefab, attaches it through Create and writes the spin count. Create runs a
 * rise-and-grow with a text fade when tweenUp is set, and a scale-in followed by a sprite fade
 * when ScaleIn is set.
 */
using System;
using UnityEngine;
using TMPro;

namespace MelriRia
{
	public class RetriggerAnimationScreen : MonoBehaviour
	{
		public TextMeshPro m_FreeSpins;
		public float FADE_OUT_DURATION = 1.5f;
		public float MAX_SCALE;
		public float ANIMATION_DURATION;
		public float m_YOffset;
		public bool tweenUp = true;
		public bool ScaleIn;

		private SpriteRenderer spriteRenderer;

		public static void Consturct(int freeSpins, GameObject parent, string machineTag){
			
			GameObject prefab = ResourceManager.sharedManager.LoadPrefab("ScreenRetriggerAnimation", machineTag);
			GameObject panel = UnityEngine.Object.Instantiate (prefab);
			
			RetriggerAnimationScreen screenLogic = panel.GetComponent<RetriggerAnimationScreen>();

			screenLogic.Create (parent);

			if (screenLogic != null) {
				if (screenLogic.m_FreeSpins != null) {
					// For example, 3 free spins shows "FREE SPINS: 3".
					screenLogic.m_FreeSpins.text = "FREE SPINS: " + freeSpins;
				}
			}
		}

		public void Create (GameObject parent)
		{
			spriteRenderer = GetComponent<SpriteRenderer> ();
			if (tweenUp) {
				// Starts from the parent's position so that the rise is offset from there;
				// parenting happens only after the tweens are created.
				transform.position = parent.gameObject.transform.position;
				tweenToUp ();
			}
            if (ScaleIn) {
                ScaleInTween();
            }

			transform.parent = parent.gameObject.transform;

		}
		
		private void tweenToUp()
		{
			// The target lies m_YOffset above the start and is reached in ANIMATION_DURATION with
			// an ExpoOut ease, while the scale grows to MAX_SCALE.
			Vector3 newPos = new Vector3 (transform.position.x,transform.position.y + m_YOffset,transform.position.z);
			PositionTweenProperty positionTweenProperty = new PositionTweenProperty (newPos,false,false);
			positionTweenProperty.setEaseType(GoEaseType.ExpoOut);
			
			ScaleTweenProperty scaleTweenProperty = new ScaleTweenProperty (new Vector3 (MAX_SCALE, MAX_SCALE, 1), false);
			
			GoTween fadeOutEffect = m_FreeSpins.Fade (FADE_OUT_DURATION, 0);
			fadeOutEffect.easeType = GoEaseType.ExpoIn;

			GoTweenConfig config = new GoTweenConfig();
			config.addTweenProperty(positionTweenProperty);
			config.addTweenProperty(scaleTweenProperty);
			
			GoTween tween = new GoTween(
				this.transform, 
				ANIMATION_DURATION,
				config,
				null);
			
			Go.addTween(tween);
			Go.addTween(fadeOutEffect);

			// Only the movement tween destroys the object, so a text fade longer than
			// ANIMATION_DURATION is cut short.
			tween.setOnCompleteHandler (delegate (AbstractGoTween tween2) {
				Destroy(this.gameObject);
				
			});
		}

        private void ScaleInTween() {
            // Without a SpriteRenderer, no scale-in plays and this path does not destroy the
            // object.
            if (spriteRenderer != null) {
                GoTweenChain chain = new GoTweenChain();
                // Scale starts at zero and grows to MAX_SCALE; only then does the sprite fade to 0
                // alpha, after which the object is destroyed.
                this.transform.localScale = Vector3.zero;
				GoTween fadeInTween = this.spriteRenderer.transform.scaleTo (ANIMATION_DURATION, MAX_SCALE, false);
				GoTween endTween = this.spriteRenderer.Fade (FADE_OUT_DURATION, 0);
                fadeInTween.easeType = GoEaseType.ExpoOut;
                chain.append(fadeInTween);
                chain.append(endTween);
                chain.setOnCompleteHandler(delegate (AbstractGoTween tween2)
                {
                    Destroy(this.gameObject);
                });
                chain.play();
            }
        }
        
        
	}
}
