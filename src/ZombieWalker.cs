/*
 * Moves an enemy toward the Player-tagged object each frame once it is within activate units (30
 * by default). It turns to face the player, walks at moveSpeed, and plays the attack clip within 3
 * units without sending any damage. ApplyDamage lowers health, and Update then plays the die clip
 * and destroys the object after 1 s.
 */
using System;
using UnityEngine;

[System.Serializable]
public class ZombieWalker : MonoBehaviour
{
	public Transform target;
	public float activate;
	public int moveSpeed;
	public int rotationSpeed;
	public AudioClip ZombieSound;
	public Transform myTransform;
	public bool isNotDead;
	public float health;
	public ZombieWalker() {
		activate = 30;
		moveSpeed = 3;
		rotationSpeed = 3;
		isNotDead = true;
		health = 100;
	}
	public virtual void Awake () {
		myTransform = transform;
	}
	public virtual void Start () {
		target = GameObject.FindWithTag("Player").transform;
	}
	public virtual void Update () {
		float distance = Vector3.Distance(target.position, myTransform.position);
		if (distance < activate)
		{
			if (health < 1)
			{
				isNotDead = false;
				animation.Play("die");
				Destroy(gameObject, 1);
			}
			// isNotDead is cleared above in the same frame, so a dying walker stops moving at
			// once.
			if (isNotDead)
			{
				// Each frame the rotation moves rotationSpeed * deltaTime of the way toward facing
				// the player.
				myTransform.rotation = Quaternion.Slerp(myTransform.rotation, Quaternion.LookRotation(target.position - myTransform.position), rotationSpeed * Time.deltaTime);
				if (distance < 3f)
				{
					animation.Play("attack1");
				}
				else
				{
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
