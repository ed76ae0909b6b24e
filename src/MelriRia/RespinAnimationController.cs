/*
 * Runs the sound and animation sequence of a respin bonus as Unity coroutines. The first run swaps
 * the music, spawns the start animation and creates the spins-left popup. Later calls update or
 * close that popup and end the sequence through the runner's end animation. From the sticky flow,
 * the end first turns sticky symbols into replacement symbols on the reels. setReelSystemForFrame
 * and runFirstRunOfExperience must come first, because the other steps read reelSystem,
 * respinPopUpObject and respinPlayer. The win amount saved at the sticky end is shown once by
 * showWinPopUpIfNeeded, which then clears it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

namespace MelriRia
{
	public class RespinAnimationController : MonoBehaviour 
	{
		/// <summary>
		/// Prefab holding the respin animation. Needs the some additional configuration according to the game
		/// </summary>
	    public GameObject startingRespinAnimationPrefab;
        /// <summary>
		/// Prefab for the respin count pop up. 
		/// </summary>
		public GameObject respinPopUpPrefab;

        /// <summary>
        /// Determines whether or not to swtich to a new symbol when sticky animation completes. For example: monkey to stacked wild
        /// </summary>
	    public bool shouldChangeStickyToNewSymbol = false;


        /// <summary>
        /// Prefab for the symbol that will come to take place of the stickey symbol after it completes its animation
        /// </summary>
		public GameObject symbolToChangeToOnFinish;

        /// <summary>
        /// The name of the animation for the sticky to completion. for example StackedWildAfterMonkey
        /// </summary>
	    public string nameOfStickyTransitionAnimation;


        /// <summary>
        /// Prefab for the screen showing respin win amount at end of respins
        /// </summary>
	    public GameObject RespinEndScreenPrefab;

		/// <summary>
		/// The sound of the popup before respins.
		/// </summary>
		public AudioClip transitionSoundEffect;

	    /// <summary>
	    /// Music that replaces the background track when respins start.
	    /// </summary>
	    public AudioClip respinBackgroundMusic;

        /// <summary>
        /// Created in runWonRespinPopup; runRespinsLeftPopup and animateLastRespin read it.
        /// </summary>
        private GameObject respinPopUpObject;
        /// <summary>
        /// The runner on the start animation instance; both end paths wait on it and then destroy
        /// its object.
        /// </summary>
        private RespinAnimationRunner respinPlayer;
        private GameObject startingObject;
        /// <summary>
        /// Holds the clip of the last sticky symbol processed; each loop pass overwrites it.
        /// </summary>
        private tk2dSpriteAnimationClip stickyOriginalAnimation;
        private MachineSettings machineSettings;
        private ReelSystem reelSystem;
        /// <summary>
        /// Action that will be called after the sticky symbols are completed
        /// </summary>
	    public System.Action onStickyCompletion;
        /// <summary>
        /// Set together with the flag below by the sticky end path; showWinPopUpIfNeeded reads both
        /// and resets them.
        /// </summary>
        private long respinsWinAmount = 0;
        private bool isNeedToShowWinPopUp = false;


		public void SetMachineSettings(MachineSettings machineSettings)
		{
            this.machineSettings = machineSettings;
		}


        /// <summary>
        /// Calls onCompletion synchronously if given; each sequence below finishes through here to
        /// hand control back.
        /// </summary>
        public void RunRespinAnimation(List<RespinSideExperienceSymbolData> symbolsList,System.Action onCompletion)
        {
            if (onCompletion != null)
            {
                onCompletion();
            }
            
        }

        /// <summary>
        /// Stops the spin sound, changes the music and restarts the spin sound. Each yield then
        /// waits for the start animation and then the popup before completing.
        /// </summary>
        public IEnumerator runFirstRunOfExperience(List<RespinSideExperienceSymbolData> symbolsSideExperienceData, System.Action onCompletion, int spinsLeft)
        {
            SoundManager.sharedManager().stopSpinSound();
            SoundManager.sharedManager().changeBackgroundMusic(this.respinBackgroundMusic);
			SoundManager.sharedManager().playSpinSound();
			yield return StartCoroutine(runFirstRespinAnimationFromRunner());

            yield return StartCoroutine(runWonRespinPopup(spinsLeft));

            RunRespinAnimation(symbolsSideExperienceData, onCompletion);
        }

        public IEnumerator runRespinsLeftPopup(int respins)
        {
            // The popup shows one less than the count passed in, e.g. respins 3 displays 2.
            respinPopUpObject.GetComponent<RespinPopup>().numOfSpinsLeft = respins-1;
            yield return StartCoroutine(respinPopUpObject.GetComponent<RespinPopup>().runSpinsLeftAnimation());
        }

        public IEnumerator animateLastRespin(int spinsLeft)
        {
            yield return StartCoroutine(respinPopUpObject.GetComponent<RespinPopup>().runLastSpinAnimation());
            // The popup object is destroyed two seconds after the last-spin animation ends.
            Destroy(respinPopUpObject.gameObject, 2.0f);
        }

        private IEnumerator runFirstRespinAnimationFromRunner()
        {
            startingObject = MonoBehaviour.Instantiate(startingRespinAnimationPrefab);
            // The prefab must have a SoundHolder in its children, otherwise this line throws; a
            // null clip only skips playback.
            AudioClip soundToPlay = startingObject.GetComponentInChildren<SoundHolder>().sound;
            if (soundToPlay != null)
            {
                SoundManager.sharedManager().playEffect(soundToPlay);
            }
           
            respinPlayer = startingObject.GetComponent<RespinAnimationRunner>();
            respinPlayer.setReelSystemForAnimation(reelSystem);
            // The runner's animation is started without waiting; this coroutine waits a fixed
            // second while it keeps playing.
            StartCoroutine(respinPlayer.runEndOfFirstSpinAnimation());
            yield return new WaitForSeconds(1.0f);

        }

        private IEnumerator runWonRespinPopup(int respins)
		{
			// The popup is placed on the last symbol of the third reel (index 2). The index comes
			// from the first reel's count, so that reel must hold at least as many symbols.
			Reel reel = reelSystem.reelsList[2];
			int symbolIndex = reelSystem.reelsList[0].symbolList.Count - 1;
			
            respinPopUpObject = MonoBehaviour.Instantiate(respinPopUpPrefab);
			respinPopUpObject.transform.position = reel.symbolList[symbolIndex].gameObject.transform.position;

            respinPopUpObject.GetComponent<RespinPopup>().numOfSpinsLeft = respins;

            yield return StartCoroutine(respinPopUpObject.GetComponent<RespinPopup>().runFirstSpinAnimation());
            yield return new WaitForSeconds(1.5f);
        }

        /// <summary>
        /// End path without sticky symbols: waits for the runner's end animation, schedules its
        /// object for destruction and hands back control.
        /// </summary>
        public IEnumerator runEndExperienceAnimation(List<RespinSideExperienceSymbolData> symbolsSideExperienceData, System.Action onCompletion)
        {
            

            // End the respin decision 
            yield return StartCoroutine(respinPlayer.runEndOfExperience());

            Destroy(respinPlayer.gameObject, 2.0f);
            RunRespinAnimation(symbolsSideExperienceData,onCompletion);
        }

        public void setReelSystemForFrame(ReelSystem reelSystem)
        {
            this.reelSystem = reelSystem;
        }

        /// <summary>
        /// Waits 0.2 seconds, then hands back control through RunRespinAnimation.
        /// </summary>
        public IEnumerator delayBeforeGivingBackControl(List<RespinSideExperienceSymbolData> symbolsSideExperienceData, System.Action onCompletion)
        {
            yield return StartCoroutine(delayBeforeReturnControlToUser()); 
            RunRespinAnimation(symbolsSideExperienceData, onCompletion);
        }

        public IEnumerator delayBeforeReturnControlToUser()
        {
            yield return new WaitForSeconds(0.2f);
        }


        public IEnumerator runEndOfExperienceFromStickyExperience(List<GameObject> stickySymbols,GameObject[][] symbolsArray, System.Action onCompletion, long winAmount, List<GameObject> additionalStickyPrefabs)
        {
            // Stored so runLastAnimationInnerCoroutine, which runs as a separate coroutine, can
            // call it later.
            onStickyCompletion = onCompletion;
            yield return new WaitForSeconds(1f);
            // Null entries are skipped. Each remaining sticky symbol plays the transition clip
            // named in the inspector, along with the transition sound.
            foreach (GameObject stickySymbol in stickySymbols)
            {
                if (stickySymbol == null)
                {
                    continue;
                }
                tk2dSpriteAnimator stickySpriteAnimator = stickySymbol.GetComponent<tk2dSpriteAnimator>();
                stickyOriginalAnimation = stickySpriteAnimator.CurrentClip;
                stickySpriteAnimator.Play(nameOfStickyTransitionAnimation);


                SoundManager.sharedManager().playEffectAndBlockForInterval(transitionSoundEffect, A.j.xw(89675), 1.0f);

            }

            yield return new WaitForSeconds(1.5f);




            // i indexes reels and j symbol rows. Each non-null cell gets a new replacement
            // instance offset by -0.1 on z. The instance takes the array slot and becomes the
            // animated symbol of that reel position, and it is registered as a reel object of reel
            // i.
            for (int i = 0; i < symbolsArray.Length; i++)
            {
                for (int j = 0; j < symbolsArray[0].Length; j++)
                {
                    if (symbolsArray[i][j] != null)
                    {
                        GameObject temp = MonoBehaviour.Instantiate(symbolToChangeToOnFinish);
                        temp.transform.position = symbolsArray[i][j].transform.position + new Vector3(0,0,-0.1f);
                        symbolsArray[i][j] = temp;
                        reelSystem.reelsList[i].symbolList[j].setAnimatedSymbol((IAnimatedSymbol)symbolsArray[i][j].GetComponent(typeof(IAnimatedSymbol)));
                        reelSystem.reelsList[i].addReelObject(symbolsArray[i][j]);
                    }
                }
            }

            respinsWinAmount = winAmount;
            isNeedToShowWinPopUp = true;

            // This is started as its own coroutine, so the current one ends at yield break without
            // waiting. onCompletion is called later, from the inner coroutine.
            runLastAnimationCoroutine(additionalStickyPrefabs);

            yield break;
        }


        private void runLastAnimationCoroutine(List<GameObject> additionalStickyPrefabs)
        {
            StartCoroutine(runLastAnimationInnerCoroutine(additionalStickyPrefabs));
            
        }

        private IEnumerator runLastAnimationInnerCoroutine(List<GameObject> additionalStickyPrefabs)
        {
            // Each extra sticky graphic plays its ending and is destroyed two seconds later.
            foreach (GameObject  additionalSticky in additionalStickyPrefabs)
            {
                additionalSticky.GetComponent<StickySymbolSideExperienceAdditionalGraphicsScript>().endAnimation();
                Destroy(additionalSticky, 2.0f);
            }
            // End the respin decision 
            yield return StartCoroutine(respinPlayer.runEndOfExperience());

            
            Destroy(respinPlayer.gameObject, 2.0f);
            if (onStickyCompletion != null)
            {
                onStickyCompletion();
            }
        }

        public void showWinPopUpIfNeeded(System.Action onCompletion)
        {
            // The popup appears only when the saved win is positive and the sticky end flagged it.
            // With the popup, the callback waits for onWinClose; with a win of 0, it runs at once.
            if (respinsWinAmount > 0 && isNeedToShowWinPopUp)
            {
                GameObject temp = Instantiate(RespinEndScreenPrefab);
                RespinEndScreen endScreen = temp.GetComponent<RespinEndScreen>();
                endScreen.onWinClose += delegate(){if (onCompletion != null) onCompletion(); };
                endScreen.runScreenAnimation(respinsWinAmount);
            }
            else
            {
                if (onCompletion != null)
                {
                    onCompletion();
                }
            }
            // Both values are reset on either branch, so one sticky end shows the popup at most
            // once.
            isNeedToShowWinPopUp = false;
            respinsWinAmount = 0;
        }
	}
}
