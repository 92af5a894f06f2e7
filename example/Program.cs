// Does the engine's part for the game's scripts: builds in code the scenes they expect (scene 0
// the menu, 1 to 9 a level), plays frames on the engine stand-in, and turns typed lines into the
// player's mouse and movement.
using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Main calls Load(0) at startup and hands Load to Engine.LoadScene, which calls it after clearing
/// the scene at the end of a frame in which a script asked for a level.
/// </summary>
public static class Scenes
{
	public static void Load (int level) {
		// Index 0 gives the menu; every other index builds the same level.
		if (level == 0) Menu();
		else Level();
	}

	public static void Menu () {
		menu script = new GameObject("Menu").AddComponent<menu>();
		script.Menu_Button = new GUIStyle { name = "Menu_Button" };
		script.Menu_Button2 = new GUIStyle { name = "Menu_Button2" };
		script.Menu_adds = new GUIStyle { name = "Menu_adds" };
		// Each size fills the menu field named Font_Size plus that number, found by reflection,
		// with a font named after the size.
		foreach (int size in new[] { 12, 18, 26, 36, 44, 52 }) typeof(menu).GetField("Font_Size" + size).SetValue(script, new Font { name = size.ToString() });
		script.dayMaterial = new Material { name = "day" };
		script.nightMaterial = new Material { name = "night" };
		foreach (string name in new[] { "Dust Storm", "Dust Storm2", "Dust Storm3" }) new GameObject(name).AddComponent<Renderer>();
		new GameObject("Directional light").AddComponent<Light>();
		new GameObject("Main Camera").AddComponent<Camera>();
		foreach (string name in new[] { "GUI_Dev_Name", "GUI_FPS", "GUI_Speed" }) new GameObject(name).AddComponent<GUIText>();
	}

	// The player at the origin; the zombies far enough that they sleep until the player comes
	// near; the wall hides a player standing at x 30 from the zombie "stoi".
	public static void Level () {
		GameObject player = new GameObject("Player") { tag = "Player" };
		player.AddComponent<Collider>();
		player.AddComponent<PlayerHealth>();
		Transform fire = new GameObject("Fire").transform;
		string[] poses = { "kuca", "lezy", "climb", "stoi" };
		for (int i = 0; i < poses.Length; i++) {
			// x = -30 + 20 * i places kuca at -30, lezy at -10, climb at 10 and stoi at 30, all at
			// z 80.
			ZombieScript zombie = Zombie<ZombieScript>("Zombie_" + poses[i], -30 + 20 * i, 80);
			zombie.Start_status = poses[i];
			zombie.fire = fire;
			zombie.zombie_alive = new AudioClip { name = "zombie_alive" };
			zombie.zombie_die = new AudioClip { name = "zombie_die" };
			zombie.zombie_attack = new AudioClip { name = "zombie_attack" };
		}
		Zombie<ZombieEnemy>("ZombieEnemy", -20, 40);
		Zombie<ZombieWalker>("ZombieWalker", 20, 40).ZombieSound = new AudioClip { name = "zombie_walker" };
		GameObject wall = new GameObject("Wall");
		wall.transform.position = new Vector3(30, 1, 72);
		// Radius 3 about z 72 spans z 69 to 75 on the line x 30, short of the zombie at z 80.
		wall.AddComponent<Collider>().radius = 3;
		GUITexture cross = new GameObject("Crosshair").AddComponent<GUITexture>();
		new GameObject("CrosshairToggle").AddComponent<CrosshairToggle>().cross = cross;
		new GameObject("crosshaiirr").AddComponent<crosshaiirr>().cross = cross;
		GameObject touchpad = new GameObject("Touchpad");
		touchpad.AddComponent<GUITexture>();
		touchpad.AddComponent<gui_touchpad>();
		GameObject ads = new GameObject("Ads");
		ads.AddComponent<GUITexture>();
		adds banner = ads.AddComponent<adds>();
		banner.x_position = 20;
		banner.y_position = 10;
		banner.x_scale = 25;
		banner.y_scale = 50;
		new GameObject("Prefab").AddComponent<active_prefab>();
	}

	/// <summary>
	/// The script is added last because AddComponent calls Awake at once, so the animation, audio
	/// source, collider, rigidbody and renderer already exist when it runs.
	/// </summary>
	static T Zombie<T> (string name, float x, float z) where T : MonoBehaviour {
		GameObject zombie = new GameObject(name);
		zombie.transform.position = new Vector3(x, 0, z);
		zombie.AddComponent<Animation>();
		zombie.AddComponent<AudioSource>();
		zombie.AddComponent<Collider>().radius = 0.5f;
		zombie.AddComponent<Rigidbody>();
		zombie.AddComponent<Renderer>();
		return zombie.AddComponent<T>();
	}
}

public static class Program
{
	const string Usage = "usage: wait SECONDS | click X Y | right down | right up | move X Y Z | shoot NAME DAMAGE";

	public static void Main (string[] args) {
		// Two arguments set width and height; otherwise the screen stays 1280x720.
		if (args.Length == 2) Screen.SetResolution(int.Parse(args[0]), int.Parse(args[1]), true);
		Engine.LoadScene = Scenes.Load;
		Scenes.Load(0);
		string line;
		// The loop ends at end of input or once a script has called Application.Quit.
		while (!Engine.quit && (line = Console.ReadLine()) != null) {
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			try {
				// A first word of right joins the second, giving right down or right up; an empty
				// line or a bare right fails on indexing and prints the usage.
				switch (words[0] + (words[0] == "right" ? " " + words[1] : "")) {
					// wait 1 plays round(1 / 0.02) = 50 frames, then prints the screen.
					case "wait": Engine.Run(Number(words[1])); PrintScreen(); break;
					// The click and the button sets are cleared at the end of the next frame, so
					// they take effect only at the next wait.
					case "click": Engine.click = (Number(words[1]), Number(words[2])); break;
					case "right down": Engine.down.Add(1); break;
					case "right up": Engine.up.Add(1); break;
					// Found turns a missing object into a FormatException, so the usage is
					// printed.
					case "move": Found(GameObject.FindWithTag("Player")).transform.position = new Vector3(Number(words[1]), Number(words[2]), Number(words[3])); break;
					// The damage goes to every component of that active object that has an
					// ApplyDamage method.
					case "shoot": Found(GameObject.Find(words[1])).transform.SendMessage("ApplyDamage", Number(words[2])); break;
					default: throw new FormatException();
				}
			} catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException) {
				Console.WriteLine(Usage);
			}
		}
	}

	static float Number (string word) => float.Parse(word, CultureInfo.InvariantCulture);

	static GameObject Found (GameObject found) => found ?? throw new FormatException();

	static void PrintScreen () {
		Console.WriteLine($"== {Time.time:0.00} s, level {Application.loadedLevel}, screen {Screen.width}x{Screen.height}");
		// Labels have no Rect; line breaks in the text are printed as |.
		foreach ((string text, Rect? rect, GUIStyle style) in Engine.drawn) Console.WriteLine((rect == null ? "label \"" : "button \"") + text.Replace("\n", " | ") + "\" " + rect + " " + style?.name);
		foreach (GameObject o in Engine.objects) Console.WriteLine($"  {o.name} at {o.transform.position}{(o.GetComponent<Animation>()?.playing is string clip ? " playing " + clip : "")}{(o.active ? "" : " (inactive)")}");
		PlayerHealth player = GameObject.FindWithTag("Player")?.GetComponent<PlayerHealth>();
		if (player != null) Console.WriteLine("Player health " + player.health);
	}
}
