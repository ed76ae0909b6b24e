/*
 * Sets up a flying sack screen with a closing callback, a starting coin amount with bet, and a
 * target position, then starts its movement.
 */
using UnityEngine;

namespace MelriRia
{
	public interface IFlyingSackScreen
	{
		void setOnClosedAction(System.Action<long, bool> action);

		void setInitialCoinAmount(long winAmount, int totalBet);

		void informAboutCoinTargetPosition(Vector3 targetPosition);

		void StartMoving();
	}
}
