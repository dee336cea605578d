/*
 * Passes damage to any object its particles hit, if that object has an OnDamage receiver.
 */
using System;
using UnityEngine;

[Serializable]
public class particle_damage_player : MonoBehaviour
{
	public GameObject  particle_explosion;
	
	public explosion  explosion_hit;
	
	public float  damage;

	public virtual void OnParticleCollision(GameObject other)
	{
		other.SendMessage("OnDamage", damage, SendMessageOptions.DontRequireReceiver);
	}
}
