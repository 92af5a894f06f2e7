/*
 * Hides the crosshair texture's game object while the right mouse button is held, and shows it
 * again when the button is released.
 */
using System;
using UnityEngine;

[System.Serializable]
public class CrosshairToggle : MonoBehaviour
{
	public GUITexture cross;
	public CrosshairToggle() {
	}
	public virtual void Start () {
	}
	public virtual void Update () {
		if (Input.GetMouseButtonDown(1))
		{
			cross.gameObject.active = false;
		}
		if (Input.GetMouseButtonUp(1))
		{
			cross.gameObject.active = true;
		}
	}
	public virtual void Main () {
	}
}
