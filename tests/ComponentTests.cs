/*
 * Tests of the per-object scripts on a mission level. Each test starts level 5 and lets game time
 * pass with Play. It plays the physics engine's part by calling trigger, collision and message
 * handlers directly, then checks health, scores, timers on screen, particles and mesh heights.
 * TestTurret and TestWeaponProbe are receivers that record what the scripts send them. Enemy
 * builds a bare enemy at a given z with a collider, health and a Target that the test itself adds
 * to the enemy list, and Following reads a bullet's private target, so a test can watch targets
 * change as enemies come and go.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>A turret that counts the resets its enemy sends.</summary>
public class TestTurret : MonoBehaviour
{
	/// <summary>
	/// Counts ResetEnemyPlane calls; the first test expects exactly one after the enemy this turret
	/// follows is destroyed.
	/// </summary>
	public int resets;

	public void ResetEnemyPlane()
	{
		resets++;
	}
}

/// <summary>A receiver of OnDamage that notes the weapon type it was hit with.</summary>
public class TestWeaponProbe : MonoBehaviour
{
	public float damage;
	public eStatsWeaponType weapon_type;

	public void OnDamage(float _damage)
	{
		// Damage adds up over hits, so hits of 5 and then 11 read 16.
		damage += _damage;
		// The weapon type is read from the global at the moment of the hit, which shows what the
		// sender had set while sending; the global itself is checked afterwards to be back at
		// SWT_NONE.
		weapon_type = globals.s_weapon_type;
	}
}

/// <summary>
/// The in-level components on a mission level's objects; the tests play the physics' part.
/// </summary>
public class ComponentTests : GameTest
{
	private static GameObject Enemy(string _name, float _z)
	{
		GameObject enemy = new GameObject(_name);
		enemy.transform.position = new Vector3(0, 0, _z);
		enemy.AddComponent<Collider>();
		enemy.AddComponent<enemy_health>();
		// With on_start_add off, the enemy joins the enemy list through the OnSpawn messages a
		// test sends rather than on its own.
		enemy.AddComponent<Target>().on_start_add = false;
		return enemy;
	}

	private static GameObject Following(bullet _bullet)
	{
		// Reads the bullet's private target by reflection; if m_enemy is renamed, GetField gives
		// null and the call throws NullReferenceException.
		return (GameObject)typeof(bullet).GetField("m_enemy", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(_bullet);
	}

	[Fact]
	public void ATargetJoinsTheEnemiesOnceWhenNearAndLeavingHandsItsFollowersOn()
	{
		Start("--level", "5");
		GameObject level_enemy = GameObject.Find("Enemy");
		// The level's own enemy is not in the list at 2.5 seconds but is after 4 seconds in all,
		// so it joins between those times.
		Play("wait 2.5");
		Assert.Null(globals.s_instance.FindNearestEnemy(Vector3.zero));
		Play("wait 1.5");
		Assert.Same(level_enemy, globals.s_instance.FindNearestEnemy(Vector3.zero));
		GameObject near = Enemy("Near", 100);
		GameObject far = Enemy("Far", 900);
		near.SendMessage("OnSpawn");
		// A second OnSpawn for the same enemy must not add it twice: the single OnDestroyMy below
		// is enough to leave Near out of the nearest search at its own position.
		near.SendMessage("OnSpawn");
		far.SendMessage("OnSpawn");
		bullet homing = new GameObject("Homing").AddComponent<bullet>();
		bullet single = new GameObject("Single").AddComponent<bullet>();
		// With follow_next off, this bullet drops its target when the target leaves instead of
		// moving on to another enemy.
		single.follow_next = false;
		homing.SetEnemyToFollow(near);
		single.SetEnemyToFollow(near);
		TestTurret turret = new GameObject("Turret").AddComponent<TestTurret>();
		near.GetComponent<Target>().SetFollowingTurret(turret.gameObject);
		near.SendMessage("OnDestroyMy");
		// The homing bullet moves on to the level enemy, which is also what the nearest search
		// from Near's position at z 100 returns, rather than to Far at z 900.
		Assert.Same(level_enemy, Following(homing));
		Assert.Null(Following(single));
		Assert.Equal(1, turret.resets);
		Assert.Same(level_enemy, globals.s_instance.FindNearestEnemy(new Vector3(0, 0, 100)));
		// Switching the level enemy off, with no message sent, is enough to move the homing bullet
		// on to Far; destroying Far then leaves the bullet without a target and the list empty.
		level_enemy.active = false;
		Assert.Same(far, Following(homing));
		far.SendMessage("OnDestroyMy");
		Assert.Null(Following(homing));
		Assert.Null(globals.s_instance.FindNearestEnemy(Vector3.zero));
	}

	[Fact]
	public void ADamageZoneHurtsOnEnterAndOnStayAfterItsSharedDelayWithinItsLayers()
	{
		Start("--level", "5");
		TriggerDamageEx zone = new GameObject("Zone").AddComponent<TriggerDamageEx>();
		zone.damage_enter = 30;
		GameObject blast = new GameObject("Blast");
		zone.explosion_enter = blast.AddComponent<explosion>();
		blast.active = false;
		zone.damage_stay = 5;
		zone.damage_delay_stay = 0.5f;
		// 1 << 3 is 8, a mask with only layer 3; A and B are put on layer 3 and C keeps its
		// default layer, so C takes no damage.
		zone.layer_mask = 1 << 3;
		GameObject a = Enemy("A", 700);
		GameObject b = Enemy("B", 700);
		GameObject other_layer = Enemy("C", 700);
		a.layer = b.layer = 3;
		zone.OnTriggerEnter(a.GetComponent<Collider>());
		zone.OnTriggerEnter(other_layer.GetComponent<Collider>());
		// Enter damage gives 100 - 30 = 70, and the inactive explosion is switched on at the
		// entering collider's z of 700.
		Assert.Equal(70, a.GetComponent<enemy_health>().health);
		Assert.Equal(100, other_layer.GetComponent<enemy_health>().health);
		Assert.True(zone.explosion_enter.gameObject.active);
		Assert.Equal(700, zone.explosion_enter.transform.position.z);
		zone.OnTriggerStay(a.GetComponent<Collider>());
		zone.OnTriggerStay(b.GetComponent<Collider>());
		// A's stay takes 5 (70 to 65) and starts the delay; B's stay at the same moment does
		// nothing, so the 0.5 second delay is one for the whole zone, not one per collider.
		Assert.Equal(65, a.GetComponent<enemy_health>().health);
		Assert.Equal(100, b.GetComponent<enemy_health>().health);
		Play("wait 0.6");
		zone.OnTriggerStay(b.GetComponent<Collider>());
		// After 0.6 seconds, past the 0.5 delay, B takes its first 5: 100 to 95.
		Assert.Equal(95, b.GetComponent<enemy_health>().health);
		// Turning the zone off and on again lets the next stay hurt at once, 95 to 90, without
		// waiting out the delay.
		zone.gameObject.active = false;
		zone.gameObject.active = true;
		zone.OnTriggerStay(b.GetComponent<Collider>());
		Assert.Equal(90, b.GetComponent<enemy_health>().health);
	}

	[Fact]
	public void TheTimerStartsOnceFromItsTriggerAndStopsOnceWhenItsEnemyDies()
	{
		Start("--level", "5");
		Play("wait 4.1");
		// By 4.1 seconds the level's timer is already running and reads 3:59.
		Assert.True(Shows("Label \"3:59\" (text_small) 110,0 100x30"));
		Play("wait 1");
		GameObject.Find("TimerTrigger").SendMessage("OnTriggerEnterMy");
		Play("wait 0.1");
		// 3:58 rather than a fresh reading shows that the trigger did not restart the timer that
		// was already running.
		Assert.True(Shows("\"3:58\""));
		GameObject enemy = GameObject.Find("Enemy");
		enemy.SendMessage("OnDamage", 100f);
		Play("wait 0.1");
		// Killing the enemy removes the timer label, so no line holds :5 any more.
		Assert.False(Shows(":5"));
		player_controller.s_instance.TimerStart(30);
		enemy.SendMessage("OnDestroyMy");
		Play("wait 0.1");
		// A second death does not stop a timer started afterwards: 30 seconds less 0.1 reads 0:29.
		Assert.True(Shows("\"0:29\""));
	}

	[Fact]
	public void InSurvivalNeitherTimerTriggerActs()
	{
		globals.s_game_mode = 1;
		Start("--level", "5");
		Play("wait 4.1");
		// With game mode 1 the survival gameplay exists and no timer shows; an enemy's death
		// leaves a started timer running, as 0:29 shows.
		Assert.True(GameplaySurvival.s_instance);
		Assert.False(Shows(":5"));
		player_controller.s_instance.TimerStart(30);
		GameObject.Find("Enemy").SendMessage("OnDestroyMy");
		Play("wait 0.1");
		Assert.True(Shows("\"0:29\""));
	}

	[Fact]
	public void AnEnemyAtNoHealthIsCountedScoredAndSwitchedOff()
	{
		Start("--level", "5");
		Play("wait 4");
		GameObject enemy = GameObject.Find("Enemy");
		// Index 1 of the stats arrays is where this level's enemy is counted, spawned once by 4
		// seconds.
		Assert.Equal(1, globals.s_stats_spawned[1]);
		enemy.SendMessage("OnDamage", 60f);
		Assert.True(enemy.active);
		enemy.SendMessage("OnDamage", 40f);
		// 60 + 40 reaches the 100 health, so the second hit kills: the enemy is switched off,
		// counted in both kill tables, worth 100 points and gone from the nearest search.
		Assert.False(enemy.active);
		Assert.Equal(1, globals.s_stats_killed[1]);
		Assert.Equal(1, globals.s_stats_overall_killed[1]);
		Assert.Equal(100, player_controller.s_player_score);
		Assert.Null(globals.s_instance.FindNearestEnemy(Vector3.zero));
		enemy.SendMessage("OnDamage", 40f);
		// Damage to a dead enemy scores nothing more.
		Assert.Equal(100, player_controller.s_player_score);
	}

	[Fact]
	public void CloudParticlesNearThePlayerHurtOnceAFrameAndDieButNotWhilePaused()
	{
		Start("--level", "5");
		Play("wait 0.1");
		ParticleEmitter cloud = GameObject.Find("FlameCloud").GetComponent<ParticleEmitter>();
		particle_damage damage = cloud.GetComponent<particle_damage>();
		GameObject blast = new GameObject("Blast");
		damage.explosion_hit = blast.AddComponent<explosion>();
		blast.active = false;
		Assert.True(cloud.particles.Length >= 10);
		// Emission is turned off so that only the three particles set below exist: at the player,
		// 6.9 units away and 7 units away.
		cloud.emit = false;
		Vector3 player = player_controller.s_player_pos;
		cloud.particles = new Particle[] {
			new Particle { position = player, energy = 2 },
			new Particle { position = player + new Vector3(6.9f, 0, 0), energy = 2 },
			new Particle { position = player + new Vector3(7, 0, 0), energy = 2 } };
		Play("wait 0.04");
		// Health drops only once, 100 to 90, although more than one particle is near; two of the
		// three particles are gone and the explosion is switched on.
		Assert.Equal(90, player_controller.s_instance.health);
		Assert.Single(cloud.particles);
		Assert.True(blast.active);
		player_controller.WorldPause(true);
		cloud.particles = new Particle[] { new Particle { position = player, energy = 2 } };
		Play("wait 0.1");
		// While the world is paused, the particle at the player does no harm.
		Assert.Equal(90, player_controller.s_instance.health);
		player_controller.WorldPause(false);
		Play("wait 0.07");
		// After the pause ends it hurts, 90 to 80, and with no particles left the cloud's object
		// is switched off.
		Assert.Equal(80, player_controller.s_instance.health);
		Assert.False(cloud.gameObject.active);
	}

	[Fact]
	public void ParticleCollisionsDamageWhatTheyHitOrThePlayerAndTagTheFlame()
	{
		Start("--level", "5");
		Play("wait 0.1");
		GameObject source = new GameObject("Flames");
		TestWeaponProbe probe = new GameObject("Probe").AddComponent<TestWeaponProbe>();
		source.AddComponent<particle_damage_player>().damage = 5;
		source.AddComponent<particle_damage_FlameThrower>().damage = 7;
		source.AddComponent<particle_damage_SwFlamethrower>().damage = 11;
		source.GetComponent<particle_damage_player>().OnParticleCollision(probe.gameObject);
		// The player variant damages what it hits, 5, and leaves the weapon type at SWT_NONE.
		Assert.Equal(5, probe.damage);
		Assert.Equal(eStatsWeaponType.SWT_NONE, probe.weapon_type);
		source.GetComponent<particle_damage_FlameThrower>().OnParticleCollision(probe.gameObject);
		// The FlameThrower variant hurts the player instead of the probe: 100 - 7 = 93.
		Assert.Equal(93, player_controller.s_instance.health);
		source.GetComponent<particle_damage_SwFlamethrower>().OnParticleCollision(probe.gameObject);
		Assert.Equal(16, probe.damage);
		Assert.Equal(eStatsWeaponType.SWT_FLAME, probe.weapon_type);
		Assert.Equal(eStatsWeaponType.SWT_NONE, globals.s_weapon_type);
	}

	[Fact]
	public void EffectsBurstOnEnableOrOnDestroyAndStopSmoothly()
	{
		Start("--level", "5");
		Play("wait 0.5");
		ParticleEmitter effect = GameObject.Find("Effect").GetComponent<ParticleEmitter>();
		// The level's Effect is emitting at 0.5 seconds, has stopped emitting by 1.5 and has its
		// object off by 3.5.
		Assert.True(effect.emit && effect.particles.Length > 0);
		Play("wait 1");
		Assert.False(effect.emit);
		Play("wait 2");
		Assert.False(effect.gameObject.active);

		GameObject burst = new GameObject("Burst");
		ParticleEmitter burst_emitter = burst.AddComponent<ParticleEmitter>();
		burst_emitter.emit = false;
		particle_emit on_destroy = burst.AddComponent<particle_emit>();
		on_destroy.particle_emitter = burst_emitter;
		on_destroy.on_destroy = true;
		Play("wait 0.5");
		// With on_destroy set, the component disables itself and leaves the emitter off until
		// OnDestroyMy, which starts a burst; 3.1 seconds later the object is off.
		Assert.False(burst_emitter.emit || on_destroy.enabled);
		burst.SendMessage("OnDestroyMy");
		Assert.True(burst_emitter.emit);
		Play("wait 3.1");
		Assert.False(burst.active);

		GameObject smoke = new GameObject("Smoke");
		ParticleEmitter smoke_emitter = smoke.AddComponent<ParticleEmitter>();
		smoke_emitter.minEmission = smoke_emitter.maxEmission = 100;
		particle_emit smooth = smoke.AddComponent<particle_emit>();
		smooth.particle_emitter = smoke_emitter;
		smooth.on_destroy_stop = true;
		smooth.on_destroy_stop_timer = 2;
		Play("wait 0.1");
		smoke.SendMessage("OnDestroyMy");
		Play("wait 1");
		// Stopping smoothly over an on_destroy_stop_timer of 2 seconds, an emission of 100 is
		// about half, 45 to 55, after 1 second, and emitting has ended after 2.1.
		Assert.InRange(smoke_emitter.maxEmission, 45, 55);
		Assert.True(smoke_emitter.emit);
		Play("wait 1.1");
		Assert.False(smoke_emitter.emit);
	}

	[Fact]
	public void TheCloudStartsPrerunAndTheWaterFollowsTheWave()
	{
		Start("--level", "5");
		// The cloud has no particles at load and ten after the first 0.04 second frame.
		Assert.Empty(GameObject.Find("FlameCloud").GetComponent<ParticleEmitter>().particles);
		Play("wait 0.04");
		Assert.Equal(10, GameObject.Find("FlameCloud").GetComponent<ParticleEmitter>().particles.Length);
		Mesh mesh = GameObject.Find("Water").GetComponent<MeshFilter>().sharedMesh;
		for (int n = 0; n < 4; ++n)
		{
			// Expected height per vertex: the phase wraps at 2π, is rounded down to whole degrees
			// by 57.29578 and turned back to radians by 0.017453292, and its sine is scaled by
			// 0.25; for example, a phase of 1.0 gives floor(57.29) = 57 degrees and sin 57° × 0.25
			// ≈ 0.21.
			float phase = Mathf.Repeat(12f * Time.time + n * 2, 6.28318548f);
			// The last argument compares to 5 decimal places.
			Assert.Equal(Mathf.Sin(0.017453292f * Mathf.Floor(57.29578f * phase)) * 0.25f, mesh.vertices[n].y, 5);
		}
		Assert.NotEqual(Vector3.zero, mesh.normals[0]);
		// At time 1 the first vertex's phase rounds to a full turn, which reads the table's first entry.
		Time.timeScale = 0;
		// s_time is a private static of the engine's Time class; the boxed 1.0 is a double, so the
		// field must be a double or SetValue throws ArgumentException.
		typeof(Time).GetField("s_time", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 1.0);
		GameObject.Find("Water").GetComponent<mesh_waves>().waves_speedor = 6.283185f;
		Play("wait 0.04");
		Assert.Equal(0, mesh.vertices[0].y);
	}
}
