/*
 * Shows a free spins count at a position, animates added spins, and reports whether the spin
 * button should hide.
 */
using UnityEngine;

namespace MelriRia
{
	public interface IFreeSpinsContainer
	{
		void setFreeSpins(int freeSpins);

		void setPosition(Vector3 position);

		void playAddedFreeSpinsAnimation(int freeSpins, string machineTag);

		bool shouldHideSpinButton {get;}
	}
}
