/*
 * Runs the cut-the-rope bonus. StartBonus stores the score and callback, and positions are
 * recorded once the Screen finishes sliding in. Each frame Update turns touch or mouse input into
 * a swipe from the press point to the current point and tests it against every chest's rope. The
 * first hit ends input and opens that chest; the win screen tween then closes the Screen, which
 * reports the score. A coroutine slides the bush across at random intervals until then.
 */
using UnityEngine;
using System.Collections;
using System;

namespace MelriRia.Bonuses
{
	public class CutTheRopeBonusController : AbstractBonus 
	{
		// Sprites.
		public SpriteRenderer m_instructions;
		public GameObject m_touchParticle;
		public GameObject m_cutTheRopeParticle;
		public GameObject rope;
		public GameObject m_winScreen;
	
		// Audio.
		public AudioClip m_backgroundMusic;
		public AudioClip m_winSound;
		public AudioClip m_cutRopeSound;

		public GameObject m_bush;

		public float END_BONUS_DELAY = 3f;
		public CutTheRopeChestItem[] m_chests;

		private Action<int> m_onBonusEnd;
		private int m_scoreAmount;

		private Vector3 cameraPosition;

		private Vector3 touchStartPosition;
		private Vector3 touchCurrentPosition;

		private Vector3 bushTargetPosition;
		private Vector3 bushInitialPosition;

		private Screen screen;
		private ITextComponent winScreenText;

		/// <summary>
		/// Set once a rope is cut; it stops all further input handling in Update and ends the bush
		/// coroutine's loop.
		/// </summary>
		private bool isBonusEnded=false;
		private CutTheRopeChestItem chestWithWin;
		#region Unity events.

		void Awake()
		{
			winScreenText = (ITextComponent)m_winScreen.GetComponentInChildren (typeof(ITextComponent));
			m_winScreen.SetActive (false);
			m_cutTheRopeParticle.SetActive (true);
			screen = GetComponent <Screen>();
			// Positions are taken only after the slide-in finishes, because cameraPosition and the
			// bush endpoints are read from transforms that move during the slide.
			screen.onFinishSlideIn+= setObjectsPositions;

		}

		void Start () 
		{
			// Start the bonus background music.
			SoundManager.sharedManager().crossInBackgroundMusic(m_backgroundMusic);
			m_touchParticle.SetActive (false);
			StartCoroutine (bushAnimationCoroutine ());
			changeRopeGlowAnimationStatus (true);
		}
		#endregion

		#region AbstractBonus implementation.

		public override void StartBonus(int scoreAmount, Action<int> onBonusEnd) 
		{
			this.m_scoreAmount = scoreAmount;
			this.m_onBonusEnd = onBonusEnd;
			winScreenText.text=Tools.getNumericFormatString(scoreAmount);
		}

		#endregion

		void setObjectsPositions(){
			// Offset 5 units back along z from this object; used as the win screen's final
			// position.
			cameraPosition = transform.position-new Vector3 (0, 0, 5);
		
			bushInitialPosition = m_bush.transform.position;
			// The bush travels 1500 units to the right, e.g. from x=-700 to x=800, and snaps back
			// to its start after each pass.
			bushTargetPosition = bushInitialPosition + new Vector3(1500,0);
		}

