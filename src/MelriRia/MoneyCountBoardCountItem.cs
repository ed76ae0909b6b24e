/*
 * Represents one board slot that shows a drawn amount, can be struck out with a red line, and can
 * pulse its text to mark itself as next; Awake blanks the text and hides the line.
 */
using UnityEngine;

namespace MelriRia
{
    public class MoneyCountBoardCountItem : MonoBehaviour
    {

        public GameObject m_amountTextObject;
        public GameObject m_redLine;

        private ITextComponent iTextComponentAmountTextObject;

        void Awake()
        {
            iTextComponentAmountTextObject = (ITextComponent)m_amountTextObject.GetComponent(typeof(ITextComponent));
            iTextComponentAmountTextObject.text = string.Empty;
            m_redLine.SetActive(false);
        }

        public void SetAmountText(int amount)
        {
            iTextComponentAmountTextObject.text = amount.ToString();
        }

        public void DrawRedLine()
        {
            m_redLine.SetActive(true);
        }

        public void PlayScaleAnimation()
        {
            GoTweenChain tweenChain = new GoTweenChain();

            // Two pulses, each shrinking to 0.85 over 0.25 s and back, so the chain lasts one
            // second.
            for (int i = 0; i < 2; i++)
            {
                tweenChain.append(
                    m_amountTextObject.transform.scaleTo(0.25f, new Vector3(0.85f, 0.85f, 1))
                );

                tweenChain.append(
                    m_amountTextObject.transform.scaleTo(0.25f, Vector3.one)
                );
            }

            tweenChain.play();
        }
    }
}
