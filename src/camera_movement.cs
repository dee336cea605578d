using System;
using UnityEngine;

/// <summary>
/// The level's camera: flies forward along z, fires the triggers it passes, and wins the mission at
/// the end of the level.
/// </summary>
[Serializable]
public class camera_movement : MonoBehaviour
{
	public Texture hint_texture;
	public float speed = 50;
	public float level_length = 6500;
	public GameObject[] triggers = new GameObject[0];

	public static camera_movement s_instance;
	public static Vector3 s_camera_pos;

	private bool[] m_triggered;
	private bool m_mission_won;

	public virtual void Awake()
	{
		s_instance = this;
		player_controller.cam_start_position = transform.position;
		s_camera_pos = transform.position;
		m_triggered = new bool[triggers.Length];
	}

	public virtual void Update()
	{
		// Nothing moves while the world is paused; a jump made meanwhile is swept on Resume.
		if (Time.deltaTime == 0)
			return;
		transform.position = transform.position + new Vector3(0, 0, speed * Time.deltaTime);
		s_camera_pos = transform.position;
		SeekTriggers();
		if (!m_mission_won && s_camera_pos.z - player_controller.cam_start_position.z >= level_length)
		{
			m_mission_won = true;
			player_controller.s_instance.OnMissionWon();
		}
	}

	/// <summary>
	/// Sends OnTriggerEnterMy once to each trigger that the camera has reached.
	/// </summary>
	public virtual void SeekTriggers()
	{
		for (int n = 0; n < triggers.Length; ++n)
		{
			if (!m_triggered[n] && triggers[n] && triggers[n].transform.position.z <= s_camera_pos.z)
			{
				m_triggered[n] = true;
				triggers[n].SendMessage("OnTriggerEnterMy", null, SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	public virtual void SetDebugPos(float _pos)
	{
		transform.position = player_controller.cam_start_position + new Vector3(0, 0, _pos);
		s_camera_pos = transform.position;
	}
}