		void Update(){
			if(isBonusEnded)
				return;
			// Touch and mouse share this branch, and a touch position takes precedence when one
			// exists. The start point is converted to world space so it can be compared with rope
			// world positions.
			if(Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began ||Input.GetMouseButtonDown(0))
			{
				if(Input.touchCount > 0){
					touchStartPosition = Input.GetTouch(0).position;
				}else{
					touchStartPosition = Input.mousePosition;
				}

				m_touchParticle.SetActive(true);
				touchStartPosition = tk2dCamera.Instance.ScreenCamera.ScreenToWorldPoint( touchStartPosition );
				m_touchParticle.transform.position = touchStartPosition;
			}


			
			if(Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Moved ||Input.GetMouseButton(0))
			{
				if(Input.touchCount > 0){
					touchCurrentPosition = Input.GetTouch(0).position;
				}else{
					touchCurrentPosition = Input.mousePosition;
				}

				touchCurrentPosition = tk2dCamera.Instance.ScreenCamera.ScreenToWorldPoint( touchCurrentPosition );
				m_touchParticle.transform.position = touchCurrentPosition;
					
				// Checked on every held frame, so a swipe cuts as soon as its start and current
				// points straddle a rope, not only on release.
				isRopeCut(touchStartPosition, touchCurrentPosition);
			}
			
			if(Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Ended ||Input.GetMouseButtonUp(0))
			{
			
				if(Input.touchCount > 0){
					touchCurrentPosition = Input.GetTouch(0).position;
				}else{
					touchCurrentPosition = Input.mousePosition;
				}

				touchCurrentPosition = tk2dCamera.Instance.ScreenCamera.ScreenToWorldPoint( touchCurrentPosition );
				m_touchParticle.SetActive(false);
				isRopeCut(touchStartPosition, touchCurrentPosition);
			}

		}

		/// <summary>
		/// Takes the first chest in array order whose rope lies between the points; chestWithWin is
		/// never cleared, so once set it stays set.
		/// </summary>
		private void isRopeCut(Vector3 start, Vector3 end){

			foreach (var item in m_chests) {
				if (item.IsRopeBetweenVectors (start, end)) {
					chestWithWin=item;
					break;
				}
			}
			if (chestWithWin != null) {
				changeRopeGlowAnimationStatus (false);
				SoundManager.sharedManager ().playEffect (m_cutRopeSound);
				Go.addTween(m_instructions.Fade(0.3f,0f));
				chestWithWin.OpenChestAnimation (() => {
					playWinAnimation ();
				});
				m_touchParticle.SetActive (false);
				m_cutTheRopeParticle.SetActive (false);
				isBonusEnded = true;
			} 
		}

		private void playWinAnimation(){
			SoundManager.sharedManager().fadeOutSecondryBackgroundMusic();		
			SoundManager.sharedManager().playEffect(m_winSound);
			m_winScreen.SetActive (true);
			var flow = new GoTweenFlow ();
			m_winScreen.transform.localScale = Vector3.zero;
			// The win screen starts at zero scale on the opened chest, then grows to full size
			// over the first second while flying to cameraPosition. The tween at time 1 scales to
			// the same Vector3.one over 3 s, so it only holds the size and stretches the flow to 4
			// s before the completion handler runs.
			m_winScreen.transform.position = chestWithWin.ChestPosition;
			var dropWin = flow.insert (0, m_winScreen.transform.scaleTo(1, Vector3.one));
			flow.insert (0, m_winScreen.transform.positionTo(1, cameraPosition));
			var incWin = flow.insert (1, m_winScreen.transform.scaleTo(3, Vector3.one));
			flow.setOnCompleteHandler((t) => {
					SoundManager.sharedManager().crossInSpinSound();
				screen.Close(doOnBonusEnd);
			});
			flow.play ();
		}
		
		IEnumerator bushAnimationCoroutine(){			
			// First pass after 3-6 s, then a pass every 7-15 s; a pass lasts 4-6 s, so passes
			// never overlap.
			yield return new WaitForSeconds(UnityEngine.Random.Range(3f,6f));
			while (!isBonusEnded) {
				m_bush.transform.positionTo (UnityEngine.Random.Range (4f, 6f), bushTargetPosition).setOnCompleteHandler ((t) => {
					m_bush.transform.position = bushInitialPosition;
				});

				yield return new WaitForSeconds(UnityEngine.Random.Range(7f,15f));
			}


		}

		void changeRopeGlowAnimationStatus(bool glow){
			foreach (var item in m_chests) {
				if (glow)
					item.StartRopeGlowAnimation ();
				else
					item.StopRopeGlowAnimation ();
			}
		}

		private void doOnBonusEnd()
		{
			// The null check lets the bonus finish even if StartBonus was never called.
			if (null != m_onBonusEnd)
			{
				m_onBonusEnd(m_scoreAmount);
			}
		}
	}
}
