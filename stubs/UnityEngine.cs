// Stand-in for the Unity engine (its old Unity 3 API), which cannot be had here: only the members
// that the game's scripts, the example and the tests call, doing plain work on a scene kept in
// memory. Host.cs runs the frames.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {
	public enum KeyCode { None, Return, Escape, Tab, Space, LeftShift, A, D, E, F, N, S, W }
	public enum SendMessageOptions { DontRequireReceiver }
	public enum NetworkPeerType { Disconnected, Server, Client }
	public enum RPCMode { Others }

	public class ExecuteInEditMode : Attribute {}
	// Marks a method that another player may call by RPC.
	public class RPC : Attribute {}

	public class Object {
		public virtual string name { get; set; }

		public static void Destroy(Object obj) {
			// Only a GameObject is later taken out of the scene; a component passed here stays,
			// unlike Unity, which removes it.
			Host.destroyed.Add(obj);
		}

		public static Object FindObjectOfType(Type type) {
			return FindObjectsOfType(type).FirstOrDefault();
		}

		// The array's element type is the type asked for, so callers can cast it with 'as'.
		public static Object[] FindObjectsOfType(Type type) {
			Object[] found = Host.Live().SelectMany(g => type == typeof(GameObject) ? new Object[] { g } : g.components.Where(type.IsInstanceOfType).Cast<Object>()).ToArray();
			Object[] typed = (Object[])Array.CreateInstance(type, found.Length);
			found.CopyTo(typed, 0);
			return typed;
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public bool active = true;
		public Transform transform;
		internal List<Component> components = new List<Component>();
		internal NetworkPlayer? owner;

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Host.scene.Add(this);
		}

		public T AddComponent<T>() where T : Component {
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(string className) {
			return AddComponent(AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(className)).First(t => t != null));
		}

		internal Component AddComponent(Type type) {
			Component component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component {
			return components.OfType<T>().FirstOrDefault();
		}

		public bool CompareTag(string tag) {
			return this.tag == tag;
		}

		public void SetActiveRecursively(bool state) {
			active = state;
			foreach (Transform child in transform.children)
				child.gameObject.SetActiveRecursively(state);
		}

		public void SendMessage(string methodName, SendMessageOptions options) {
			SendMessage(methodName, new object[0]);
		}

		// Calls the method, public or private, on each component that has it with these arguments.
		public void SendMessage(string methodName, params object[] args) {
			// A method with no parameters is skipped when an argument is given, unlike Unity,
			// which calls it and drops the argument.
			foreach (Component component in components.ToArray())
				Host.Call(component, methodName, args);
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		// The switch of Behaviour, Renderer and Collider alike, kept here once.
		public bool enabled = true;
		internal bool awoken, started;

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Transform transform { get { return gameObject.transform; } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public NetworkView networkView { get { return GetComponent<NetworkView>(); } }

		public T GetComponent<T>() where T : Component {
			return gameObject.GetComponent<T>();
		}

		internal Component Copy() {
			return (Component)MemberwiseClone();
		}
	}

	public class Behaviour : Component {}
	public class MonoBehaviour : Behaviour {}

	// Positions are world positions; moving a transform moves its children with it.
	public class Transform : Component {
		private Vector3 place;
		private Transform up;
		internal List<Transform> children = new List<Transform>();
		/// <summary>
		/// Setting rotation leaves children where they are, unlike Unity, where they turn with
		/// their parent.
		/// </summary>
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Vector3 position {
			get { return place; }
			set {
				foreach (Transform child in children)
					child.position += value - place;
				place = value;
			}
		}

		public Transform parent {
			get { return up; }
			set {
				if (up != null) up.children.Remove(this);
				up = value;
				if (value != null) value.children.Add(this);
			}
		}

		public Transform GetChild(int index) {
			return children[index];
		}
	}

	public record struct Vector2(float x, float y) {
		public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
	}

	/// <summary>
	/// == compares exactly here, unlike Unity, whose == treats vectors a tiny distance apart as
	/// equal.
	/// </summary>
	public record struct Vector3(float x, float y, float z) {
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public float magnitude { get { return (float)Math.Sqrt(Dot(this, this)); } }

		public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
		public static Vector3 Cross(Vector3 a, Vector3 b) { return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }
		public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
	}

	public struct Quaternion {
		public float x, y, z, w;

		public static Quaternion identity { get { return new Quaternion { w = 1 }; } }

		public static Quaternion AngleAxis(float angle, Vector3 axis) {
			float half = angle * (float)Math.PI / 360, sin = (float)Math.Sin(half);
			return new Quaternion { x = axis.x * sin, y = axis.y * sin, z = axis.z * sin, w = (float)Math.Cos(half) };
		}

		public static Vector3 operator *(Quaternion q, Vector3 v) {
			Vector3 axis = new Vector3(q.x, q.y, q.z), twice = Vector3.Cross(axis, v) * 2;
			return v + twice * q.w + Vector3.Cross(axis, twice);
		}
	}

	public record struct Rect(float x, float y, float width, float height);
	public record struct Ray(Vector3 origin, Vector3 direction);

	public struct RaycastHit {
		public Collider collider;
		public float distance;
	}

	public static class Mathf {
		public static float Lerp(float a, float b, float t) { return a + (b - a) * Math.Clamp(t, 0, 1); }
		public static float Min(float a, float b) { return Math.Min(a, b); }
	}

	public static class Random {
		private static System.Random random = new System.Random();
		public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
		public static int Range(int min, int max) { return random.Next(min, max); }
	}

	public static class Time {
		public static float deltaTime, time;
	}

	public static class Screen {
		/// <summary>
		/// A fixed 800 by 600, where Unity gives the real screen size.
		/// </summary>
		public static int width = 800, height = 600;
		public static bool showCursor, lockCursor;
	}

	public static class RenderSettings {
		public static float fogDensity;
	}

	public static class Application {
		public static string loadedLevelName;
		public static void LoadLevel(string name) { Host.levelToLoad = name; }
		public static void Quit() { Host.quit = true; }
	}

	public static class Input {
		public static bool GetKey(KeyCode key) { return Host.held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return GetKey(key) && !Host.before.Contains(key); }
		public static bool GetButton(string buttonName) { return buttonName == "Jump" && GetKey(KeyCode.Space); }

		public static float GetAxis(string axisName) {
			// The value jumps straight to -1, 0 or 1, unlike Unity's GetAxis, which eases towards
			// it; any name other than Horizontal reads W and S.
			return axisName == "Horizontal" ? Axis(KeyCode.D, KeyCode.A) : Axis(KeyCode.W, KeyCode.S);
		}

		private static float Axis(KeyCode plus, KeyCode minus) {
			return (GetKey(plus) ? 1 : 0) - (GetKey(minus) ? 1 : 0);
		}
	}

	public class AudioClip : Object {
		public float length;
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool mute, playOnAwake;
		public float volume = 1;
		private float end = float.MinValue;

		public bool isPlaying { get { return Time.time < end; } }

		// The stand-in's loudspeaker prints the clip's name.
		public void Play() {
			if (clip == null) return;
			end = Time.time + clip.length;
			Host.Print("play " + clip.name);
		}

		void Awake() {
			if (playOnAwake) Play();
		}
	}

	public class Texture : Object {}
	public class Texture2D : Texture {}

	public class Material {
		public Texture mainTexture;
		public Vector2 mainTextureOffset;
		public Dictionary<string, Vector2> textureOffsets = new Dictionary<string, Vector2>();
		public void SetTextureOffset(string propertyName, Vector2 offset) { textureOffsets[propertyName] = offset; }
	}

	public class Renderer : Component {
		public Material material = new Material();
	}

	public class TextMesh : Component {
		public string text;
	}

	public class Animation : Behaviour {
		public bool isPlaying;
		/// <summary>
		/// isPlaying stays true until Stop, unlike Unity, where it turns false when the clip ends.
		/// </summary>
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class Light : Behaviour {}

	public class Rigidbody : Component {
		public bool isKinematic, useGravity = true;
	}

	// A sphere of this radius at its object's position.
	public class Collider : Component {
		public bool isTrigger;
		public float radius = 0.5f;
	}

	public class CharacterController : Collider {
		public float height = 2;
	}

	public class GUIStyle {}

	public class GUISkin {
		public GUIStyle GetStyle(string styleName) { return new GUIStyle(); }
	}

	public class Camera : Behaviour {
		public float fieldOfView = 60;

		/// <summary>
		/// The first enabled camera on an active object, whatever its tag, unlike Unity, which
		/// returns the camera tagged MainCamera.
		/// </summary>
		public static Camera main { get { return Host.Live().Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled); } }
		public static Camera mainCamera { get { return main; } }

		/// <summary>
		/// The screen point is ignored and the ray always runs straight ahead from the camera,
		/// unlike Unity, which aims it through that point.
		/// </summary>
		public Ray ScreenPointToRay(Vector3 position) {
			return new Ray(transform.position, transform.rotation * Vector3.forward);
		}
	}

	public static class Physics {
		// The nearest enabled collider of an active object in reach, passing over one the ray starts inside.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) {
			hitInfo = new RaycastHit();
			foreach (Collider collider in Host.Live().SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled)) {
				Vector3 toCenter = collider.transform.position - ray.origin;
				float along = Vector3.Dot(toCenter, ray.direction), aside = Vector3.Dot(toCenter, toCenter) - along * along, reach = collider.radius * collider.radius;
				if (toCenter.magnitude <= collider.radius || aside > reach) continue;
				float hit = along - (float)Math.Sqrt(reach - aside);
				if (hit >= 0 && hit <= distance && (hitInfo.collider == null || hit < hitInfo.distance))
					hitInfo = new RaycastHit { collider = collider, distance = hit };
			}
			return hitInfo.collider != null;
		}
	}

	// Each control records its text for the frame; the host clicks a button or types by its label.
	public static class GUI {
		public static void Label(Rect position, string text) { Host.shown.Add(text); }
		public static void Label(Rect position, Texture image) { Host.shown.Add(image.name); }
		public static void Label(Rect position, string text, GUIStyle style) { Label(position, text); }

		public static bool Button(Rect position, string text) {
			Label(position, text);
			return text == Host.click;
		}

		public static string TextField(Rect position, string text) {
			text = Host.typed ?? text;
			Label(position, text);
			return text;
		}
	}

	public static class Resources {
		// The files under Resources/<path> beside the program, in name order, as textures.
		public static Object[] LoadAll(string path, Type systemTypeInstance) {
			// The type argument is ignored and every file becomes a Texture2D, unlike Unity, which
			// returns only assets of the type asked for.
			return Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Resources", path)).OrderBy(f => f, StringComparer.Ordinal)
				.Select(f => new Texture2D { name = Path.GetFileNameWithoutExtension(f) }).ToArray();
		}
	}

	// The legacy network as one peer: nothing is dialled, and what is sent is printed.
	public struct NetworkPlayer {
		public int index;
		public string ipAddress { get { return "127.0.0.1"; } }
		public override string ToString() { return index.ToString(); }
	}

	public struct NetworkMessageInfo {
		public NetworkPlayer sender;
	}

	public class NetworkView : Behaviour {
		public void RPC(string name, RPCMode mode, params object[] args) {
			Host.Print("RPC " + name + " to " + mode + ": " + string.Join(", ", args));
		}

		public void RPC(string name, NetworkPlayer target, params object[] args) {
			Host.Print("RPC " + name + " to player " + target + ": " + string.Join(", ", args));
		}
	}

	public static class Network {
		public static NetworkPeerType peerType;
		public static bool isServer { get { return peerType == NetworkPeerType.Server; } }
		public static NetworkPlayer player { get { return new NetworkPlayer(); } }

		public static void InitializeServer(int connections, int listenPort, bool useNat) {
			peerType = NetworkPeerType.Server;
		}

		public static void Connect(string IP, int remotePort) {
			peerType = NetworkPeerType.Client;
			// The connection succeeds at once and within this call, unlike Unity, which connects
			// later and may fail.
			foreach (GameObject g in Host.Live())
				g.SendMessage("OnConnectedToServer", SendMessageOptions.DontRequireReceiver);
		}

		public static void Disconnect() {
			peerType = NetworkPeerType.Disconnected;
		}

		// An active copy of the prefab, owned by this peer.
		public static Object Instantiate(Object prefab, Vector3 position, Quaternion rotation, int group) {
			GameObject original = (GameObject)prefab, copy = new GameObject(original.name) { tag = original.tag, owner = player };
			foreach (Component component in original.components.Skip(1)) {
				// Each component is a shallow copy, so fields pointing at the prefab's objects
				// still point there, unlike Unity, which points them at the copy's own.
				Component part = component.Copy();
				part.gameObject = copy;
				part.awoken = part.started = false;
				copy.components.Add(part);
			}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		public static void DestroyPlayerObjects(NetworkPlayer playerToDestroy) {
			foreach (GameObject g in Host.scene.Where(g => g.owner.Equals(playerToDestroy)).ToArray())
				Object.Destroy(g);
		}

		// The scripts send no buffered RPC, so there is nothing buffered to drop.
		public static void RemoveRPCs(NetworkPlayer playerToRemove, int group) {}
	}
}
