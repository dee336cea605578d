/*
 * Damages the player when this object's particles come within 7 units of the player position
 * (squared distance under 49). It deactivates the object once the emitter has no particles left.
 * Damage and the hit effect are applied at most once per frame. Every particle within range has
 * its energy set to 0.
 */
using System;
using UnityEngine;

[Serializable]
public class particle_damage : MonoBehaviour
{
	public GameObject  particle_explosion;
	
	public explosion  explosion_hit;
	
	public float  damage;

	private ParticleEmitter  m_particle_emitter;

	public virtual void Awake()
	{
		m_particle_emitter = GetComponent<ParticleEmitter>();
		Destroy(gameObject.GetComponent("WorldParticleCollider"));
	}

	public virtual void LateUpdate()
	{
		// Frames with no elapsed time, such as while paused, are skipped.
		if (Time.deltaTime == 0)
		{
			return;
		}
		
		bool hit = false;
		Particle[] particles = m_particle_emitter.particles;
		
		if (UnityScript.Lang.Extensions.get_length(particles) == 0)
		{
			gameObject.active = false;
		}
		else
		{
			for (int n = 0; n < UnityScript.Lang.Extensions.get_length(particles); n = checked(n + 1))
			{
				if (!((player_controller.s_player_pos - particles[n].position).sqrMagnitude >= 49))
				{
					if (!hit)
					{
						hit = true;
						player_controller.s_instance.OnDamage(damage);
						
						if (explosion_hit)
						{
							explosion_hit.OnExplosion(player_controller.s_player_pos);
						}
					}
					
					particles[n].energy = 0;
				}
			}
			
			if (hit)
			{
				// Particles are written back only after a hit, because only then have any energies
				// changed.
				m_particle_emitter.particles = particles;
			}
			
			particles = null;
		}
	}
}
