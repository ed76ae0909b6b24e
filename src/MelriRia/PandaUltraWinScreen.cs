/*
 * Runs the ultra-win celebration popup, which needs Construct (amount, resource tag) and Show
 * (close callback) to be called before Unity runs Start. Start formats the amount, hides the
 * collect button, sets timers that show it after 7 seconds and start random fireworks after 5, and
 * registers three frame callbacks on the animation notifier. The three text-hit bursts get larger
 * in turn, and the last one starts the looping coin shower, sparks, title pulse and panda fade-in.
 * Collect stops the coin effects, unhooks both buttons and closes the Screen, which then calls the
 * stored callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

namespace MelriRia
{
    public class PandaUltraWinScreen : MonoBehaviour, IBigWinScreen
    {
        public GameObject       _ultraWinTitle;
        public GameObject       _winAmountCoin;
        public TextMeshPro      _winAmountText;
        public tk2dUIItem       _collectButton;
        public tk2dUIItem       _screenButton;
        public AfterEffectAnimation _pandaAnimation;
        public AfterEffectAnimation _pandaGiantWinAnimation;
        public ParticleSystem   _outerCoinSprayParticles;
        public ParticleSystem   _leftCoinsSprinklerParticles;
        public ParticleSystem   _rightCoinsSprinklerParticles;
        public ParticleSystem   _topLeftFireworksParticles;
        public ParticleSystem   _topRightFireworksParticles;
        public ParticleSystem   _bottomLeftFireworksParticles;
        public ParticleSystem   _bottomRightFireworksParticles;
        public AfterEffectAnimation _sparkAnimation;
        public List<Transform>      _sparkPlaceholders;
        public GameObject       _backgroundPopup;
        public AudioClip        _fireworksSound;
        public AudioClip        _coinsShowerSound;
        public AudioClip        _bigHitSound;

        public AEAnimationEventNotifier     _aeAnimationEventNotifier;

        /// <summary>
        /// Frames at which the three text-hit callbacks fire; onCloseWinScreen also compares the
        /// panda and win indices with _pandaGiantWinAnimation.currentFrame, treating the panda
        /// frame as coming before the win frame.
        /// </summary>
        public int _giantTextHitFrameIndex;
        public int _pandaTextHitFrameIndex;
        public int _winTextHitFrameIndex;

        public ParticleSystem               _textHitCoinsParticles;
        /// <summary>
        /// The hit callbacks read entries 0, 1 and 2, so the list needs at least three
        /// placeholders.
        /// </summary>
        public List<Transform>              _textHitPlaceholders;

        private int                         _maxUltraWinRounds = 4;

        /// <summary>
        /// Created only by the win-text hit callback and destroyed in onCollectButtonPressed, so
        /// collect expects that callback to have run already.
        /// </summary>
        private GoTweenChain                _scaleAnimationTweenChain;
        private string                      _resourceRequestTag;
        private float                       _winAmount;
        private Screen                      _screen;

        /// <summary>
        /// Looping shower source kept from the win-text hit so that collect can stop it.
        /// </summary>
        private AudioSource                 _coinEffectAudioSource;

        /// <summary>
        /// Set when the screen is tapped past the panda-text frame, so that the panda later appears
        /// at full opacity instead of fading in.
        /// </summary>
        public bool prematureScreenButtonPress;
        /// <summary>
        /// Guards RunCollectButtonScaleAnimation and ShootFireworks, because both the timers and an
        /// early tap can call them but each must start only once.
        /// </summary>
        public bool buttonScaleAlreadyMade;
        public bool fireworksAlreadyTriggered;

        /// <summary>
        /// Holds the callback passed to Show; it is invoked after the Screen finishes closing.
        /// </summary>
        private event Action                onCloseEvent;

        private void OnDestroy()
        {
            onCloseEvent = null;
            _aeAnimationEventNotifier = null;
        }

        /// <summary>
        /// Start reads both stored values, so this must run before Start; bigWinType is not kept.
        /// </summary>
        public void Construct( BIG_WIN_TYPE bigWinType, float winAmount, string resourceRequestTag )
        {
            _resourceRequestTag = resourceRequestTag;
            _winAmount = winAmount;
        }

        /// <summary>
        /// Stores the callback only, replacing any earlier one; no animation starts here.
        /// </summary>
        public void Show( System.Action onClose )
        {
            onCloseEvent = onClose;
        }

        private void Start()
        {
            // Cached for the Close call made on collect.
            _screen = GetComponent<Screen>();
            
            prematureScreenButtonPress = false;
            buttonScaleAlreadyMade = false;
            fireworksAlreadyTriggered = false;
            
            _collectButton.OnClick  += onCollectButtonPressed;
            _screenButton.OnClick   += onCloseWinScreen;
			
			SetAmountText();			
           
            _collectButton.gameObject.SetActive( false );
            _sparkAnimation.gameObject.SetActive( false );
            _pandaAnimation.gameObject.SetActive( false );
            _screenButton.gameObject.SetActive( true );
            
            // Invoke finds these methods by their name strings, so renaming startCloseCountDown or
            // ShootFireworks stops the timers without a compile error.
            Invoke ( "startCloseCountDown", 7f );
            Invoke ( "ShootFireworks", 5f );

            // The notifier runs each action when its animation reaches the given frame; the shake
            // grows across the three hits: 25 for 0.2 s, 50 for 0.3 s, then 75 for 0.5 s.
            _aeAnimationEventNotifier.RegisterActionWithFrame( _giantTextHitFrameIndex, () =>
            {
                SoundManager.sharedManager().playEffect( _bigHitSound );
				RunBackgroundPopupShake( 25f, 0.2f );
                _topLeftFireworksParticles.Play();
                _bottomRightFireworksParticles.Play();

                // One particle system is shared by all three hits and is moved to that hit's
                // placeholder before it plays.
                _textHitCoinsParticles.transform.position = _textHitPlaceholders[0].position;
                _textHitCoinsParticles.Play();
            } );

            _aeAnimationEventNotifier.RegisterActionWithFrame( _pandaTextHitFrameIndex, () =>
            {
                SoundManager.sharedManager().playEffect( _bigHitSound );
				RunBackgroundPopupShake( 50f, 0.3f );
                _topRightFireworksParticles.Play();
                _bottomLeftFireworksParticles.Play();

                _textHitCoinsParticles.transform.position = _textHitPlaceholders[1].position;
                _textHitCoinsParticles.Play();
            } );

            _aeAnimationEventNotifier.RegisterActionWithFrame( _winTextHitFrameIndex, () =>
            {
                SoundManager.sharedManager().playEffect( _bigHitSound );
				RunBackgroundPopupShake( 75f, 0.5f );
                _outerCoinSprayParticles.Play();
                _leftCoinsSprinklerParticles.Play();
                _rightCoinsSprinklerParticles.Play();

                _coinEffectAudioSource = SoundManager.sharedManager().PlayEffectLooped( _coinsShowerSound );

                _topLeftFireworksParticles.Play();
                _bottomRightFireworksParticles.Play();
                _topRightFireworksParticles.Play();
                _bottomLeftFireworksParticles.Play();

                _textHitCoinsParticles.transform.position = _textHitPlaceholders[2].position;
                _textHitCoinsParticles.Play();

                RunSparksAnimation();
                RunUltraWinTitleScaleAnimation();
                RunPandaFadeInTween();
            } );
            
            SoundManager.sharedManager().stopSpinSound();
            // The sound is loaded by name under the tag passed to Construct.
            SoundManager.sharedManager().playEffect( ResourceManager.sharedManager.LoadSound ( "ultraWinScreenSound", _resourceRequestTag ) );
        }

        private void SetAmountText()
		{
			_winAmountText.text = Tools.getNumericFormatString(_winAmount);

			var textInfo = _winAmountText.GetTextInfo(_winAmountText.text);

			var linelength = textInfo.lineInfo[0].lineLength / 2f;

			Vector3 amountCoinPos = _winAmountCoin.transform.localPosition;
			amountCoinPos.x = - linelength - 35f;

			_winAmountCoin.transform.localPosition = amountCoinPos;
		}
        
        private void Update()
        {
            
        }
		
        /// <summary>
        /// Stop only halts emission, and clearing the parent keeps the object out of this screen's
        /// hierarchy, so the coins already spawned can finish after the screen is removed.
        /// </summary>
        private void StopParticleSystem ( ParticleSystem particleSystem )
        {
            particleSystem.gameObject.AddComponent<CFX_AutoDestructShuriken>();

            particleSystem.Stop();
            particleSystem.gameObject.transform.parent = null;
        }

        private void onCollectButtonPressed()
        {
            // Ends the endless title pulse before the screen closes.
            _scaleAnimationTweenChain.destroy();
            
            StopParticleSystem( _outerCoinSprayParticles );
            StopParticleSystem( _leftCoinsSprinklerParticles );
            StopParticleSystem( _rightCoinsSprinklerParticles );

            SoundManager.sharedManager().StopEffectLooped( _coinEffectAudioSource );
            // Unhooking both buttons keeps later taps from calling Close again.
            _collectButton.OnClick -= onCollectButtonPressed;
            _screenButton.OnClick -= onCloseWinScreen;
            
            _screen.Close( closeWinScreenAndDestroyObject );
        }

        private void startCloseCountDown()
        {
            RunCollectButtonScaleAnimation();
        }

        private void RunUltraWinTitleScaleAnimation()
        {
            var previousScale = _ultraWinTitle.transform.localScale;

            // With -1 iterations the chain repeats grow-to-1.1 and back-to-the-captured-scale, one
            // second each, until it is destroyed on collect.
            _scaleAnimationTweenChain = new GoTweenChain( new GoTweenCollectionConfig().setIterations( -1 ) );
            var _scaleToBigger = _ultraWinTitle.transform.scaleTo( 1f, new Vector3( 1.1f, 1.1f, 1f ), false );
            _scaleToBigger.easeType = GoEaseType.SineInOut;
            _scaleAnimationTweenChain.append( _scaleToBigger );
            var _scaleToSmaller = _ultraWinTitle.transform.scaleTo( 1f, previousScale, false );
            _scaleToSmaller.easeType = GoEaseType.SineInOut;
            _scaleAnimationTweenChain.append(_scaleToSmaller);
            _scaleAnimationTweenChain.play();
        }

        private void RunCollectButtonScaleAnimation()
        {
            if( buttonScaleAlreadyMade ) return;

            buttonScaleAlreadyMade = true;

            _collectButton.gameObject.SetActive( true );
            // Starts from zero scale for a 0.4 s pop: overshoot to 1.1 in 0.1 s, dip to 0.9 in
            // 0.15 s, then settle at 1 in 0.15 s.
            _collectButton.transform.localScale = new Vector3 ( 0f, 0f, 1f );

            GoTweenChain tweenChain = new GoTweenChain();
            tweenChain.append(_collectButton.transform.scaleTo(0.1f, new Vector3(1.1f, 1.1f, 1f), false))
					  .append(_collectButton.transform.scaleTo(0.15f, new Vector3(0.9f, 0.9f, 1f), false))
					  .append(_collectButton.transform.scaleTo(0.15f, new Vector3(1f, 1f, 1f), false));

            tweenChain.play();
        }

        /// <summary>
        /// The tween in RunPandaFadeInTween finds this property by its name string, so it must keep
        /// this name.
        /// </summary>
        public float PandaOpacityProperty
        {
            get { return _pandaAnimation.opacity; }
            set { _pandaAnimation.opacity = value; }
        }

        private void RunPandaFadeInTween()
        {
            // Normally fades from 0 to 1 over one second; after an early tap it starts at 1, so
            // the tween has nothing left to show.
            if ( !prematureScreenButtonPress )
                PandaOpacityProperty = 0f;
            else
                PandaOpacityProperty = 1f;

            _pandaAnimation.gameObject.SetActive( true );

			FloatTweenProperty _PandaOpacityProperty = new FloatTweenProperty ( "PandaOpacityProperty", 1f, false );
			GoTweenConfig tweenConfig = new GoTweenConfig ().addTweenProperty ( _PandaOpacityProperty );
			GoTween _tween = new GoTween ( this, 1f, tweenConfig, (t) => { });
			Go.addTween ( _tween );
        }

        private void RunBackgroundPopupShake( float shakeAmount, float duration )
        {
			var _ShakeTweenProperty = new ShakeTweenProperty ( new Vector3(shakeAmount, shakeAmount, 0f), GoShakeType.Position, 1, false );
			GoTweenConfig tweenConfig = new GoTweenConfig ().addTweenProperty ( _ShakeTweenProperty );
			GoTween _tween = new GoTween ( _backgroundPopup.transform, duration, tweenConfig, (t) => {} );
			Go.addTween ( _tween );
        }

        private void RunSparksAnimation()
        {
            _sparkAnimation.gameObject.SetActive( true );
            StartCoroutine( SparksCoroutine() );
        }

        /// <summary>
        /// Every 1 to 1.5 seconds it replays the spark at a random placeholder, and it runs until
        /// the component's object is disabled or destroyed; Range with integers excludes the
        /// maximum, so the index stays within the list, which must not be empty.
        /// </summary>
        IEnumerator SparksCoroutine()
        {
            while ( true )
            {
                int sparkPlaceholderIndex = UnityEngine.Random.Range( 0, _sparkPlaceholders.Count );
                _sparkAnimation.gameObject.transform.position = _sparkPlaceholders[ sparkPlaceholderIndex ].position;
                _sparkAnimation.GoToAndPlay( 0 );

                yield return new WaitForSeconds ( UnityEngine.Random.Range ( 1f, 1.5f ) );
            }
        }

        private void ShootFireworks()
        {
            if( fireworksAlreadyTriggered ) return;
            fireworksAlreadyTriggered = true;

            StartCoroutine( ShootFireworksCoroutine() );
        }
        
        /// <summary>
        /// After a random 0.5 to 2 s wait, each pass plays the fireworks sound and one of the four
        /// corner systems, chosen at random.
        /// </summary>
        IEnumerator ShootFireworksCoroutine()
        {
            ParticleSystem[] particleArray = { _topLeftFireworksParticles, _topRightFireworksParticles, _bottomLeftFireworksParticles, _bottomRightFireworksParticles };

            while ( true )
            {
                yield return new WaitForSeconds ( UnityEngine.Random.Range ( 0.5f, 2f ) );

                SoundManager.sharedManager().playEffect( _fireworksSound );

                int particleSystemIndex = UnityEngine.Random.Range( 0, particleArray.Length );
                particleArray[ particleSystemIndex ].Play();
            }
        }

        private void onCloseWinScreen()
        {
            // If the collect button is showing, a tap acts as collect; past the panda-text frame
            // it skips ahead and brings in the button and fireworks early; earlier taps do
            // nothing.
            if ( _collectButton.isActiveAndEnabled )
            {
                onCollectButtonPressed();
            }
            else if ( _pandaGiantWinAnimation.currentFrame > _pandaTextHitFrameIndex )
            {
                prematureScreenButtonPress = true;

                // It jumps forward only, so an animation already past the win frame keeps playing
                // from where it is.
                if( _pandaGiantWinAnimation.currentFrame < _winTextHitFrameIndex )
                    _pandaGiantWinAnimation.GoToAndPlay( _winTextHitFrameIndex );

                RunCollectButtonScaleAnimation();

                ShootFireworks();
            }
        }

        /// <summary>
        /// Passed to Screen.Close and run when closing completes: it restarts the spin sound, then
        /// calls the Show callback.
        /// </summary>
        private void closeWinScreenAndDestroyObject()
        {
            SoundManager.sharedManager().playSpinSound();

            if ( onCloseEvent != null )
                onCloseEvent();
        }
    }
}
