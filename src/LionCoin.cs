/*
 * Reports only the first 2D collision to onCoinHit, and only after more than 30 Update calls;
 * collisions before then, or with no handler set, are ignored without using up that single report.
 */
using UnityEngine;
using System;

public class LionCoin : MonoBehaviour
{
	#region Events
	public Action<GameObject> onCoinHit;
	#endregion
	#region Private Fields
	private bool hasCollidedOnce;
	private bool canCollide;
	private float canCollideCounter;
	#endregion
	
	void Update ()
	{
		canCollideCounter++;
		
		if (canCollideCounter > 30) {
			canCollide = true;
		}
	}
	
	void OnCollisionEnter2D (Collision2D coll)
	{
		if (onCoinHit != null) {
			if (!hasCollidedOnce && canCollide) {
				hasCollidedOnce = true;
				onCoinHit (coll.gameObject);
			}
		}
	}
}
