/*
 * At Start, advances the emitter by simulation_time steps of one second each, so the effect begins
 * as if it had already been running.
 */
using System;
using UnityEngine;

[Serializable]
public class particle_simulate : MonoBehaviour
{
	public int  simulation_time;
	
	private ParticleEmitter  m_emitter;

	public particle_simulate()
	{
		simulation_time = 1;
	}

	public virtual void Start()
	{
		m_emitter = GetComponent<ParticleEmitter>();
		
		if (simulation_time != 0 && m_emitter)
		{
			for (int n = 0; n < simulation_time; n = checked(n + 1))
			{
				m_emitter.Simulate(1);
			}
		}
	}
}
