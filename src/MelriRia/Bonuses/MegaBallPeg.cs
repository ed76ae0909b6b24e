/*
 * Reports itself to m_Bonus each time a collider stops touching it.
 */
using UnityEngine;

namespace MelriRia.Bonuses
{
	public class MegaBallPeg : MonoBehaviour
	{

		public MegaBallBonus m_Bonus;

		void OnCollisionExit2D (Collision2D other)
		{
			m_Bonus.onPegCollosion (this);
		}
	}
}
