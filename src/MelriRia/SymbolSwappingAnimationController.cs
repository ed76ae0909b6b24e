/*
 * Plays the reveal for swapped symbols. For each entry flagged for change, it spawns a copy of
 * replacingSymbol over the reel symbol, hides the reel symbol and sets it to its original
 * identifier, then cross-fades the two inside one GoTweenFlow. A coroutine separately spawns a
 * short-lived transition effect at the same spot after a delay. Spawned copies wait in a shared
 * list until the flow completes; then they are destroyed and the caller's callback runs.
 * SetMachineSettings must be called before RunSymbolSwappingAnimation, which reads
 * HEIGHT_CONFIGURATION.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
    public class SymbolSwappingAnimationController : MonoBehaviour
    {
        private const float transitionOffset = 4f;
        private const float transitionStartDelay = 1f;
        private const float transitionLifeSpan = 0.8f;
        private const float transitionSoundBlockInterval = 1f;
        private const string transitionSoundKey = "symbol_swap_transition";

        public GameObject replacingSymbol;
        public GameObject transitionPrefab;
        private List<GameObject> symbolsToDestory;
        private MachineSettings machineSettings;

        private void Awake()
        {
            symbolsToDestory = new List<GameObject>();
        }

        public void SetMachineSettings(MachineSettings machineSettings)
        {
            this.machineSettings = machineSettings;
        }

        public void RunSymbolSwappingAnimation(List<SymbolSwappingSideExperienceSymbolData> symbolsList,
            Action onCompletion)
        {
            GoTweenFlow gf = new GoTweenFlow();
            foreach (SymbolSwappingSideExperienceSymbolData data in symbolsList)
            {
                if (data.shouldChangeSymbol)
                {
                    GameObject newSymbol = null;
                    newSymbol = Instantiate(replacingSymbol);
                    // The copy sits +4 on z from the reel symbol, so both occupy the same screen
                    // spot on different depths.
                    newSymbol.transform.position = data.symbol.transform.position + new Vector3(0, 0, transitionOffset);
                    StartCoroutine(runTransitionOnPosition(newSymbol.transform.position));
                    // Alpha 0 hides the reel symbol so that the fade below brings it back from
                    // invisible while the copy covers the spot.
                    data.symbol.sprite.GetComponent<tk2dSprite>().color = new Color(1,1,1,0);
                    data.symbol.setSymbol(data.originalSymbolIdentifier, data.symbolNames, machineSettings.HEIGHT_CONFIGURATION);
                    AudioSource sfx =SoundManager.sharedManager().playEffectFromClip(newSymbol.GetComponent<SoundHolder>().sound);
                    symbolsToDestory.Add(newSymbol);
                    // Both tweens are inserted at the same flow position, 1, so the original fades
                    // in while the copy fades out in parallel.
                    GoTween originalFadeIn = data.symbol.sprite.GetComponent<tk2dSprite>().Fade(1f, 1f);
                    GoTween newImageFadeOut = newSymbol.GetComponent<tk2dSprite>().Fade(1f, 0f);
                    gf.insert(1, originalFadeIn);
                    gf.insert(1, newImageFadeOut);
                }
            }
            gf.setOnCompleteHandler(tweenRef =>
            {
                // The list is a field shared by every call, so whichever flow completes first
                // destroys every copy added so far; each copy is removed 0.5 seconds later.
                foreach (GameObject symbolToExpire in symbolsToDestory)
                {
                    Destroy(symbolToExpire, 0.5f);
                }
                symbolsToDestory.Clear();
                if (onCompletion != null)
                {
                    onCompletion();
                }
            });
            gf.play();
        }

        /// <summary>
        /// Waits transitionStartDelay (1 second), spawns the effect, plays its sound only if one is
        /// set, and removes the effect after 0.8 seconds.
        /// </summary>
        private IEnumerator runTransitionOnPosition(Vector3 position)
        {
            yield return new WaitForSeconds(transitionStartDelay);
            GameObject transition = Instantiate(transitionPrefab);
            AudioClip sfx = transition.GetComponent<SoundHolder>().sound;
            if (sfx != null)
            {
                SoundManager.sharedManager().playEffectAndBlockForInterval(sfx, transitionSoundKey, transitionSoundBlockInterval);
            }
            // Undoes the +4 z offset of the copy: a symbol at z 10 gives a copy at 14 and an
            // effect back at 10.
            transition.transform.position = position + new Vector3(0, 0, -transitionOffset);
            Destroy(transition,transitionLifeSpan);
        }
        public void resetAnimations()
        {
        }
    }
}
