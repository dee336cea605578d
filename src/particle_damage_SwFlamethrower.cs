/*
 * Sends damage to whatever its particles hit, setting the global weapon type to flame only for the
 * duration of that call.
 */
using System;
using UnityEngine;

[Serializable]
public class particle_damage_SwFlamethrower : MonoBehaviour
{
	public float  damage;

	public virtual void OnParticleCollision(GameObject other)
	{
		globals.s_weapon_type = eStatsWeaponType.SWT_FLAME;
		other.SendMessage("OnDamage", damage, SendMessageOptions.DontRequireReceiver);
		globals.s_weapon_type = eStatsWeaponType.SWT_NONE;
	}
}
