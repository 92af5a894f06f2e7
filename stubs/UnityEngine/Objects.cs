// Stand-in for the Unity engine, which can't run here and is not rebuilt: its objects and
// components, with only the members that the game's scripts call and that the host in example/
// and the tests use to build scenes and read them. Nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		// The GameObject leaves the scene t seconds later.
		public static void Destroy (Object obj, float t) {
			// Unlike Unity, where Destroy on a component removes only that component, this stub
			// always takes out the whole GameObject and its children.
			Engine.destroys.Add((GameObjectOf(obj), Time.time + t));
		}

		public static void DestroyObject (Object obj) {
			// The object and its children leave the scene at once, where Unity destroys at the end
			// of the frame.
			Engine.Remove(GameObjectOf(obj));
		}

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			GameObject source = GameObjectOf(original);
			// Only name, tag, position and rotation are copied; Unity also clones the components
			// and children.
			GameObject copy = new GameObject(source.name + "(Clone)") { tag = source.tag };
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return original is GameObject ? copy : copy.transform;
		}

		static GameObject GameObjectOf (Object obj) => obj as GameObject ?? ((Component)obj).gameObject;
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public bool active = true;
		public readonly List<Component> components = new List<Component>();
		public Transform transform;

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public static GameObject Find (string name) => Engine.objects.FirstOrDefault(o => o.active && o.name == name);

		public static GameObject FindWithTag (string tag) => Engine.objects.FirstOrDefault(o => o.active && o.tag == tag);

		// The script class of that name, from the scripts' assembly.
		public Component AddComponent (string className) => AddComponent(Type.GetType(className + ", Assembly-CSharp", true));

		public T AddComponent<T> () where T : Component => (T)AddComponent(typeof(T));

		Component AddComponent (Type type) {
			Component component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			components.Add(component);
			Engine.Call(component, "Awake");
			return component;
		}

		public T GetComponent<T> () where T : Component => components.OfType<T>().FirstOrDefault();

		public GUIText guiText => GetComponent<GUIText>();
		public Light light => GetComponent<Light>();
		public Camera camera => GetComponent<Camera>();
		public Renderer renderer => GetComponent<Renderer>();
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public Animation animation => gameObject.GetComponent<Animation>();
		public AudioSource audio => gameObject.GetComponent<AudioSource>();
		public Collider collider => gameObject.GetComponent<Collider>();
		public Rigidbody rigidbody => gameObject.GetComponent<Rigidbody>();
		public Renderer renderer => gameObject.GetComponent<Renderer>();
		public GUITexture guiTexture => gameObject.GetComponent<GUITexture>();

		public Component[] GetComponentsInChildren (Type type) => transform.Tree().SelectMany(t => t.gameObject.components).Where(type.IsInstanceOfType).ToArray();

		public void SendMessage (string methodName, object value) {
			List<Component> receivers = gameObject.active ? gameObject.components.Where(c => Engine.Method(c, methodName) != null).ToList() : new List<Component>();
			if (receivers.Count == 0) Debug.Log("SendMessage " + methodName + " has no receiver!");
			foreach (Component receiver in receivers) Engine.Call(receiver, methodName, value);
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		public void StartCoroutine (IEnumerator routine) {
			Engine.Step(this, routine);
		}

		public void Invoke (string methodName, float time) {
			Engine.invokes.Add((this, methodName, Time.time + time));
		}

		public static void print (object message) {
			Debug.Log(message);
		}
	}

	public class Transform : Component
	{
		/// <summary>
		/// A plain field: moving a parent here leaves its children's positions unchanged, unlike
		/// Unity.
		/// </summary>
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);
		readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Transform parent {
			get => parentTransform;
			set {
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}

		public Vector3 forward => rotation * Vector3.forward;

		public void DetachChildren () {
			foreach (Transform child in children.ToList()) child.parent = null;
		}

		// This transform and all below it.
		internal IEnumerable<Transform> Tree () => children.SelectMany(c => c.Tree()).Prepend(this);
	}

	public class Animation : Component
	{
		// The clip playing, null when stopped.
		public string playing;
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public void Play (string animation) {
			playing = animation;
		}

		public void Stop () {
			playing = null;
		}

		public AnimationState this[string name] => states.TryGetValue(name, out AnimationState state) ? state : states[name] = new AnimationState();
	}

	public class AnimationState
	{
		public float speed = 1;
	}

	public class AudioSource : Component
	{
		public float volume = 1;

		public void PlayOneShot (AudioClip clip, float volumeScale) {
			// Prints the clip's name and ignores volumeScale instead of playing sound.
			Console.WriteLine(gameObject.name + " plays " + clip.name);
		}
	}

	public class AudioClip : Object {}
	public class Font : Object {}
	public class Material : Object {}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	// A sphere of radius around its object, which Physics.Raycast hits.
	public class Collider : Component
	{
		public bool enabled = true;
		public float radius = 1;
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
	}

	public class Light : Component
	{
		public float intensity = 1;
	}

	public class Camera : Component
	{
		public float farClipPlane = 1000;
	}

	public class GUIText : Component
	{
		public Font font;
	}

	public class GUITexture : Component
	{
		public Rect pixelInset;
	}

	public class GUIStyle
	{
		public string name;
		public Font font;
	}
}
