/*
 * Runs a bonus in which a counting machine draws random win amounts onto a row of board items,
 * letting the player take the latest amount or draw again until every item is filled. Awake
 * disables both buttons and shows the instructions; closing them starts the music and, after
 * START_BONUS_DELAY, the first draw through onTryAgain. Each draw tweens the amount and grows the
 * money pile, then PlayAmountScaleAnimation records it on the next board item and either
 * re-enables the buttons or, when no items remain, takes the money automatically. Taking plays a
 * zoom and sounds, closes the screen and reports endWinAmount.
 */
using A;
using System;
using System.Collections;
using UnityEngine;

namespace MelriRia.Bonuses
{
    public class MoneyCountBonusController : AbstractBonus
    {
        public tk2dUIItem m_TakeWinButton;
        public tk2dUIItem m_TryAgainButton;
        public tk2dUIItem m_GoButton;

        public GameObject m_TakeWinDisableState;
        public GameObject m_TryAgainDisableState;
        public GameObject m_Instructions;

        public GameObject m_ScoreAmountTextObject;
        public GameObject m_DarkenPanel;
        public GameObject m_Machine;

        public AudioClip m_BackgroundSound;
        public AudioClip m_CounterdSound;
        public AudioClip m_CountEndSound;

        public tk2dSpriteAnimator m_countAnimation;

        public tk2dSprite m_moneyPileSprite;

        public MoneyCountBoardCountItem[] m_moneyCountBoardCountItems;

        public int MIN_WIN_AMOUNT = 250;
        public int MAX_WIN_AMOUNT = 600;

        public float END_BONUS_DELAY = 3.0f;
        public float START_BONUS_DELAY = 1.0f;

        public string[] BILLS_PILE_SPRITE_NAMES;

        /// <summary>
        /// Index of the next board item to fill and count of draws made; compared with
        /// maxPosibleTries, which Awake sets to the board item count.
        /// </summary>
        private int itemsDrown;
        private int maxPosibleTries;

        private int endWinAmount;
        private int _winAmount;
        public int winAmount
        {
            get
            {
                return _winAmount;
            }
            set
            {
                _winAmount = value;
                iTextComponenetScoreAmountTextObject.text = value.ToString();
            }
        }


        private ITextComponent iTextComponenetScoreAmountTextObject;
        private Action<int> onBonusEnd;
        private Screen MyScreen;

        void Awake()
        {
            m_DarkenPanel.SetActive(false);

            iTextComponenetScoreAmountTextObject = (ITextComponent)m_ScoreAmountTextObject.GetComponent(typeof(ITextComponent));

            setUIEnableStatus(false);

            m_Instructions.SetActive(true);

            m_TakeWinButton.OnClick += onTakeMoney;
            m_TryAgainButton.OnClick += onTryAgain;
            m_GoButton.OnClick += closeInstructions;

            MyScreen = GetComponent<Screen>();

            maxPosibleTries = m_moneyCountBoardCountItems.Length;
        }

        public override void StartBonus(int scoreAmount, Action<int> onBonusEnd)
        {
            // Holds the passed amount only until the first draw overwrites it with a random value.
            endWinAmount = scoreAmount;
            this.onBonusEnd = onBonusEnd;
        }

        private void onTakeMoney()
        {
            setUIEnableStatus(false);

            playTakeMoneyAnimation();
        }

        private void onTryAgain()
        {
            setUIEnableStatus(false);

            // Stops any draw once every board item holds an amount.
            if (itemsDrown < maxPosibleTries)
            {
                iTextComponenetScoreAmountTextObject.text = j.xw(26102);

                m_moneyPileSprite.SetSprite(BILLS_PILE_SPRITE_NAMES[0]);

                // Int Range excludes its upper bound, so the defaults give 250 to 599.
                endWinAmount = UnityEngine.Random.Range(MIN_WIN_AMOUNT, MAX_WIN_AMOUNT);

                playMachineAnimation(endWinAmount);

                // Strikes out the previous draw's amount; skipped on the first draw, when no item
                // is filled yet.
                if (itemsDrown > 0)
                    m_moneyCountBoardCountItems[itemsDrown - 1].DrawRedLine();
            }
        }

        private void playTakeMoneyAnimation()
        {
            StartCoroutine(TakeMoneyCoroutine(() =>
            {
                // Runs after the zoom and END_BONUS_DELAY; the reported endWinAmount is the last
                // drawn amount.
                SoundManager.sharedManager().crossInSpinSound();
                MyScreen.Close();
                onBonusEnd(endWinAmount);
            }));
        }

