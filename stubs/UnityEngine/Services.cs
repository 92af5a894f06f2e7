// Stand-in for the Unity engine, which can't run here and is not rebuilt: its static services,
// with only the members that the game's scripts call. What a player would see or open is
// printed, as there is no screen or browser; device facts come from this machine.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Runtime.InteropServices;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime => 0.02f;
		public static float time => Engine.frame * deltaTime;
	}

	public static class Screen
	{
		public static int width = 1280, height = 720;

		public static void SetResolution (int width, int height, bool fullscreen) {
			Screen.width = width;
			Screen.height = height;
		}
	}

	public static class Input
	{
		public static bool GetMouseButtonDown (int button) => Engine.down.Contains(button);
		public static bool GetMouseButtonUp (int button) => Engine.up.Contains(button);
	}

	public static class GUI
	{
		public static bool Button (Rect position, string text) => Button(position, text, null);

		// True in the frame whose click falls inside position; the first such button takes the click.
		public static bool Button (Rect position, string text, GUIStyle style) {
			Engine.drawn.Add((text, position, style));
			if (!(Engine.click is (float x, float y)) || x < position.x || y < position.y || x >= position.x + position.width || y >= position.y + position.height) return false;
			Engine.click = null;
			return true;
		}
	}

	public static class GUILayout
	{
		public static void Label (string text) {
			Engine.drawn.Add((text, null, null));
		}
	}

	public static class RenderSettings
	{
		public static Material skybox;
	}

	public struct RaycastHit
	{
		public Transform transform;
	}

	public static class Physics
	{
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo) => Raycast(origin, direction, out hitInfo, float.PositiveInfinity);

		// The nearest enabled collider along the ray, leaving out one that the ray starts inside.
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) {
			hitInfo = new RaycastHit();
			Vector3 d = direction * (1 / direction.magnitude);
			float nearest = maxDistance;
			foreach (Collider c in Engine.objects.Where(o => o.active).SelectMany(o => o.components.OfType<Collider>()).Where(c => c.enabled)) {
				Vector3 m = origin - c.transform.position;
				float b = Vector3.Dot(m, d), outside = Vector3.Dot(m, m) - c.radius * c.radius, along = -b - (float)Math.Sqrt(b * b - outside);
				if (outside > 0 && along >= 0 && along <= nearest) {
					nearest = along;
					hitInfo.transform = c.transform;
				}
			}
			return hitInfo.transform != null;
		}
	}

	public static class Debug
	{
		public static void Log (object message) {
			Console.WriteLine(message);
		}

		public static void DrawRay (Vector3 start, Vector3 dir, Color color) {
		}
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();

		public static float Range (float min, float max) => min + (float)random.NextDouble() * (max - min);
	}

	// Kept in memory for the process.
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

		public static int GetInt (string key, int defaultValue = 0) => prefs.TryGetValue(key, out object value) ? (int)value : defaultValue;
		public static string GetString (string key) => prefs.TryGetValue(key, out object value) ? (string)value : "";
		public static void SetInt (string key, int value) => prefs[key] = value;
		public static void SetString (string key, string value) => prefs[key] = value;
		public static bool HasKey (string key) => prefs.ContainsKey(key);
		public static void DeleteAll () => prefs.Clear();
	}

	public enum SystemLanguage { Chinese, English, French, German, Italian, Japanese, Polish, Portuguese, Russian, Spanish, Unknown }

	public static class Application
	{
		public static int loadedLevel;

		// From the machine's culture, e.g. "English (United States)".
		public static SystemLanguage systemLanguage => Enum.TryParse(CultureInfo.CurrentCulture.EnglishName.Split(' ')[0], out SystemLanguage language) ? language : SystemLanguage.Unknown;

		public static void OpenURL (string url) {
			Console.WriteLine("OpenURL " + url);
		}

		// The host replaces the scene at the end of the frame.
		public static void LoadLevel (int index) {
			Engine.levelToLoad = index;
		}

		public static void Quit () {
			Engine.quit = true;
			Console.WriteLine("Quit");
		}
	}

	public enum DeviceType { Unknown, Handheld, Console, Desktop }

	public static class SystemInfo
	{
		public static int processorCount = Environment.ProcessorCount;
		public static DeviceType deviceType = DeviceType.Desktop;
		public static string operatingSystem => RuntimeInformation.OSDescription;
		public static string deviceModel => Environment.MachineName;
		public static string processorType => RuntimeInformation.ProcessArchitecture.ToString();
		public static int systemMemorySize => (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes >> 20);
		public static string deviceUniqueIdentifier => File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id").Trim() : Environment.MachineName;
		public static string graphicsDeviceName => "none (engine stand-in)";
		public static int graphicsMemorySize => 0;
		public static string graphicsDeviceVersion => "none (engine stand-in)";
		public static string graphicsDeviceVendor => "none (engine stand-in)";
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}

	// Sends its GET at once, through HttpClient, which follows the http_proxy setting.
	public class WWW
	{
		public string error;

		public WWW (string url) {
			try {
				using (HttpClient http = new HttpClient()) http.GetAsync(url).GetAwaiter().GetResult().EnsureSuccessStatusCode();
			} catch (Exception e) when (e is HttpRequestException || e is OperationCanceledException) {
				error = e.Message;
			}
		}

		public static string EscapeURL (string s) => WebUtility.UrlEncode(s);
	}
}
