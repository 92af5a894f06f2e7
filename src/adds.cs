/*
 * Shows a timed offer with two buttons. Awake schedules DestroyNow after timeOut seconds, Start
 * sizes and places the GUI texture from percentage fields, and OnGUI draws buttons that either
 * open url and close, or just close.
 */
using System;
using UnityEngine;

[System.Serializable]
public class adds : MonoBehaviour
{
	public float x_position;
	public float y_position;
	public int x_scale;
	public int y_scale;
	public float timeOut;
	public bool detachChildren;
	public string url;
	public adds() {
		timeOut = 10f;
		url = "https://play.google.com/store/apps/details?id=com.example.sampleapp";
	}
	public virtual void Start () {
		// Integer percentages of the screen set the size: x_scale 50 on an 800-pixel-wide screen
		// gives 400 pixels.
		guiTexture.pixelInset = new Rect(0, 0, Screen.width * x_scale / 100, Screen.height * y_scale / 100);
		Vector3 position = transform.position;
		// Dividing by 100 turns the percentage fields into 0–1 screen positions.
		position.x = x_position / 100;
		position.y = y_position / 100;
		transform.position = position;
	}
	public virtual void Awake () {
		Invoke("DestroyNow", timeOut);
	}
	public virtual void DestroyNow () {
		if (detachChildren) 	transform.DetachChildren();
		DestroyObject(gameObject);
	}
	public virtual void OnGUI () {
		// Rects are percentages of the screen measured from the top-left corner; both buttons are
		// 30% wide and sit 80% down.
		if (GUI.Button(new Rect(Screen.width * 20 / 100, Screen.height * 80 / 100, Screen.width * 30 / 100, Screen.height * 10 / 100), "SHOW ME"))
		{
			Application.OpenURL(url);
			DestroyObject(gameObject);
		}
		if (GUI.Button(new Rect(Screen.width * 50 / 100, Screen.height * 80 / 100, Screen.width * 30 / 100, Screen.height * 10 / 100), "CLOSE"))
		{
			DestroyObject(gameObject);
		}
	}
	public virtual void Main () {
	}
}
