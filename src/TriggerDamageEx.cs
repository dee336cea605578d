/*
 * Damages colliders on layers in layer_mask. It deals damage_enter once on entry and damage_stay
 * repeatedly while the collider stays inside. Each hit can play an explosion at the collider's
 * position and sends OnDamage. A zero amount turns that kind of damage off. While the flag is set,
 * stay damage waits out damage_delay_stay seconds, and OnEnable clears the flag.
 */
using System.Collections;
using UnityEngine;

public class TriggerDamageEx : MonoBehaviour
{
	public float damage_enter;
	public explosion explosion_enter;

	public float damage_stay;
	public explosion explosion_stay;
	public float damage_delay_stay;
	public LayerMask layer_mask = -1;
	bool m_inside_damage_delay;

	public void OnEnable()
	{
		m_inside_damage_delay = false;
	}

	public void OnTriggerStay(Collider other)
	{
		if (damage_stay == 0 || m_inside_damage_delay)
			return;
		// Masking with 31 keeps the shift within 0..31; for example, layer 8 tests bit 256.
		if (((1 << (other.gameObject.layer & 31)) & layer_mask.value) == 0)
			return;
		if (explosion_stay)
			explosion_stay.OnExplosion(other.transform.position);
		other.SendMessage("OnDamage", damage_stay, SendMessageOptions.DontRequireReceiver);
		// A zero delay applies stay damage on every trigger-stay call.
		if (damage_delay_stay != 0)
		{
			m_inside_damage_delay = true;
			StartCoroutine(WaitDamageDelay());
		}
	}

	public IEnumerator WaitDamageDelay()
	{
		m_inside_damage_delay = true;
		yield return new WaitForSeconds(damage_delay_stay);
		m_inside_damage_delay = false;
	}

	public void OnTriggerEnter(Collider other)
	{
		if (damage_enter == 0)
			return;
		if (((1 << (other.gameObject.layer & 31)) & layer_mask.value) == 0)
			return;
		if (explosion_enter)
			explosion_enter.OnExplosion(other.transform.position);
		other.SendMessage("OnDamage", damage_enter, SendMessageOptions.DontRequireReceiver);
	}
}
