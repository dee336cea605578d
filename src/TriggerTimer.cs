/*
 * Starts the player's timer once, and not in survival mode.
 */
using UnityEngine;

public class TriggerTimer : MonoBehaviour
{
	public int timer_min = 4;
	public int timer_sec;
	bool m_trigerred;

	public void OnTriggerEnterMy()
	{
		if (m_trigerred || GameplaySurvival.s_instance)
			return;
		m_trigerred = true;
		// The defaults give 4*60+0 = 240 seconds.
		player_controller.s_instance.TimerStart(checked(timer_min * 60 + timer_sec));
	}
}
