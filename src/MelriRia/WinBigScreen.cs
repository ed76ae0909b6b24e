/*
 * Plays a big-win celebration that counts the shown win up to winAmount, with an extra mega stage
 * for larger win types. Construct stores the type, amount and resource tag, and Start uses the tag
 * to load the looping atmosphere sound. Show counts linearly for four seconds, to the full amount
 * for BIG_WIN or to half of it for MEGA_WIN and ULTRA_WIN. For those two, the end of the first
 * count triggers the animator's ToMega transition, and OnMegaWinAnimationComplete counts the rest
 * over five seconds. The close button is ignored during the mega transition, fast-forwards a
 * running count, and closes the screen only once animationEnded is set.
 */
using UnityEngine;
using System;

namespace MelriRia{
/// <summary>
/// A screen that displays the player the amount he has just won in a previous spin
/// </summary>
[RequireComponent(typeof(Screen))]
public class WinBigScreen : MonoBehaviour, IBigWinScreen
{
		// UI members
		public tk2dUIItem m_CloseButton;
		public tk2dTextMesh m_WinAmountLayer;
		public GameObject fallingCoinsEffect;
		public GameObject rubyRain;
		public GameObject leftTopFirework;
		public GameObject rightTopFirework;
		private Screen screen;
		/// <summary>
		/// Set once the final amount is shown; until then onClose only fast-forwards instead of
		/// closing.
		/// </summary>
		private bool animationEnded;
		/// <summary>
		/// True from changeToMega until OnMegaWinAnimationComplete, and onClose returns at once
		/// while it is set.
		/// </summary>
		private bool duringMegaWinAnimation = false;
		// Displayed value members
		private float displayedWin;
		// inner members
		private Action onScreenClose;
		private GoTween goTween;
		private GoTween lastGoTweem;

		public AudioClip changeToMegaSound;
		public AudioClip fireworkSound;
		private AudioSource atmosphereAudioSource;

		
		public Animator bigWinAnimator;
		
		private string resourceRequestTag;
		private BIG_WIN_TYPE bigWinType;
		private float winAmount;
		
		/// <summary>
		/// The tweens animate this property by name, so every tween step updates the text as well
		/// as the field.
		/// </summary>
		public float displayedWinProp
		{
				get { return displayedWin; }
				set
				{
					displayedWin = value;
					m_WinAmountLayer.text = Tools.getNumericFormatString(displayedWin);
				}
		}

		public void Construct(BIG_WIN_TYPE bigWinType, float winAmount, string resourceRequestTag) {
			this.resourceRequestTag = resourceRequestTag;
			this.bigWinType = bigWinType;
			this.winAmount = winAmount;
		}
        /*************MonoBehaviour Functions********************************/
        
		private void Start()
		{
			screen = GetComponent<Screen>();
			m_CloseButton.OnClick += onClose;
			m_WinAmountLayer.text = "0";
			SoundManager.sharedManager().stopSpinSound();
			
			atmosphereAudioSource = SoundManager.sharedManager ().playEffectFromClip (ResourceManager.sharedManager.LoadSound("TowerOfRichesSounds/atmosphere_bigwin_megawin_loop", resourceRequestTag));
			atmosphereAudioSource.loop = true;
		}
		/*************MonoBehaviour Functions********************************/
		
		/// <summary>
		/// Turns screen on, and runs the animation
		/// </summary>
		public void Show(Action onScreenClose)
		{	
			this.onScreenClose = onScreenClose;
			float animationTime = 4.0f;
			// Worked example: a MEGA_WIN of 1000 counts from 0 to 500 here, then from 500 to 1000
			// after the mega animation.
			float winAmountToShow = winAmount;
			
			if(bigWinType == BIG_WIN_TYPE.MEGA_WIN || bigWinType == BIG_WIN_TYPE.ULTRA_WIN ) {
			  winAmountToShow /= 2.0f;  
			}
			
			GoTweenConfig goTweenConfig = new GoTweenConfig();
			goTweenConfig.setEaseType( GoEaseType.Linear );
			// The false flag makes the amount an absolute target, so the count starts from the
			// value shown now.
			FloatTweenProperty floatTweenProperty = new FloatTweenProperty("displayedWinProp", winAmountToShow, false );
			goTweenConfig.addTweenProperty(floatTweenProperty);
			goTween = new GoTween(this, animationTime, goTweenConfig, (tween) => onFinishedCountingToMid(tween));
			
			Go.addTween(goTween);
		}		

