/*
 * Plays a respin marker's entry and exit animations as coroutines for a caller to yield on.
 * setReelSystemForAnimation must come before runEndOfFirstSpinAnimation, which moves the marker
 * onto the first reel. It fades the child sprite in from transparent while scaling to 1.2 over 0.3
 * s, then settles to 1 in 0.075 s. runEndOfExperience fades the sprite out and shrinks to half
 * over 0.3 s. Each waits one second, longer than its tweens.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public class RespinAnimationRunner : MonoBehaviour
	{
	    private ReelSystem reelSystem;
        
        public void setReelSystemForAnimation(ReelSystem reelSystem)
        {
            this.reelSystem = reelSystem;
        }

        public IEnumerator runEndOfFirstSpinAnimation()
        {
            tk2dSprite sprite = this.GetComponentInChildren<tk2dSprite>();
            sprite.color = new Color(1, 1, 1, 0);

            transform.position = reelSystem.reelsList[0].gameObject.transform.position;

            GoTween scaleIn = transform.scaleTo(0.3f, new Vector3(1.2f, 1.2f, 1.2f), false);
            GoTween fadeIn = sprite.Fade(0.3f, 1f);
            GoTween scaleOut = transform.scaleTo(0.075f, new Vector3(1f, 1f, 1f), false);

            GoTweenFlow goTweenFlow = new GoTweenFlow();

            goTweenFlow.insert(0, scaleIn);
            goTweenFlow.insert(0, fadeIn);
            goTweenFlow.insert(0.3f, scaleOut);

            goTweenFlow.play();

            yield return new WaitForSeconds(1);
        }

        public IEnumerator runEndOfExperience()
        {
            tk2dSprite sprite = this.GetComponentInChildren<tk2dSprite>();

            GoTween fadeOut = sprite.Fade(0.3f, 0f);
            GoTween scaleOut = transform.scaleTo(0.3f, new Vector3(0.5f, 0.5f, 1f), false);

            GoTweenFlow goTweenFlow = new GoTweenFlow();

            goTweenFlow.insert(0, scaleOut);
            goTweenFlow.insert(0, fadeOut);

            goTweenFlow.play();

            yield return new WaitForSeconds(1);
        }
    }
}
