/*
 * Forwards each 2D collision's other object to onCoinHit when a handler is set.
 */
using UnityEngine;
using MelriRia;
using System;

public class Jar : MonoBehaviour
{
	#region Events
	public Action<GameObject> onCoinHit;
	#endregion
	
	void Update ()
	{
	
	}
	
	void OnCollisionEnter2D (Collision2D coll)
	{
		if (onCoinHit != null) {
			onCoinHit (coll.gameObject);
		}
	}
}
