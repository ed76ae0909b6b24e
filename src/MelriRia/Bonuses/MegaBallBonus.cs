/*
 * Runs a skill bonus in which a swinging cannon fires a ball through a grid of pegs toward
 * shuffled chests. Start builds the pegs, shuffles chest positions, spawns the hidden ball and
 * opens the first round. A click in USER_INPUT spends a round, fires the ball and switches to
 * BALL_DROP. Pegs the ball leaves are hidden and reported here. A chest hit or a fall below y 0
 * ends the round through startRound, which restores the pegs or, at zero rounds, finishes and
 * reports the score to the callback given in StartBonus.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

namespace MelriRia.Bonuses
{
	public class MegaBallBonus : AbstractBonus
	{
		#region Enums
		public enum MegaBallStage
		{
			BALL_DROP,
			USER_INPUT,
			NONE
		}
		#endregion
		#region Public Fields
		[Header ("Game Prefabs:")]
		public GameObject
			m_BallObject;
		public GameObject
			m_PegObject;
		[Header ("Game Active Objects:")]
		public GameObject
			m_CanonObject;
		public GameObject
			m_PegsContainerObject;
		public GameObject
			m_BallSpawnAnchorObject;
		public GameObject
			m_ScoreTextObject;
		public GameObject
			m_RoundsTextObject;
		public GameObject
			m_UIObject;
		[Header ("Bonus Properties:")]
		public uint
			m_StartingRounds = 3;
		public float
			m_CanonRotationSpeed = 250f;
		public float
			m_CanonRotationRange = 160f;
		[Header ("Sounds:")]
		public AudioClip
			m_PegHit;
		public AudioClip
			m_CanonShot;
		public AudioClip
			m_ChestHit;
		#endregion
		#region Properties
		public int m_Score {
			get { return score; }
			set { scoreText.text = value.ToString (); score = value; }
		}
		public int m_Rounds {
			get { return rounds; }
			set { roundsText.text = value.ToString (); rounds = value; }
		}
		#endregion
		#region Private Fields
		private Action<int> onBonusEnd;
		private List<GameObject> pegsList;
		private GameObject ballObject;
		private Vector3 canonEulerAngles = Vector3.zero;
		private ITextComponent scoreText;
		private ITextComponent roundsText;
		private MegaBallStage gameStage;
		private int score;
		private int rounds;
		private Screen MyScreen;
		private uint pegHitCounter;
		#endregion

		#region Unity Callbacks
		void Awake ()
		{
			scoreText = m_ScoreTextObject.GetComponent<ITextComponent> ();
			roundsText = m_RoundsTextObject.GetComponent<ITextComponent> ();

			MyScreen = GetComponent<Screen>();
			
			tk2dUIItem UIItem = m_UIObject.GetComponent<tk2dUIItem>();
			UIItem.OnDown += onUserClick;


		}

		void Start ()
		{
			gameStage = MegaBallStage.USER_INPUT;

			buildPegs ();
			randomizeChests ();

			ballObject = Instantiate (m_BallObject);
			ballObject.SetActive (false);
			ballObject.transform.position = m_BallSpawnAnchorObject.transform.position;
			ballObject.transform.SetParent (this.transform, true);

			m_Score = 0;
			m_Rounds = (int)m_StartingRounds;

			startRound ();

		}

		void Update ()
		{
			if (gameStage == MegaBallStage.USER_INPUT) {
				// Triangle wave sweeping the cannon between plus and minus half the range: with
				// speed 250 and range 160, t*250 mod 320 minus 160, made absolute, lies in 0..160,
				// so z runs from 80 down to -80 and back every 1.28 s.
				canonEulerAngles.z = Math.Abs (Time.time * m_CanonRotationSpeed % (m_CanonRotationRange * 2) - m_CanonRotationRange) - m_CanonRotationRange*0.5f;
				m_CanonObject.transform.eulerAngles = canonEulerAngles;
			}
			
			// A dropping ball that falls below y 0 without reaching a chest ends its round, as a
			// chest hit does.
			if (gameStage == MegaBallStage.BALL_DROP && ballObject.transform.position.y < 0) {
				startRound ();
			}
		}
		#endregion
		#region Callbacks
		public void onUserClick ()
		{
			if (gameStage == MegaBallStage.USER_INPUT) {
				m_Rounds--;

				ballObject.SetActive (true);

				// Fires along the line from the cannon to the spawn anchor, with a speed ten times
				// that distance, so the cannon's current rotation sets the aim.
				Vector3 toShootForce = m_BallSpawnAnchorObject.transform.position - m_CanonObject.transform.position;

				ballObject.transform.position = m_BallSpawnAnchorObject.transform.position;
				ballObject.GetComponent<Rigidbody2D> ().velocity = new Vector2 (toShootForce.x * 10, toShootForce.y * 10);

				gameStage = MegaBallStage.BALL_DROP;

				SoundManager.sharedManager().playEffectFromClip(m_CanonShot);
			}
		}

		public void onPegCollosion (MegaBallPeg peg)
		{
			// Pitch rises 0.05 per peg hit this round, so the fourth hit plays at 1.15; startRound
			// resets the count.
			SoundManager.sharedManager().playEffectFromClip(m_PegHit,1f+pegHitCounter*0.05f);

			peg.gameObject.SetActive (false);
			pegHitCounter++;
		}

		public void onChestEnter (MegaBallChest chest)
		{
			SoundManager.sharedManager().playEffectFromClip(m_ChestHit);
			m_Score += chest.m_ScoreValue;
			// A chest can grant rounds as well as score, extending the game before startRound
			// checks for zero.
			m_Rounds += chest.m_RoundsValue;

			chest.playWin ();
			startRound ();
		}
		#endregion

		#region Public Methods
		public override void StartBonus (int scoreAmount, Action<int> onBonusEnd)
		{
			this.onBonusEnd = onBonusEnd;
		}

		public override BonusType getBonusType ()
		{
			return BonusType.SKILL;
		}
		#endregion

		#region Private Methods
		void startRound ()
		{
			ballObject.SetActive (false);
		
			// Rounds are spent when firing, so zero here means the last ball has finished.
			if (m_Rounds == 0) {
				finishBonus();
				return;
			}
			
			pegHitCounter = 0;
			foreach (GameObject peg_ in pegsList) {
				peg_.SetActive (true);
			}

			gameStage = MegaBallStage.USER_INPUT;
		}

		void buildPegs ()
		{
			float screenWidth = 1024;
			int rowSize = 13;
			int columnSize = 8;
			pegsList = new List<GameObject> (rowSize * columnSize);

			float pegWidth = screenWidth / (rowSize + 1);
			for (int j =0; j<columnSize; j++) {
				for (int i = 0; i < rowSize; i++) {
					// 1024/14 gives pegWidth about 73.1; peg (0,0) sits at x -512 + 54.9 = -457.1,
					// odd rows shift half a width right, and rows rise by half a width, giving 104
					// staggered pegs placed locally in the container.
					GameObject peg = Instantiate (m_PegObject, new Vector3 (-screenWidth * 0.5f + pegWidth * i + j % 2 * pegWidth * 0.5f + pegWidth * 0.75f, pegWidth * 0.5f * j, -1f), new Quaternion ()) as GameObject;
					peg.GetComponent<MegaBallPeg> ().m_Bonus = this;
					peg.transform.SetParent (m_PegsContainerObject.transform, false);

					pegsList.Add (peg);
				}
			}
		}

		void randomizeChests ()
		{
			MegaBallChest[] chestsArr = GetComponentsInChildren<MegaBallChest>();
			List<MegaBallChest> chestsList = new List<MegaBallChest> (chestsArr);
			Stack<Vector3> positions = new Stack<Vector3> (chestsList.Count);

			// Pulling chests in random order onto a stack, then popping one position per chest,
			// gives every chest a distinct original position in shuffled order.
			while (chestsList.Count > 0) {
				int index = UnityEngine.Random.Range (0, chestsList.Count);
				MegaBallChest rndChest = chestsList [index];
				chestsList.RemoveAt (index);

				positions.Push (rndChest.transform.localPosition);
			}
			
			foreach (MegaBallChest chest in chestsArr) {
				chest.transform.localPosition = positions.Pop ();
			}
		}

		void finishBonus ()
		{
			// NONE stops further clicks and fall checks during the two-second wait before the
			// score is reported.
			this.gameStage = MegaBallStage.NONE;
			StartCoroutine (finishRoutine ());
		}

		IEnumerator finishRoutine ()
		{
			yield return new WaitForSeconds (2);

			onBonusEnd (m_Score);

			MyScreen.Close(()=> {});
		}
		#endregion

	}
}
