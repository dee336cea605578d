/*
 * Each particle collision damages the player, whatever object was hit.
 */
using System;
using UnityEngine;

[Serializable]
public class particle_damage_FlameThrower : MonoBehaviour
{
	public float  damage;

	public virtual void OnParticleCollision(GameObject other)
	{
		player_controller.s_instance.OnDamage(damage);
	}
}