        private void playMachineAnimation(int amount)
        {
            // Bigger amounts get more loops: 420 falls under 500, giving 4 loops, a 2.8 s tween
            // and pile sprites 1 to 4, so BILLS_PILE_SPRITE_NAMES needs six entries.
            if (amount < 300)
            {
                StartCoroutine(playMachineAnimationWithPile(1, PlayAmountScaleAnimation));
            }
            else if (amount < 350)
            {
                StartCoroutine(playMachineAnimationWithPile(2, PlayAmountScaleAnimation));
            }
            else if (amount < 400)
            {
                StartCoroutine(playMachineAnimationWithPile(3, PlayAmountScaleAnimation));
            }
            else if (amount < 500)
            {
                StartCoroutine(playMachineAnimationWithPile(4, PlayAmountScaleAnimation));
            }
            else
            {
                StartCoroutine(playMachineAnimationWithPile(5, PlayAmountScaleAnimation));
            }
        }

        IEnumerator playMachineAnimationWithPile(int numOfLoops, Action onComplete)
        {
            GoTweenConfig config = new GoTweenConfig();

            // Sets the backing field directly, which bypasses the setter and leaves the displayed
            // text unchanged.
            _winAmount = 0;
            var intProperty = new IntTweenProperty(j.xw(60377), endWinAmount);
            config.addTweenProperty(intProperty);
            config.setEaseType(GoEaseType.QuadOut);

            GoTween tween = new GoTween(this, numOfLoops * 0.7f, config, tween_ =>
            {
            });

            AudioSource src = SoundManager.sharedManager().PlayEffectLooped(m_CounterdSound);

            Go.addTween(tween);

            // Each loop replays the count animation and after 0.6 s shows the next larger pile
            // sprite.
            for (int i = 0; i < numOfLoops; i++)
            {
                m_countAnimation.PlayFrom(0);

                yield return new WaitForSeconds(0.6f);

                m_moneyPileSprite.SetSprite(BILLS_PILE_SPRITE_NAMES[i + 1]);
            }

            SoundManager.sharedManager().StopEffectLooped(src);

            // Writes endWinAmount to the display once the loops finish, then hands off to the
            // completion callback.
            iTextComponenetScoreAmountTextObject.text = endWinAmount.ToString();

            onComplete();
        }

        IEnumerator TakeMoneyCoroutine(Action onComplete)
        {
            yield return new WaitForSeconds(0.5f);

            m_DarkenPanel.SetActive(true);

            GoTweenFlow tweenFlow = new GoTweenFlow();

            tweenFlow.insert(0, m_Machine.transform.scaleTo(1f, new Vector3(1.5f, 1.5f, 1)));
            // Over one second the machine scales to 1.5 and moves to local x,y 0, keeping its
            // world z.
            tweenFlow.insert(0, m_Machine.transform.localPositionTo(1, new Vector3(0, 0, m_Machine.transform.position.z)));

            tweenFlow.play();

            SoundManager.sharedManager().playEffect(m_CountEndSound);

            yield return new WaitForSeconds(0.25f);

            SoundManager.sharedManager().playEffect(m_CountEndSound);

            yield return new WaitForSeconds(0.25f);

            SoundManager.sharedManager().playEffect(m_CountEndSound);
            yield return new WaitForSeconds(END_BONUS_DELAY);

            onComplete();
        }

        void PlayAmountScaleAnimation()
        {
            SoundManager.sharedManager().playEffect(m_CountEndSound);

            // Records this draw on the current item, then advances the index; after the last item
            // is filled the player can no longer draw again and the win is taken automatically.
            m_moneyCountBoardCountItems[itemsDrown].SetAmountText(endWinAmount);

            itemsDrown++;

            if (maxPosibleTries != itemsDrown)
            {
                setUIEnableStatus(true);

                // Pulses the item that the next draw will fill.
                m_moneyCountBoardCountItems[itemsDrown].PlayScaleAnimation();
            }
            else
            {
                playTakeMoneyAnimation();
            }
        }

        private void closeInstructions()
        {
            m_Instructions.SetActive(false);

            StartCoroutine(tryTakeMoney());
        }

        IEnumerator tryTakeMoney()
        {
            SoundManager.sharedManager().crossInBackgroundMusic(m_BackgroundSound);

            yield return new WaitForSeconds(START_BONUS_DELAY);

            onTryAgain();
        }

        /// <summary>
        /// Each disabled-state object is shown while its button is disabled and hidden while it is
        /// enabled.
        /// </summary>
        void setTakeMoneyButtonState(bool status)
        {
            m_TakeWinButton.enabled = status;

            m_TakeWinDisableState.SetActive(!status);
        }

        void setTryAgainButtonState(bool status)
        {
            m_TryAgainButton.enabled = status;

            m_TryAgainDisableState.SetActive(!status);
        }

        void setUIEnableStatus(bool status)
        {
            setTakeMoneyButtonState(status);
            setTryAgainButtonState(status);
        }

    }
}
