/*
 * Adds a Joystick component at start. Once screen_x, which Main fills, exceeds 330, its texture
 * becomes a 200-pixel square ending just left of its anchor.
 */
using System;
using UnityEngine;

[System.Serializable]
public class gui_touchpad : MonoBehaviour
{
	public int screen_x;
	public int screen_y;
	public gui_touchpad() {
	}
	public virtual void Start () {
		gameObject.AddComponent("Joystick");
	}
	public virtual void Update () {
		if (screen_x > 330)
		{
			guiTexture.pixelInset = new Rect(-201, 0, 200, 200);
		}
	}
	public virtual void Main () {
		screen_x = Screen.width;
		screen_y = Screen.height;
	}
}
