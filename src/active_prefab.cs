/*
 * Grows its object by one unit on each axis at start, so a scale of (1,1,1) becomes (2,2,2).
 */
using System;
using UnityEngine;

[System.Serializable]
public class active_prefab : MonoBehaviour
{
	public int screen_x;
	public int screen_y;
	public active_prefab() {
	}
	public virtual void Start () {
		transform.localScale = transform.localScale + new Vector3(1, 1, 1);
	}
	public virtual void Main () {
		screen_x = Screen.width;
		screen_y = Screen.height;
	}
}
