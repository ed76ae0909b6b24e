/*
 * Models one swinging chest hung on a rope. Start gives the chest's Rigidbody2D a random sideways
 * velocity, and a coroutine pushes it further in its current direction every 3 s until the chest
 * is opened. A looping fade on a glow sprite highlights the rope and is started and stopped by the
 * bonus controller. IsRopeBetweenVectors is the swipe hit test, and OpenChestAnimation runs the
 * timed cut, fall, open and coin sequence before its callback.
 */
using System;
using System.Collections;
using UnityEngine;

namespace MelriRia
{
	public class CutTheRopeChestItem : MonoBehaviour
	{
		//Chest
		public tk2dSpriteAnimator m_Chest;
		float chestY;
		
		//Rope
		public GameObject m_Rope;
		public AudioClip m_ChestFallSound;
		
		public float m_addForceRange = 50f;
		
		public float m_startVelocity = 50f;
		
		public GameObject m_coinsParticle;
		
		public Vector3 ChestPosition { get { return m_Chest.transform.position; } }
		
		private float delayAfterCut = 1f;

		private float delayAfterOpenFall = 1.5f;

		public SpriteRenderer m_ropeNormalStateSpriteRenderer;
		public SpriteRenderer m_ropeGlowSpriteRenderer;
		#region Unity events.
		
		Rigidbody2D rb;

		IEnumerator ropeGlowCoroutine;
		bool isRopeGlowFlowActive = false;
		GoTweenFlow ropeGlowFlow;
		void Awake(){
			ropeGlowFlow = new GoTweenFlow ();
		}
		void Start()
		{
			// Forces the normal rope sprite to full alpha (a + (1 - a) = 1) and the glow sprite to
			// zero alpha, whatever the inspector values were.
			m_ropeNormalStateSpriteRenderer.color += new Color (0, 0, 0, -m_ropeNormalStateSpriteRenderer.color.a+1);
			m_ropeGlowSpriteRenderer.color -=  new Color (0, 0, 0, m_ropeGlowSpriteRenderer.color.a);
			m_coinsParticle.SetActive(false);

			// The chest's starting height is the reference for swipe tests and is not updated as
			// the chest moves.
			chestY = m_Chest.transform.position.y;
			rb = m_Chest.gameObject.GetComponent<Rigidbody2D>();
	
			rb.velocity = new Vector2( UnityEngine.Random.Range(-m_startVelocity, m_startVelocity), 0 );
	
			StartCoroutine (addForceCoroutine());

			StartRopeGlowAnimation();
			
		}

		public void StartRopeGlowAnimation(){
			ropeGlowCoroutine = playRopeGlowAnimationCoroutine();
			StartCoroutine (ropeGlowCoroutine);
		}

		IEnumerator playRopeGlowAnimationCoroutine(){

			ropeGlowFlow.autoRemoveOnComplete=false;
			ropeGlowFlow.insert (0, m_ropeGlowSpriteRenderer.Fade (2, 1));
			ropeGlowFlow.insert (2, m_ropeGlowSpriteRenderer.Fade (2, 0));
			ropeGlowFlow.play ();
			// Replays the 4 s flow (2 s fade in, 2 s fade out) from its start every 4 s until the
			// coroutine is stopped.
			while (!isRopeGlowFlowActive) {
			yield return new WaitForSeconds (4);
				ropeGlowFlow.goToAndPlay(0,true);
			}


		}

		public void StopRopeGlowAnimation(){
			isRopeGlowFlowActive = false;
			if(ropeGlowCoroutine != null){
				StopCoroutine(ropeGlowCoroutine);
			}
			// Completing before destroying leaves the glow tween at its end state; the alpha is
			// then zeroed explicitly.
			ropeGlowFlow.complete();
			ropeGlowFlow.destroy();
			m_ropeGlowSpriteRenderer.color -=  new Color (0, 0, 0, m_ropeGlowSpriteRenderer.color.a);
		}
		
		#endregion
		public bool IsRopeBetweenVectors(Vector3 start, Vector3 end){
			
			bool result = false;
			
			// A swipe counts only if at least one endpoint is at or above the chest's starting y
			// and the two x values lie on opposite sides of the rope's x or on it. Example: with
			// the rope at x=0 and chestY=-100, a swipe from (-50,20) to (30,-200) hits, while one
			// from (10,20) to (30,20) does not.
			if(start.y >= chestY || end.y >= chestY){
				
				// Прямое направление 
				if(start.x <= m_Rope.transform.position.x){
					if(end.x >= m_Rope.transform.position.x){
						result = true;
					}
				}
				
				// Обратное направление 
				if(end.x <= m_Rope.transform.position.x){
					if(start.x >= m_Rope.transform.position.x){
						result = true;
					}
				}
			}
			
			return result;
		}
		
		private bool isActive = true;
		
		public void OpenChestAnimation(Action onComplete){
			
			isActive = false;
			
			StartCoroutine( openChestCoroutine( onComplete ) );
		}
		
		IEnumerator addForceCoroutine(){
			
			while(isActive){
				
				// The impulse goes the way the chest is already moving, so the swing keeps its
				// direction; zero velocity counts as leftward.
				if(rb.velocity.x > 0){
					rb.AddForce(new Vector2(UnityEngine.Random.Range(0, m_addForceRange), 0), ForceMode2D.Impulse);
				}else{
					rb.AddForce(new Vector2(UnityEngine.Random.Range(-m_addForceRange, 0), 0), ForceMode2D.Impulse);
				}
				
				yield return new WaitForSeconds(3f);
			}
		}   
		
		/// <summary>
		/// Timeline: the hinge turns off and the rope fades over 0.5 s, then the fall sound plays.
		/// One second later the rope is hidden and the chest animation plays, and 1.5 s after that
		/// the coins show and onComplete runs, about 3 s in total.
		/// </summary>
		IEnumerator openChestCoroutine(Action onComplete){
			
			m_Rope.GetComponent<HingeJoint2D>().enabled = false;
			Go.addTween(m_ropeNormalStateSpriteRenderer.Fade(0.5f,0));
			yield return new WaitForSeconds(0.5f);
			
			SoundManager.sharedManager().playEffect(m_ChestFallSound); 
			
			yield return new WaitForSeconds(delayAfterCut);
			
			m_Rope.SetActive(false);
			
			m_Chest.Play();
			
			yield return new WaitForSeconds(delayAfterOpenFall);
			
			m_coinsParticle.SetActive(true);
			
			if(onComplete != null){
				onComplete();
			}
		}   
	}
}
