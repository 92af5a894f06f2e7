/*
 * Drives one enemy that, once the Player-tagged object is within activate units, turns toward it,
 * walks forward, and attacks when closer than 3 units. Update does all of this each frame and may
 * start Attack on every frame in reach, so one_attack limits damage to one message per 0.55 s
 * cycle (0.35 + 0.2). ApplyDamage lowers health, and Update turns health below 1 into the die
 * animation and removal.
 */
using System;
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ZombieEnemy : MonoBehaviour
{
	public Transform target;
	public float activate;
	public int moveSpeed;
	public int rotationSpeed;
	public float delayHitTime;
	public float damage;
	public float kills;
	public Transform myTransform;
	public bool isNotDead;
	public float health;
	public bool one_attack;
	public ZombieEnemy() {
		activate = 20;
		moveSpeed = 3;
		rotationSpeed = 3;
		delayHitTime = 0.35f;
		damage = 1f;
		isNotDead = true;
		health = 100;
		one_attack = true;
	}
	public virtual void Awake () {
		myTransform = transform;
	}
	public virtual void Start () {
		target = GameObject.FindWithTag("Player").transform;
	}
	/// <summary>
	/// Waits delayHitTime before sending PlayerDamage, so the blow lands partway into the attack
	/// animation. one_attack lets one attack run at a time, until its closing 0.2 s wait ends.
	/// </summary>
	public virtual IEnumerator Attack () {
		if (one_attack)
		{
			one_attack = false;
			yield return new WaitForSeconds(delayHitTime);
			target.SendMessage("PlayerDamage", damage);
			yield return new WaitForSeconds(0.2f);
			one_attack = true;
		}
	}
	public virtual void Update () {
		float distance = Vector3.Distance(target.position, myTransform.position);
		if (distance < activate)
		{
			if (health < 1)
			{
				// Clearing isNotDead in the same frame stops the block below, so a dying enemy
				// neither moves nor attacks.
				isNotDead = false;
				animation.Play("die");
				Destroy(gameObject, 1);
			}
			if (isNotDead)
			{
				// Slerp with rotationSpeed * deltaTime turns a fixed fraction of the way toward
				// the player each frame, for example 3 * 0.016, or about 5% at 60 fps.
				myTransform.rotation = Quaternion.Slerp(myTransform.rotation, Quaternion.LookRotation(target.position - myTransform.position), rotationSpeed * Time.deltaTime);
				if (distance < 3f)
				{
					animation.Play("attack1");
					StartCoroutine(Attack());
				}
				else
				{
					// Forward already points mostly at the player, so this closes the gap at
					// moveSpeed units per second.
					myTransform.position = myTransform.position + (myTransform.forward * moveSpeed) * Time.deltaTime;
					animation.Play("walk1");
				}
			}
		}
	}
	public virtual void ApplyDamage (float dmg) {
		health -= dmg;
	}
	public virtual void Main () {
	}
}
