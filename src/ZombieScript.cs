/*
 * Runs an enemy that stays asleep until it can see the player, plays a wake-up chosen by
 * Start_status, then chases, attacks and dies. Update calls Zombie_Script, which acts only while
 * the cached distance is below activate and a ray from 2.5 units above the pivot hits a
 * Player-tagged object. The sometimes coroutine refreshes that distance. Zombie_status changes
 * from "sleep" to "alive" when Zombie_position finishes, and to "dead" when health drops below 1.
 * The int and bool guard flags stop coroutines that are started every frame from stacking.
 */
using System;
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ZombieScript : MonoBehaviour
{
	public Transform target;
	public float distance;
	public float activate;
	public int moveSpeed;
	public int rotationSpeed;
	public float delayHitTime;
	public float damage;
	public bool one_attack;
	public Transform myTransform;
	public Transform fire;
	public bool isNotDead;
	public float health;
	public int activate_far;
	public RaycastHit hit;
	public int cpu;
	public AudioClip zombie_alive;
	public AudioClip zombie_die;
	public AudioClip zombie_attack;
	public string Start_status;
	public string Zombie_status;
	public int one_Zombie_position;
	public int one_time;
	public int one_animation;
	public ZombieScript() {
		activate = 20;
		moveSpeed = 3;
		rotationSpeed = 3;
		delayHitTime = 3f;
		damage = 1f;
		one_attack = true;
		isNotDead = true;
		health = 100;
		activate_far = 5;
		Start_status = "kuca";
		Zombie_status = "sleep";
	}
	/// <summary>
	/// Runs once per wake-up, because one_Zombie_position stays 1 and later calls return at once. A
	/// random pause of 0–2 s staggers the zombies. The status becomes alive only after the matching
	/// animation's wait, and "stoi" has no wait.
	/// </summary>
	public virtual IEnumerator Zombie_position () {
		if (one_Zombie_position == 0)
		{
			one_Zombie_position = 1;
			yield return new WaitForSeconds(UnityEngine.Random.Range(0, 2f));
			if (Start_status == "kuca")
			{
				// Dividing by the source volume cancels it: a volume of 0.5 gives a scale of 2, so
				// the clip plays at full level. Single-core devices skip the sound.
				if (cpu > 1) 	audio.PlayOneShot(zombie_alive, 1F/audio.volume);
				animation.Play("getup1");
				yield return new WaitForSeconds(2f);
			}
			if (Start_status == "lezy")
			{
				if (cpu > 1) 	audio.PlayOneShot(zombie_alive, 1F/audio.volume);
				animation["getup2"].speed = 2f;
				animation.Play("getup2");
				yield return new WaitForSeconds(3f);
			}
			if (Start_status == "climb")
			{
				if (cpu > 1) 	audio.PlayOneShot(zombie_alive, 1F/audio.volume);
				animation["climb"].speed = 1.3f;
				animation.Play("climb");
				// Renderers hidden in Start for "climb" become visible only as the climb begins.
				ShowRenderers();
				yield return new WaitForSeconds(3f);
			}
			if (Start_status == "stoi")
			{
				if (cpu > 1) 	audio.PlayOneShot(zombie_alive, 1F/audio.volume);
			}
			Zombie_status = "alive";
		}
	}
	/// <summary>
	/// Resetting the guard to 0 lets a later sighting run Zombie_position again, starting from the
	/// falldown pose.
	/// </summary>
	public virtual void Zombie_sit () {
		if (one_Zombie_position == 1)
		{
			one_Zombie_position = 0;
			animation.Play("falldown");
		}
	}
	public virtual void Awake () {
		myTransform = transform;
		target = GameObject.FindWithTag("Player").transform;
		// A distance of 999 keeps Zombie_Script idle on the first frame, because sometimes
		// measures the real distance only after Zombie_Script has run.
		distance = 999;
	}
	public virtual void Start () {
		cpu = SystemInfo.processorCount;
		// With activate_far at 5, the range comes from the saved cam_distance. A missing or small
		// value becomes 60, then a random 0–8 is subtracted, giving 52–60.
		if (activate_far == 5)
		{
			activate = PlayerPrefs.GetInt("cam_distance");
			if (activate < 15)
			{
				activate = 60;
			}
			activate -= UnityEngine.Random.Range(0, 8f);
		}
		// The start pose set here is held until Zombie_position plays the matching get-up
		// animation.
		if (Start_status == "kuca")
		{
			animation.Play("falldown");
		}
		if (Start_status == "lezy")
		{
			animation.Play("die");
		}
		if (Start_status == "climb")
		{
			HideRenderers();
			// Climbers wake at a shorter range, so 60 becomes 50.
			activate /= 1.2f;
		}
	}
	public virtual void HideRenderers () {
		int z = 0;
		Component[] renderers = GetComponentsInChildren(typeof(Renderer));
		for(; z < renderers.Length; z++)
		{
			((Renderer)renderers[z]).enabled = false;
		}
	}
	public virtual void ShowRenderers () {
		int z = 0;
		Component[] renderers = GetComponentsInChildren(typeof(Renderer));
		for(; z < renderers.Length; z++)
		{
			((Renderer)renderers[z]).enabled = true;
		}
	}
	/// <summary>
	/// Damage is sent as the attack begins. one_attack then blocks further attacks for delayHitTime
	/// (3 s by default), even though Zombie_Script restarts this coroutine every frame the player
	/// is in reach.
	/// </summary>
	public virtual IEnumerator Attack () {
		if (one_attack)
		{
			one_attack = false;
			animation["attack1"].speed = 2f;
			animation.Play("attack1");
			target.SendMessage("PlayerDamage", damage);
			if (cpu > 1) 	audio.PlayOneShot(zombie_attack, 1F/audio.volume);
			yield return new WaitForSeconds(delayHitTime);
			one_attack = true;
		}
	}
	/// <summary>
	/// This starts only once, because Zombie_status is set to "dead" first. After the 1 s die
	/// animation, the body stops colliding and stops reacting to physics, may spawn fire, and is
	/// removed 7 s later.
	/// </summary>
	public virtual IEnumerator Die () {
		animation.Stop();
		 audio.PlayOneShot(zombie_die, 1F/audio.volume);
		animation.Play("die");
		yield return new WaitForSeconds(1f);
		collider.enabled = false;
		rigidbody.isKinematic = true;
		if (cpu > 1) 	Instantiate(fire, transform.position, Quaternion.identity);
		yield return new WaitForSeconds(7f);
		Destroy(gameObject, 0);
	}
	public virtual void Update () {
		Zombie_Script();
		StartCoroutine(sometimes());
	}
	/// <summary>
	/// Distance is measured at most once every 0.1 s. one_time makes the coroutines Update starts
	/// in the meantime return at once, so Zombie_Script works with a value up to 0.1 s old.
	/// </summary>
	public virtual IEnumerator sometimes () {
		if (one_time == 0)
		{
			one_time = 1;
			distance = Vector3.Distance(target.position, myTransform.position);
			yield return new WaitForSeconds(0.1f);
			one_time = 0;
		}
	}
	public virtual void Zombie_Script () {
		if (distance < activate)
		{
			// Both the origin and the direction are taken from 2.5 units above the pivot, so the
			// ray runs from roughly head height toward the player.
			Vector3 direction = target.position - new Vector3(transform.position.x, transform.position.y + 2.5f, transform.position.z);
			Debug.DrawRay(new Vector3(transform.position.x, transform.position.y + 2.5f, transform.position.z), direction, Color.blue);
			// Hits beyond 60 units are ignored, so a range above 60 taken from cam_distance still
			// needs the player within 60 units.
			if (Physics.Raycast(new Vector3(transform.position.x, transform.position.y + 2.5f, transform.position.z), direction, out hit, 60))
			{
				if (hit.transform.tag == "Player")
				{
					StartCoroutine(Zombie_position());
					// While the wake-up runs, the status is still "sleep", so nothing below moves
					// the zombie.
					if (Zombie_status == "alive")
					{
						if (health < 1)
						{
							Zombie_status = "dead";
							StartCoroutine(Die());
						}
						// The status is checked again so that a zombie which died this frame does
						// not also move or attack.
						if (Zombie_status == "alive")
						{
							myTransform.rotation = Quaternion.Slerp(myTransform.rotation, Quaternion.LookRotation(target.position - myTransform.position), rotationSpeed * Time.deltaTime);
							if (distance < 3f)
							{
								StartCoroutine(Attack());
							}
							else
							{
								myTransform.position = myTransform.position + (myTransform.forward * moveSpeed) * Time.deltaTime;
								// Beyond 30 units the zombie still moves but its animation is left
								// unchanged.
								if (distance < 30f)
								{
									// Walk playback speed matches moveSpeed from 2 to 5; any other
									// value keeps the clip's current speed.
									if (moveSpeed == 5) 	animation["walk1"].speed = 5f;
									if (moveSpeed == 4) 	animation["walk1"].speed = 4f;
									if (moveSpeed == 3) 	animation["walk1"].speed = 3f;
									if (moveSpeed == 2) 	animation["walk1"].speed = 2f;
									animation.Play("walk1");
								}
							}
						}
					}
				}
				else
				{
					// Losing sight stops all animation after 3 s, and one_animation keeps only one
					// such timer running at a time.
					StartCoroutine(Animation_Stop());
				}
			}
		}
	}
	public virtual IEnumerator Animation_Stop () {
		if (one_animation == 0)
		{
			one_animation = 1;
			yield return new WaitForSeconds(3);
			animation.Stop();
			one_animation = 0;
		}
	}
	public virtual void ApplyDamage (float dmg) {
		health -= dmg;
	}
	/// <summary>
	/// This variant measures distance itself and casts from the pivot with no range limit.
	/// </summary>
	public virtual void Zombie_Script2 () {
		distance = Vector3.Distance(target.position, myTransform.position);
		Vector3 direction = target.position - transform.position;
		if (Physics.Raycast(transform.position, direction, out hit))
		{
			Debug.Log(hit.transform.tag);
			if (hit.transform.tag == "Player")
			{
				Debug.Log("widze");
				myTransform.rotation = Quaternion.Slerp(myTransform.rotation, Quaternion.LookRotation(target.position - myTransform.position), rotationSpeed * Time.deltaTime);
				if (distance < 3)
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
	public virtual void Main () {
	}
}
