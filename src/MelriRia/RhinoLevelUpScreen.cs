/*
 * Shows the level-up popup for a new level and its bonus. Construct caches the text components and
 * parent objects, fills in the level and bonus, and hides the new-max-bet part when the new level
 * unlocks no bet. Start wires both buttons to onClose, which closes the Screen and then runs the
 * callback that Construct stored. Construct must run before either display property is set,
 * because their setters write straight to the cached text components.
 */
using UnityEngine;

namespace MelriRia{
/// <summary>
/// A screen that displays when the players moves from a level to the next
/// </summary>
[RequireComponent(typeof(Screen))]
public class RhinoLevelUpScreen: AbstarctLevelUpScreen
{
		// UI members
		public tk2dUIItem screenButton;
		public tk2dUIItem closeButton;
		private ITextComponent levelTextMesh;
		private ITextComponent rewardTextMesh;
		public GameObject levelTextObject;
		public GameObject rewardTextObject;
		public GameObject maxBetObject;
		public GameObject rewardPlaceHolder;
		private GameObject maxBetParentObject;
		private GameObject rewardParentObject;

		public GameObject atmosphereParticleEffect;
		private int displayedLevel;
		private long displayedBonusAmount;
		private bool animationState = false;
		private float timeToWaitBeforeEachAnimation = 0.75f;
		// animation members
		private GoTweenChain shineNumberChain;

		public int displayedLevelProp
		{
			get
			{
				return displayedLevel;
			}
			// The stored value is one below the number shown. Construct passes newLevel - 1, so
			// for newLevel 5 the field holds 4 and the text reads 5.
			set
			{
            	displayedLevel = value;
				levelTextMesh.text = Tools.getNumericFormatString(value + 1);

			}
		}
		
		public long displayedBonusAmountProp
		{
			get
			{
				return displayedBonusAmount;
			}
			set
			{
				rewardTextMesh.text = Tools.getNumericFormatString(value);
				displayedBonusAmount = value;
			}
		}

		private void OnDestroy()
		{
			atmosphereParticleEffect = null;
		}

		private void Start()
		{
			screen = GetComponent<Screen>();
			screenButton.OnClick += onClose;
			closeButton.OnClick += onClose;
		}

		private void onClose()
		{
			// The lambda reads onCloseCallback when the close finishes, so it uses whatever
			// Construct stored last.
			screen.Close(() => onCloseCallback());
		}

		public override void Construct(int newLevel, long bonusAmount, OnClose onCloseCallback)
		{
			// Has to come first, because both property setters below use the text components this
			// fills in.
			initTextAndUIMembers();
			this.newLevel = newLevel;
			this.bonusAmount = bonusAmount;
			this.onCloseCallback = onCloseCallback;
            displayedBonusAmountProp = bonusAmount;
			displayedLevelProp = newLevel - 1;
			if (!LevelComponent.hasBetUnlock(newLevel)) {
				removeNewMaxBetUI ();
			}
		}

		/// <summary>
		/// Hides the whole parent of the max-bet object and moves the reward group onto the
		/// placeholder's position, so the reward takes the freed spot.
		/// </summary>
		private void removeNewMaxBetUI() {
			maxBetParentObject.SetActive (false);
			rewardParentObject.transform.position = rewardPlaceHolder.transform.position;
		}

		private void initTextAndUIMembers() {
			levelTextMesh = (ITextComponent)levelTextObject.GetComponent(typeof(ITextComponent));
			rewardTextMesh = (ITextComponent)rewardTextObject.GetComponent(typeof(ITextComponent));
			maxBetParentObject = maxBetObject.gameObject.transform.parent.gameObject;
			rewardParentObject = rewardTextMesh.gameObject.transform.parent.gameObject;
		}
}
}
