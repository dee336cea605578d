using System;
using UnityEngine;

/// <summary>
/// An enemy's health: the receiver of OnDamage. At 0 the enemy dies, is counted and scored, and
/// switches off.
/// </summary>
[Serializable]
public class enemy_health : MonoBehaviour
{
	public float health = 100;
	// Index into globals' statistics of the enemy types.
	public int stats_type = 1;
	public int points = 100;

	public virtual void Start()
	{
		globals.s_stats_spawned[stats_type]++;
	}

	public virtual void OnDamage(float _damage)
	{
		if (health <= 0)
			return;
		health -= _damage;
		if (health > 0)
			return;
		SendMessage("OnDestroyMy", null, SendMessageOptions.DontRequireReceiver);
		globals.s_stats_killed[stats_type]++;
		globals.s_stats_overall_killed[stats_type]++;
		player_controller.s_player_score += points;
		gameObject.active = false;
	}
}
