/*
 * Represents one reward chest: any trigger entry reports it to m_Bonus, and its child particles
 * stay stopped from Start until playWin restarts them from time zero.
 */
using UnityEngine;
using MelriRia.Bonuses;

namespace MelriRia.Bonuses
{
	public class MegaBallChest : MonoBehaviour
	{

		public MegaBallBonus m_Bonus;
		public int m_ScoreValue;
		public int m_RoundsValue;
		private ParticleSystem particles;

		void Awake ()
		{
			particles = GetComponentInChildren<ParticleSystem>();
		}

		void Start ()
		{
			particles.Stop ();
			particles.Clear ();
			particles.time = 0;
		}

		void Update ()
		{
		
		}

		void OnTriggerEnter2D (Collider2D other)
		{
			m_Bonus.onChestEnter(this);
		}

		public void playWin ()
		{
			particles.Stop ();
			particles.Clear ();
			particles.time = 0;
			particles.Play ();
		}
	}
}
