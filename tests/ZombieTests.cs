/*
 * Zombie tests that load level 1, place the player by moving the transform tagged Player, and step
 * the engine to check animations, health, colliders and spawned objects. Level returns one named
 * zombie's component, and Shoot sends it ApplyDamage with 100, which kills it in every test here.
 * ComeNear and DiesASecondAfterTheShot give ZombieEnemy and ZombieWalker the same approach and
 * death checks, while ZombieScript has its own tests for wake poses, attack timing, line of sight
 * and the single-core case. Health reads the PlayerHealth on the player, which starts at 100.
 */
using UnityEngine;
using Xunit;

public class ZombieTests : EngineTest
{
	static Transform Player => GameObject.FindWithTag("Player").transform;
	static float Health => Player.gameObject.GetComponent<PlayerHealth>().health;

	// Level 1 as example/ builds it, with the zombie of that name.
	static T Level<T> (string name) where T : Component {
		Application.LoadLevel(1);
		Engine.Frame();
		return GameObject.Find(name).GetComponent<T>();
	}

	static void Shoot (Component zombie) {
		zombie.SendMessage("ApplyDamage", 100f);
	}

	[Fact]
	public void ZombieScriptWakesChasesAttacksAndDies () {
		ZombieScript z = Level<ZombieScript>("Zombie_kuca");
		Engine.Frame();
		// The kuca start status begins in the falldown pose.
		Assert.Equal("falldown", z.animation.playing);
		Player.position = new Vector3(-30, 0, 58);
		Engine.Run(4.3f);
		Assert.Equal(("alive", "walk1"), (z.Zombie_status, z.animation.playing));
		Assert.Contains("Zombie_kuca plays zombie_alive", output.ToString());
		float distance = Vector3.Distance(z.transform.position, Player.position);
		Engine.Run(2);
		// Within 2 seconds the zombie closes more than 3 units of its distance to the player.
		Assert.True(Vector3.Distance(z.transform.position, Player.position) < distance - 3);
		Player.position = z.transform.position + z.transform.forward * 2;
		Engine.Run(0.2f);
		// The player stands 2 units ahead along the zombie's forward, and one hit within 0.2
		// seconds takes health from 100 to 99.
		Assert.Equal((99f, "attack1"), (Health, z.animation.playing));
		Assert.Contains("Zombie_kuca plays zombie_attack", output.ToString());
		Shoot(z);
		Engine.Run(0.2f);
		Assert.Equal("die", z.animation.playing);
		Assert.Contains("Zombie_kuca plays zombie_die", output.ToString());
		Assert.True(z.collider.enabled);
		Engine.Run(1);
		// The collider stays on through the start of the death animation and is off a second
		// later, with the rigidbody kinematic and a fire clone spawned.
		Assert.False(z.collider.enabled);
		Assert.True(z.rigidbody.isKinematic);
		Assert.NotNull(GameObject.Find("Fire(Clone)"));
		Engine.Run(7);
		Assert.Null(GameObject.Find("Zombie_kuca"));
	}

	// The player 15 ahead of the zombie draws it into walking toward it, then stands 2 before it.
	static void ComeNear (Component z) {
		Player.position = z.transform.position + new Vector3(0, 0, 15);
		Engine.Run(1);
		Assert.Equal("walk1", z.animation.playing);
		Assert.True(z.transform.position.z > 42);
		Player.position = z.transform.position + z.transform.forward * 2;
	}

	static void DiesASecondAfterTheShot (Component z) {
		Shoot(z);
		Engine.Frame();
		Assert.Equal("die", z.animation.playing);
		Engine.Run(1);
		// ZombieEnemy and ZombieWalker objects are gone within a second of the shot.
		// ZombieScript's object lasts about 8 seconds.
		Assert.Null(GameObject.Find(z.gameObject.name));
	}

	[Fact]
	public void ZombieEnemyChasesAttacksOncePerAttackAndDies () {
		ZombieEnemy z = Level<ZombieEnemy>("ZombieEnemy");
		ComeNear(z);
		Engine.Run(0.34f);
		// Health is still 100 at 0.34 seconds, after the attack animation starts, and it is 96
		// after a further 2.2 seconds.
		Assert.Equal((100f, "attack1"), (Health, z.animation.playing));
		Engine.Run(2.2f);
		Assert.Equal(96f, Health);
		DiesASecondAfterTheShot(z);
	}

