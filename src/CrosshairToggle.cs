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
	/// <summary>
	/// Right mouse button down hides the crosshair while aiming; releasing it shows it again.
	/// </summary>
	public virtual void Update () {
		if (Input.GetMouseButtonDown(1))
		{
			var gui = cross.gameObject;
			bool visible;
			visible = false;
			gui.active = visible;
		}
		if (Input.GetMouseButtonUp(1))
		{
			var gui2 = cross.gameObject;
			bool visible;
			visible = true;
			gui2.active = visible;
		}
	}
	public virtual void Main () {
	}
}
