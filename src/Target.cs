/*
 * Adds this object to the global enemy list and tracks up to two bullets and one turret that
 * follow it, so they can be moved off it when it leaves the list. Start checks once a second until
 * the object is closer than activation_distance ahead of the camera's z, then adds it. OnSpawn
 * adds it right away. OnDisable and OnDestroyMy both call RemoveFromEnemyList, which removes it
 * from the list and lets each follower retarget or drop the target.
 */
using System.Collections;
using UnityEngine;

public class Target : MonoBehaviour
{
	public bool on_start_add = true;
	public float activation_distance = 250;
	/// <summary>
	/// -1 means not in the list; any other value is the index AddEnemy returned, which must be
	/// passed back to RemoveEnemy.
	/// </summary>
	int m_enemy_list_ix = -1;
	bullet m_following_bullet;
	bullet m_following_bullet2;
	GameObject m_following_turret;
	Transform m_transform;

	public void Awake()
	{
		m_enemy_list_ix = -1;
		m_following_bullet = null;
		m_following_bullet2 = null;
		m_following_turret = null;
		m_transform = transform;
	}

	public IEnumerator Start()
	{
		if (on_start_add)
			while (true)
			{
				// For example, with the camera at z 100 and a distance of 250, the object is added
				// once its z is below 350.
				if (m_transform.position.z < camera_movement.s_camera_pos.z + activation_distance)
				{
					AddToEnemyList();
					break;
				}
				yield return new WaitForSeconds(1);
			}
	}

	public void OnSpawn()
	{
		AddToEnemyList();
	}

	public void OnDestroyMy()
	{
		// Stops the polling coroutine so it cannot add the object again after removal.
		if (on_start_add)
			StopAllCoroutines();
		RemoveFromEnemyList();
	}

	public void OnDisable()
	{
		RemoveFromEnemyList();
	}

	public void AddToEnemyList()
	{
		if (m_enemy_list_ix != -1)
			return;
		m_enemy_list_ix = globals.s_instance.AddEnemy(gameObject, eActiveEnemyType.AET_ENEMY_OTHER);
		m_following_bullet = null;
		m_following_bullet2 = null;
		m_following_turret = null;
	}

	public void RemoveFromEnemyList()
	{
		if (m_enemy_list_ix != -1)
		{
			globals.s_instance.RemoveEnemy(m_enemy_list_ix);
			m_enemy_list_ix = -1;
		}
		if (m_following_bullet)
		{
			// A follow_next bullet picks a new enemy; other bullets lose their target.
			if (m_following_bullet.follow_next)
				m_following_bullet.AssignEnemyToFollow();
			else
				m_following_bullet.SetEnemyToFollow(null);
			m_following_bullet = null;
		}
		if (m_following_bullet2)
		{
			if (m_following_bullet2.follow_next)
				m_following_bullet2.AssignEnemyToFollow();
			else
				m_following_bullet2.SetEnemyToFollow(null);
			m_following_bullet2 = null;
		}
		if (m_following_turret)
		{
			m_following_turret.SendMessage("ResetEnemyPlane", null, SendMessageOptions.DontRequireReceiver);
			m_following_turret = null;
		}
	}

	// bullet
	public void SetFollowingBullet(bullet _set_following_bullet)
	{
		// If both slots are taken, a third bullet overwrites the second slot.
		if (m_following_bullet)
			m_following_bullet2 = _set_following_bullet;
		else
			m_following_bullet = _set_following_bullet;
	}

	public void ClearFollowingBullet(bullet _clear_following_bullet)
	{
		// Any bullet that does not match the first slot clears the second slot.
		if (m_following_bullet == _clear_following_bullet)
			m_following_bullet = null;
		else
			m_following_bullet2 = null;
	}

	// turret
	public void SetFollowingTurret(GameObject _following_turret)
	{
		m_following_turret = _following_turret;
	}
}