	[Fact]
	public void ZombieWalkerChasesAndAttacksWithoutDamageAndDies () {
		ZombieWalker z = Level<ZombieWalker>("ZombieWalker");
		ComeNear(z);
		Engine.Run(1);
		// ZombieWalker plays attack1 for a full second with no loss of health.
		Assert.Equal((100f, "attack1"), (Health, z.animation.playing));
		DiesASecondAfterTheShot(z);
	}

	[Fact]
	public void EachStartStatusHasItsPoseAndWakeSequence () {
		ZombieScript climb = Level<ZombieScript>("Zombie_climb");
		Engine.Frame();
		ZombieScript[] zombies = System.Array.ConvertAll(new[] { "kuca", "lezy", "climb", "stoi" }, pose => GameObject.Find("Zombie_" + pose).GetComponent<ZombieScript>());
		// Each start status has its own pose: kuca falldown, lezy die, and climb and stoi none,
		// with climb also hidden.
		Assert.Equal(new[] { "falldown", "die", null, null }, System.Array.ConvertAll(zombies, z => z.animation.playing));
		Assert.False(climb.renderer.enabled);
		Assert.True(zombies[3].renderer.enabled);
		// With no stored cam_distance, activate falls between about 43.3 (52 / 1.2) and 50.
		Assert.InRange(climb.activate, 52 / 1.2f, 50);
		Player.position = new Vector3(0, 0, 60);
		Engine.Run(2.2f);
		Assert.Equal(new[] { "getup1", "getup2", "climb", null }, System.Array.ConvertAll(zombies, z => z.animation.playing));
		// Waking sets getup2 to speed 2 for lezy and climb to speed 1.3, and climb becomes
		// visible.
		Assert.Equal((2f, 1.3f), (zombies[1].animation["getup2"].speed, climb.animation["climb"].speed));
		Assert.True(climb.renderer.enabled);
		Assert.Equal("alive", zombies[3].Zombie_status);
		Assert.Contains("Zombie_stoi plays zombie_alive", output.ToString());
	}

	[Fact]
	public void ActivateComesFromTheStoredCamDistance () {
		PlayerPrefs.SetInt("cam_distance", 20);
		ZombieScript z = Level<ZombieScript>("Zombie_kuca");
		Engine.Frame();
		Assert.InRange(z.activate, 12, 20);
		PlayerPrefs.SetInt("cam_distance", 14);
		z = Level<ZombieScript>("Zombie_kuca");
		Engine.Frame();
		// A stored 20 puts activate in 12 to 20, and a stored 14 puts it in 52 to 60.
		Assert.InRange(z.activate, 52, 60);
	}

	[Fact]
	public void ZombieScriptDamagesOncePerDelayHitTime () {
		Level<ZombieScript>("Zombie_stoi");
		Player.position = new Vector3(25, 0, 80);
		while (Health == 100 && Time.time < 5) Engine.Frame();
		Engine.Run(2.9f);
		Assert.Equal(99f, Health);
		Engine.Run(0.2f);
		Assert.Equal(98f, Health);
	}

	[Fact]
	public void BlockedSightKeepsTheZombieAsleepAndStopsItsAnimation () {
		ZombieScript z = Level<ZombieScript>("Zombie_kuca");
		GameObject.Find("Wall").transform.position = new Vector3(-30, 1, 70);
		Player.position = new Vector3(-30, 0, 55);
		Engine.Run(2.9f);
		Assert.Equal("falldown", z.animation.playing);
		Engine.Run(0.3f);
		// With the wall between them, the zombie holds falldown until about 2.9 seconds, then by
		// 3.2 seconds it is asleep with its animation stopped.
		Assert.Equal(("sleep", null), (z.Zombie_status, z.animation.playing));
		GameObject.Find("Wall").transform.position = new Vector3(0, 1, 0);
		Engine.Run(4.2f);
		// Moving the wall away lets the zombie wake within 4.2 seconds.
		Assert.Equal("alive", z.Zombie_status);
	}

	[Fact]
	public void SingleCoreZombieDiesWithoutFireOrCry () {
		SystemInfo.processorCount = 1;
		ZombieScript z = Level<ZombieScript>("Zombie_stoi");
		Player.position = new Vector3(25, 0, 80);
		Engine.Run(2.2f);
		Shoot(z);
		Engine.Run(1.2f);
		Assert.False(z.collider.enabled);
		Assert.Null(GameObject.Find("Fire(Clone)"));
		// With one processor the death still turns off the collider, but no fire clone appears and
		// no zombie_alive sound is logged.
		Assert.DoesNotContain("zombie_alive", output.ToString());
	}
}
