/*
 * Plays sticky symbol animations and, when the respin experience is also configured, hands the end
 * of both to RespinAnimationController. RunStickySymbolsAnimation creates a matching animation for
 * each sticky symbol, stores it by column and row, adds addition graphics, collects respin-symbol
 * animations, and records the win and end state. The finishAnimationRoutineForSticky coroutine
 * then either delegates to the respin end routine or waits and cleans up before calling
 * onCompletion. setAnimationsHolderArray must be called before the first run, because the holder
 * grid is created there.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

namespace MelriRia
{
	public class StickySymbolsAnimationController : MonoBehaviour
	{
		/// <summary>
		/// Animation prefabs matched against a symbol by GameObject name.
		/// </summary>
		public List<GameObject> itemsAnimations;
		public GameObject stickyAdditionPrefab;
		private MachineSettings machineSettings;
		private List<Symbol> symbolsForReelFrame;
		private List<GameObject> animationsRandomHint = new List<GameObject>();
		private GameObject[][] symbolsHolderForAnimations;
		private GameObject respinExperienceObject;
		private bool isExperienceOver;
		private SideExperiencesConfiguration sideExperienceConfiguration;
		private List<GameObject> animationsForBonusRespinSymbol = new List<GameObject>();
		private List<GameObject> animationsForStickyAdditionGraphics = new List<GameObject>();
		private bool stickySymbolsOnScreen;
		private long stickySymbolsWinAmount;

		void Awake()
		{
			this.symbolsForReelFrame = new List<Symbol> ();
		}

		public void SetMachineSettings(MachineSettings machineSettings)
		{
			this.machineSettings = machineSettings;
			sideExperienceConfiguration = this.machineSettings.data.sideExperiencesConfiguration;
			if (this.sideExperienceConfiguration.hasRespinSideExperience)
			{
				// Looked up by name when settings are set; it is used later to reach
				// RespinAnimationController when the experience ends.
				this.respinExperienceObject = GameObject.Find(A.j.xw(/*RESPIN_EXPERIENCE_NODE_STRING*/61754));
			}

		}

		public void RunStickySymbolsAnimation(List<StickySymbolsSideExperienceSymbolData> symbolsList,Action onCompletion)
		{
			// Reset on each call and set when any prefab matches, which decides whether the
			// one-second wait runs.
			this.stickySymbolsOnScreen = false;
			foreach (StickySymbolsSideExperienceSymbolData symbol in symbolsList)
			{
				//Creating Symbol out of prefab
				if (symbol.shouldBecomeSticky)
				{
					GameObject itemToAnimate = null;
					// If several prefabs share the name, only the last instance is kept. Every
					// sticky symbol's name must match an entry, because the lines below use
					// itemToAnimate.
					foreach (GameObject item in this.itemsAnimations)
					{
						if (item.name.Equals(symbol.symbolName))
						{
							this.stickySymbolsOnScreen = true;
							itemToAnimate = Instantiate(item);
							itemToAnimate.GetComponent<tk2dSpriteAnimator>().Play();
                            bool periodPassed = SoundManager.sharedManager().playEffectAndBlockForInterval(
                                itemToAnimate.GetComponent<AnimatedStickySideExperienceSymbol>().symbolSound,
                                A.j.xw(/*SYMBOL_ANIM_LOCK_STRING*/61801),
                                .5f);
						}
					}
					//Placing  symbol for animation holder
					itemToAnimate.transform.position = symbol.symbol.transform.position + new Vector3(0, 0, 4);
					this.symbolsHolderForAnimations[symbol.column][symbol.row] = itemToAnimate;
					//Adding sticky addition symbol
					if (this.stickyAdditionPrefab != null)
					{
						// With respins active, the left column gets no addition graphic, since the
						// respin experience fills it with its own symbol.
						if (!this.sideExperienceConfiguration.hasRespinSideExperience || symbol.column != 0)
						{
							GameObject stickyAdditionGraphic = Instantiate(this.stickyAdditionPrefab);
							AudioClip stickyAdditionSound = stickyAdditionGraphic.GetComponentInChildren<SoundHolder>().sound;
							if (stickyAdditionSound != null)
							{
								SoundManager.sharedManager().playEffectAndBlockForInterval(
								   stickyAdditionSound,
								   A.j.xw(/*SWEEP_SYMBOL_SOUND_LOCK_STRING*/61840),
								   .5f);
							}
							stickyAdditionGraphic.transform.position = itemToAnimate.transform.position;
							this.animationsForStickyAdditionGraphics.Add(stickyAdditionGraphic);
							stickyAdditionGraphic.GetComponent<StickySymbolSideExperienceAdditionalGraphicsScript>().startAnimation();
						}
					}
					//If respin experience is also playing aside get the symbol that notifies it is a bonus symbol
					if (sideExperienceConfiguration.hasRespinSideExperience)
					{
						// Collected so the respin end routine can animate these instances.
						if (symbol.symbolName.Equals(sideExperienceConfiguration.respinSymbolForLeftColumn))
						{
							this.animationsForBonusRespinSymbol.Add(itemToAnimate);
						}
					}
				}

				if (symbol.shouldChangeSymbolForAnimation)
				{
					IAnimatedSymbol sweepingSymbol = null;
					foreach (GameObject itemToAnimate in this.itemsAnimations)
					{
						if (itemToAnimate.name.Equals(symbol.symbolName))
						{
							// Reads the holder cell, which a sticky entry for the same cell must
							// already have filled in this call or an earlier one.
							sweepingSymbol = (IAnimatedSymbol)this.symbolsHolderForAnimations[symbol.column][symbol.row].GetComponent(typeof(IAnimatedSymbol));
							symbol.symbol.setAnimatedSymbol (sweepingSymbol);
						}
					}
				}

				// The reel object takes over the held animation. The win amount comes from the
				// last ending entry.
				if (symbol.reelObject != null && symbol.shouldEndExperience)
				{
					symbol.reelObject.addReelObject(symbolsHolderForAnimations[symbol.column][symbol.row]);
					this.stickySymbolsWinAmount = symbol.winAmount;
					this.isExperienceOver = true;
				}
			}
			//Finish the sticky symbols animation
			StartCoroutine (finishAnimationRoutineForSticky(onCompletion));
		}

		IEnumerator finishAnimationRoutineForSticky(Action onCompletion)
		{
			// When the respin routine is used, it receives onCompletion, and this flag stops it
			// from being called a second time below.
			bool isLastWinExperience = true;
			if (sideExperienceConfiguration.hasRespinSideExperience)
			{
				//Updating lifecycle since it is the last run
				if (this.isExperienceOver)
				{
					isLastWinExperience = false;
					RespinAnimationController respinAnimationController = respinExperienceObject.GetComponent<RespinAnimationController>();
					yield return StartCoroutine (respinAnimationController.runEndOfExperienceFromStickyExperience(
						this.animationsForBonusRespinSymbol,
						this.symbolsHolderForAnimations,
						onCompletion,
						this.stickySymbolsWinAmount,
						this.animationsForStickyAdditionGraphics));
					this.animationsForBonusRespinSymbol = new List<GameObject> ();
					this.animationsForStickyAdditionGraphics = new List<GameObject> ();
				}
			}
			// Captured before the reset, so the cleanup below still knows the experience ended.
			bool experienceWasOver = this.isExperienceOver;
			this.isExperienceOver = false;
			this.stickySymbolsWinAmount = 0;

			if (stickySymbolsOnScreen)
			{
				yield return StartCoroutine (delayForAnimation());
			}
			// Graphics are destroyed here only without respins; with respins, the list went to the
			// respin routine and was replaced.
			if (this.stickyAdditionPrefab != null && !this.sideExperienceConfiguration.hasRespinSideExperience && experienceWasOver)
			{
				foreach (GameObject graphic in this.animationsForStickyAdditionGraphics)
				{
					graphic.GetComponent<StickySymbolSideExperienceAdditionalGraphicsScript>().endAnimation();
					Destroy(graphic);
				}
				this.animationsForStickyAdditionGraphics = new List<GameObject> ();
			}
			//Calling on sticky symbols finished
			if (onCompletion != null && isLastWinExperience)
			{
				onCompletion();
			}
		}

		IEnumerator delayForAnimation()
		{
			yield return new WaitForSeconds (1);
		}

		public void resetAnimations()
		{
            
		}

		public void setAnimationsHolderArray(ReelSystem reelSystem)
		{
			// Built once, with numberOfReels columns of the first reel's symbol count; later calls
			// do not resize it.
			if(symbolsHolderForAnimations == null){
				symbolsHolderForAnimations = new GameObject[reelSystem.numberOfReels][];
				for(int i = 0; i < reelSystem.numberOfReels; i++){
					symbolsHolderForAnimations[i] = new GameObject[reelSystem.reelsList[0].symbolList.Count];
				}
			}
		}

		public GameObject[][] getSymbolsForAnimations{
			get{
				return this.symbolsHolderForAnimations;
				
			}
		}
	}
}
