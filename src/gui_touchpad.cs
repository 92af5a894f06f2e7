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
		// screen_x is set only in Main, so this stays off until Main has run on a screen wider
		// than 330 pixels.
		if (screen_x > 330)
		{
			// A 200 by 200 pad ending one pixel left of the texture's anchor, at its bottom edge.
			int left = -201;
			Rect inset = guiTexture.pixelInset;
			inset.x = left;
			guiTexture.pixelInset = inset;
			int top = 0;
			inset = guiTexture.pixelInset;
			inset.y = top;
			guiTexture.pixelInset = inset;
			int width = 200;
			inset = guiTexture.pixelInset;
			inset.width = width;
			guiTexture.pixelInset = inset;
			int height = 200;
			inset = guiTexture.pixelInset;
			inset.height = height;
			guiTexture.pixelInset = inset;
		}
	}
	public virtual void Main () {
		screen_x = Screen.width;
		screen_y = Screen.height;
	}
}
