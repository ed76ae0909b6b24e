/*
 * Shows the respin win result: runScreenAnimation fades the spin sound, waits a second, plays the
 * win clip, then moves the amount text to its target and counts it up from zero over 4 seconds.
 * The close and collect buttons work in two stages. The first tap finishes the count at once and
 * switches both buttons to closing, and a timer started in Start makes that switch after 5.4
 * seconds if no tap has. Closing hands onWinClose to the Screen, which calls it when it finishes.
 */
using System.Collections;
using System;
using MelriRia;
using UnityEngine;

[RequireComponent(typeof(MelriRia.Screen))]
public class RespinEndScreen : MonoBehaviour
{
    public tk2dUIItem  m_CloseButton;
    public tk2dUIItem  m_CollectButton;
    
    public TMPro.TextMeshPro winAmountText;
    public Transform transformToMoveWinAmountTo;

    public AudioClip   winClip;

    private GoTweenChain _winAmountTweenChain;

    /// <summary>
    /// The tween finds winAmountProperty by this string, so the two names must match.
    /// </summary>
    private const string WIN_AMOUNT_PROPERTY = "winAmountProperty";
    /// <summary>
    /// Set once close is armed, so the timed switch arms it only when no tap has done it.
    /// </summary>
    private bool isFunctionalityEnabled = false;

    public Action onWinClose;
    private MelriRia.Screen screen;
    private long winAmountPropertyValue;

    private void Start()
    {
        screen = GetComponent<MelriRia.Screen>();

        StartCoroutine(delayExitFromScreen());
        
        winAmountPropertyValue = 0;
    }

    private void onCloseButtonClick()
    {
        // Unhooking both buttons keeps a second tap from calling Close twice.
        m_CloseButton.OnClick -= onCloseButtonClick;
        m_CollectButton.OnClick -= onCloseButtonClick;  
        
        screen.Close(closeWinScreenAndDestroyObject);
    }
    
    IEnumerator delayExitFromScreen()
    {
        yield return new WaitForSeconds(5.4f);

        if (!isFunctionalityEnabled)
        {
            fixOnClickEventsForScreenClose();
        }
    }
    
    public void runScreenAnimation(long winAmount)
    {
        StartCoroutine(runWinAmountAnimation(winAmount));
    } 
    
    /// <summary>
    /// The setter rewrites the text on each tween step, so the label shows the running count.
    /// </summary>
    public long winAmountProperty
    {
        get { return winAmountPropertyValue; }
        set {
            winAmountPropertyValue = value;
            var numericFormat = Tools.getNumericFormatString(winAmountPropertyValue);
            winAmountText.text = numericFormat;
        }
    }
    
    IEnumerator runWinAmountAnimation(long winAmount)
    {
        SoundManager.sharedManager().stopSpinSound( 1f );

        yield return new WaitForSeconds(1f);

        SoundManager.sharedManager().playEffect(winClip);
        
        // Text Amount
        _winAmountTweenChain = new GoTweenChain();
        
        // Move text animation
        var _winAmountTextTween = winAmountText.transform.positionTo(0.4f, transformToMoveWinAmountTo.position, false);

        GoTweenConfig floatProp = new GoTweenConfig();
        LongTweenProperty winAmountTweenProperty = new LongTweenProperty(WIN_AMOUNT_PROPERTY, winAmount, false);
        floatProp.addTweenProperty(winAmountTweenProperty);
        GoTween numericScoreTween = new GoTween(this, 4f, floatProp, t => {});
        
        // Count text update animation
		_winAmountTweenChain.append(_winAmountTextTween);
		_winAmountTweenChain.append(numericScoreTween);
        
        _winAmountTweenChain.play();
      
        
        // The skip handler is attached only once the count starts, one second after
        // runScreenAnimation is called.
        m_CloseButton.OnClick += onFirstCloseClickSkip;
        m_CollectButton.OnClick += onFirstCloseClickSkip;
    }

    private void onFirstCloseClickSkip()
    {
        // Jumps the chain to its end, so the text shows the final amount at once.
        _winAmountTweenChain.complete();
            
        fixOnClickEventsForScreenClose();
    }

    private void fixOnClickEventsForScreenClose()
    {        
        // Removing a handler that is not attached does nothing, so this is valid on both the tap
        // path and the timer path; removing the skip handler first keeps one tap from both
        // skipping and closing.
        m_CloseButton.OnClick -= onFirstCloseClickSkip;
        m_CollectButton.OnClick -= onFirstCloseClickSkip;
        
        m_CloseButton.OnClick += onCloseButtonClick;
        m_CollectButton.OnClick += onCloseButtonClick;

        isFunctionalityEnabled = true;
    }

    private void closeWinScreenAndDestroyObject()
    {
        if (onWinClose != null)
        {
            onWinClose();    
        }
    }
}
