using System;
using UnityEngine;

[System.Serializable]
public class PlayerHealth : MonoBehaviour
{
	public float health;
	public PlayerHealth() {
		health = 100;
	}
	/// <summary>
	/// The zombies send PlayerDamage with their damage when a blow lands.
	/// </summary>
	public virtual void PlayerDamage (float damage) {
		health -= damage;
	}
	public virtual void Main () {
	}
}
