using System;
using UnityEngine;

/// <summary>
/// A homing bullet's choice of enemy, kept in step with the enemy's Target.
/// </summary>
[Serializable]
public class bullet : MonoBehaviour
{
	// Whether the bullet takes the next enemy when its own leaves.
	public bool follow_next = true;

	private GameObject m_enemy;

	public virtual void SetEnemyToFollow(GameObject _enemy)
	{
		Target target = m_enemy ? m_enemy.GetComponent<Target>() : null;
		if (target)
			target.ClearFollowingBullet(this);
		m_enemy = _enemy;
		target = m_enemy ? m_enemy.GetComponent<Target>() : null;
		if (target)
			target.SetFollowingBullet(this);
	}

	/// <summary>
	/// Follows the nearest enemy of the active list, or none.
	/// </summary>
	public virtual void AssignEnemyToFollow()
	{
		SetEnemyToFollow(globals.s_instance ? globals.s_instance.FindNearestEnemy(transform.position) : null);
	}
}
