/*
 * Stops the player's timer once, and not in survival mode.
 */
using UnityEngine;

public class TriggerTimerStop : MonoBehaviour
{
	bool m_trigerred;

	public void OnDestroyMy()
	{
		if (m_trigerred || GameplaySurvival.s_instance)
			return;
		m_trigerred = true;
		player_controller.s_instance.TimerStop();
	}
}
