/*
 * Runs a timed particle burst. Update starts OnEmitParticle, which switches on the emitter and the
 * optional camera, emits for emit_time, and waits two more seconds. It then switches both off and
 * either deactivates its own object or disables itself. With on_destroy or on_destroy_stop set,
 * the component starts disabled and reacts only to OnDestroyMy. That call either starts the burst
 * or stops emission, gradually through SmoothStop when on_destroy_stop_timer is nonzero.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class particle_emit : MonoBehaviour
{
	public GameObject  particle_camera;
	
	public ParticleEmitter  particle_emitter;
	
	public float  emit_time;
	
	public bool  on_destroy;
	
	public bool  on_destroy_stop;
	
	public float  on_destroy_stop_timer;
	
	public bool  deactivate_self;
	
	private bool  m_emitted;

	public particle_emit()
	{
		emit_time = 1;
		deactivate_self = true;
	}

	public virtual void Start()
	{
		if (on_destroy || on_destroy_stop)
		{
			enabled = false;
		}
	}

	public virtual void Update()
	{
		if (!m_emitted)
		{
			StartCoroutine_Auto(OnEmitParticle());
		}
	}

	public virtual IEnumerator OnEmitParticle()
	{
		// The flag is set before the first yield, so the next Update does not start a second
		// burst.
		m_emitted = true;
		
		if (particle_camera)
		{
			particle_camera.active = true;
		}
		
		particle_emitter.gameObject.active = true;
		particle_emitter.emit = true;
		yield return new WaitForSeconds(emit_time);
		particle_emitter.emit = false;
		// The emitter's object stays active for two seconds after emission stops, before it is
		// switched off.
		yield return new WaitForSeconds(2);
		particle_emitter.gameObject.active = false;
		
		if (particle_camera)
		{
			particle_camera.active = false;
		}
		
		m_emitted = false;
		
		if (deactivate_self)
		{
			gameObject.active = false;
		}
		else
		{
			enabled = false;
		}
	}

	public virtual void OnDestroyMy()
	{
		if (!m_emitted)
		{
			if (on_destroy)
			{
				StartCoroutine_Auto(OnEmitParticle());
			}
			else if (on_destroy_stop)
			{
				if (on_destroy_stop_timer != 0)
				{
					StartCoroutine_Auto(SmoothStop());
				}
				else
				{
					particle_emitter.emit = false;
				}
			}
		}
	}

	public virtual IEnumerator SmoothStop()
	{
		float emit_stop_timer = on_destroy_stop_timer;
		float start_emission = particle_emitter.maxEmission;
		
		while (emit_stop_timer > 0)
		{
			// Emission falls linearly to 0; with a 2-second timer and a starting maximum of 40,
			// both min and max are 20 after 1 second.
			particle_emitter.minEmission = Mathf.Lerp(0, start_emission, emit_stop_timer / on_destroy_stop_timer);
			particle_emitter.maxEmission = particle_emitter.minEmission;
			emit_stop_timer = emit_stop_timer - Time.deltaTime;
			yield return null;
		}
		
		particle_emitter.emit = false;
	}
}
