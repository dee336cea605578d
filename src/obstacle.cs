/*
 * Stores a take_health amount, 50 by default; its Unity message handlers have empty bodies.
 */
using System;
using UnityEngine;

[Serializable]
public class obstacle : MonoBehaviour
{
	public float  take_health;
	
	private bool  collided;

	public obstacle()
	{
		take_health = 50;
	}

	public virtual void Start()
	{
		collided = false;
	}

	public virtual void OnDestroyMy()
	{
	}

	public virtual void OnTriggerEnter(Collider other)
	{
	}
}
