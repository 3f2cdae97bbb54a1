// Stand-in for the engine's own loop, the host's side: it builds the scenes it was given by name,
// runs the frames with the keys held in each, and delivers clicks, typing and incoming RPCs.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Host {
		public static List<GameObject> scene = new List<GameObject>();
		// What the last frame showed (TextMesh texts, then the GUI's records) and what was printed.
		public static List<string> shown = new List<string>(), printed = new List<string>();
		public static string click, typed;
		public static bool quit;
		internal static string levelToLoad;
		internal static HashSet<KeyCode> held = new HashSet<KeyCode>(), before = new HashSet<KeyCode>();
		internal static List<Object> destroyed = new List<Object>();
		private static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		private static HashSet<(CharacterController, Collider)> touching = new HashSet<(CharacterController, Collider)>();

		public static void Register(string name, Action build) {
			scenes[name] = build;
		}

		public static void Load(string name) {
			scene.Clear();
			touching.Clear();
			destroyed.Clear();
			levelToLoad = null;
			Application.loadedLevelName = name;
			scenes[name]();
		}

		// Frames at 30 a second for that long, at least one, until Application.Quit.
		public static void Run(float seconds, params KeyCode[] keys) {
			for (int frames = Math.Max(1, (int)Math.Round(seconds * 30)); frames > 0 && !quit; frames--)
				Step(1 / 30f, keys);
		}

		public static void Step(float deltaTime, params KeyCode[] keys) {
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			before = held;
			held = new HashSet<KeyCode>(keys);
			foreach (Component component in scene.SelectMany(g => g.components).Where(c => !c.awoken).ToArray()) {
				component.awoken = true;
				Call(component, "Awake");
			}
			Each(b => { if (!b.started) { b.started = true; Call(b, "Start"); } });
			Each(b => Call(b, "Update"));
			Triggers();
			shown = Live().SelectMany(g => g.components.OfType<TextMesh>()).Select(t => t.text).Where(t => !string.IsNullOrEmpty(t)).ToList();
			Each(b => Call(b, "OnGUI"));
			click = typed = null;
			foreach (GameObject g in destroyed.OfType<GameObject>())
				Remove(g);
			destroyed.Clear();
			if (levelToLoad != null)
				Load(levelToLoad);
		}

		// An RPC from another player, to the methods marked [RPC] on the objects with a NetworkView.
		public static void Rpc(string name, params object[] args) {
			NetworkMessageInfo info = new NetworkMessageInfo { sender = new NetworkPlayer { index = 1 } };
			foreach (NetworkView view in Live().SelectMany(g => g.components.OfType<NetworkView>()))
				foreach (Component component in view.gameObject.components.ToArray()) {
					if (component.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.IsDefined(typeof(RPC)) != true)
						continue;
					Call(component, name, args);
					Call(component, name, args.Append(info).ToArray());
				}
		}

		public static void Print(string line) {
			printed.Add(line);
			Console.WriteLine(line);
		}

		internal static GameObject[] Live() {
			return scene.Where(g => g.active).ToArray();
		}

		// Calls the method, public or private, where it takes exactly these arguments.
		internal static void Call(object target, string method, params object[] args) {
			MethodInfo found = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (found != null && found.GetParameters().Length == args.Length)
				found.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
		}

		private static void Each(Action<MonoBehaviour> run) {
			foreach (MonoBehaviour behaviour in scene.SelectMany(g => g.components).OfType<MonoBehaviour>().ToArray())
				if (behaviour.enabled && behaviour.gameObject.active)
					run(behaviour);
		}

		// A trigger that a CharacterController comes to overlap gets OnTriggerEnter once per entry.
		private static void Triggers() {
			Collider[] colliders = Live().SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled).ToArray();
			HashSet<(CharacterController, Collider)> now = new HashSet<(CharacterController, Collider)>(
				from mover in colliders.OfType<CharacterController>()
				from zone in colliders
				where zone.isTrigger && zone.gameObject != mover.gameObject
					&& Vector3.Distance(mover.transform.position, zone.transform.position) < mover.radius + zone.radius
				select (mover, zone));
			foreach ((CharacterController mover, Collider zone) in now.Except(touching).ToArray())
				zone.gameObject.SendMessage("OnTriggerEnter", mover);
			touching = now;
		}

		private static void Remove(GameObject g) {
			scene.Remove(g);
			g.transform.parent = null;
			foreach (Transform child in g.transform.children.ToArray())
				Remove(child.gameObject);
		}
	}
}