		private void changeToMega() {
			SoundManager.sharedManager().playEffect(changeToMegaSound);
			duringMegaWinAnimation = true;
			bigWinAnimator.SetTrigger("ToMega");
			// Pauses the loop while the mega sound plays. OnMegaWinAnimationComplete resumes it at
			// a pitch raised by 0.1.
			atmosphereAudioSource.Pause();
			rubyRain.gameObject.SetActive(true);
			rubyRain.GetComponent<ParticleSystem>().Play();
		}

		/// <summary>
		/// Starts the second count, from the halfway value to the full amount over five seconds.
		/// Its completion marks the animation ended, fixes the final text and sets off the
		/// fireworks again.
		/// </summary>
		public void OnMegaWinAnimationComplete() {
			duringMegaWinAnimation = false;
			leftTopFirework.GetComponent<ParticleSystem>().Play();
			rightTopFirework.GetComponent<ParticleSystem>().Play();
			SoundManager.sharedManager().playEffect(fireworkSound);
			// sound
			atmosphereAudioSource.Play();
			atmosphereAudioSource.pitch += 0.1f;

			GoTweenConfig goTweenConfig = new GoTweenConfig();
			goTweenConfig.setEaseType( GoEaseType.Linear );
			FloatTweenProperty floatTweenProperty = new FloatTweenProperty("displayedWinProp", winAmount, false );
			goTweenConfig.addTweenProperty(floatTweenProperty);
			lastGoTweem = new GoTween(this, 5.0f, goTweenConfig, (tween) => {
				animationEnded = true;
				// Snaps the text to the exact amount, whatever value the tween's last step left.
				displayedWinProp = winAmount;
				if(atmosphereAudioSource != null)
				    atmosphereAudioSource.Stop();
				StopRainSystems();
				leftTopFirework.GetComponent<ParticleSystem>().Play();
				rightTopFirework.GetComponent<ParticleSystem>().Play();
				SoundManager.sharedManager().playEffect(fireworkSound);
			});
			Go.addTween(lastGoTweem);
		}

		public void OnMiddleOfChangeFromBigWinToMegaWin() {
			m_WinAmountLayer.color = new Color(210f/255f, 66f/255f , 66f/255f);
		}

		/// <summary>
		/// Stops both particle effects and detaches them from their parents. rubyRain is checked
		/// with Unity's object test, which becomes false once the object has been destroyed.
		/// </summary>
		private void StopRainSystems() {
			if(rubyRain) {
				rubyRain.GetComponent<ParticleSystem>().Stop();
				rubyRain.transform.parent = null;
			}
			if(fallingCoinsEffect != null) {
				fallingCoinsEffect.GetComponent<ParticleSystem>().Stop();
				fallingCoinsEffect.transform.parent = null;
			}
			
		}
		
		
		/// <summary>
		/// Closes the screen
		/// </summary>
		private void onClose()
		{
			if(duringMegaWinAnimation)
				return;
			if(atmosphereAudioSource != null)
			    atmosphereAudioSource.Stop();
			// Final tap: destroys both tweens, stops the rain and the atmosphere sound, restores
			// the spin sound and closes the screen with the callback passed to Show.
			if(animationEnded) {

				if(lastGoTweem != null)
				 	lastGoTweem.destroy();
				if(goTween != null)
				    goTween.destroy();
				StopRainSystems();
				if(atmosphereAudioSource != null)
			    	SoundManager.sharedManager().StopEffect(atmosphereAudioSource);
				SoundManager.sharedManager().playSpinSound();
				screen.Close(()=>{ onScreenClose(); });
			}
			else  {
				// Fast-forward: a tap during the first count completes it, and otherwise a running
				// second count is completed.
				if(goTween.state == GoTweenState.Running ) {
					goTween.complete();
				}
				else if(lastGoTweem != null) {
					if(lastGoTweem.state == GoTweenState.Running ) {
						lastGoTweem.complete();
					}
				}
			}
		}

		private void Update() {
		}

		private void onFinishedCountingToMid(AbstractGoTween tween) {

			// BIG_WIN has no mega stage, so the unused ruby rain is destroyed and the full amount
			// is shown at once.
			if(bigWinType == BIG_WIN_TYPE.BIG_WIN) {
				Destroy(rubyRain);
				animationEnded = true;
				displayedWinProp = winAmount;
				if(atmosphereAudioSource != null)
					atmosphereAudioSource.Stop();
				StopRainSystems();
			}
			else  {
				  changeToMega ();
			}
			
		}

		}
}
