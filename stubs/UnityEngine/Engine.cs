// A plain stand-in for the Unity engine, which can't be had here: the host's side, which holds the
// scene and runs it frame by frame. Called by the example and the tests, never by the game's scripts.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		internal static List<GameObject> scene = new List<GameObject>(), doomed = new List<GameObject>();
		internal static List<AudioSource> sounds = new List<AudioSource>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		// Objects in the scene that are active, with all their parents.
		internal static List<GameObject> Active() { return scene.FindAll(g => g.activeInHierarchy); }

		// The components of type T on active objects.
		internal static List<T> All<T>() where T : Component {
			var list = new List<T>();
			foreach(GameObject g in Active())
				foreach(Component c in g.components)
					if(c is T k)
						list.Add(k);
			return list;
		}

		internal static bool Call(Component c, string name, object value) {
			MethodInfo m = c.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if(m != null)
				m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { value }, null);
			return m != null;
		}

		public static void Step(float seconds) {
			sounds.ForEach(s => s.Stop());
			sounds.Clear();
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;

			// What Start creates starts in this frame too; what Update creates, in the next.
			List<MonoBehaviour> waiting;
			do {
				waiting = All<MonoBehaviour>().FindAll(m => !m.started);
				foreach(MonoBehaviour m in waiting)
					if(m.gameObject.activeInHierarchy) {
						m.started = true;
						Call(m, "Start", null);
					}
			} while(waiting.Count > 0);
			foreach(MonoBehaviour m in All<MonoBehaviour>())
				if(m.started && m.gameObject.activeInHierarchy)
					Call(m, "Update", null);

			var now = new HashSet<(Collider, Collider)>();
			List<Collider> colliders = All<Collider>();
			foreach(Collider a in colliders)
				foreach(Collider b in colliders)
					if((a.isTrigger || b.isTrigger) && Physics.Overlap(a, b) && now.Add((a, b)) && !touching.Contains((a, b)))
						a.gameObject.SendMessage("OnTriggerEnter", b, SendMessageOptions.DontRequireReceiver);
			touching = now;

			foreach(GameObject g in Active()) {
				Rigidbody body = g.GetComponent<Rigidbody>();
				if(body != null)
					g.transform.position = g.transform.position + body.velocity * Time.deltaTime;
			}

			foreach(GameObject g in doomed) {
				g.transform.Attach(null);
				Remove(g, true);
			}
			doomed.Clear();
			Input.down.Clear();
		}

		static void Remove(GameObject g, bool destroy) {
			scene.Remove(g);
			foreach(Transform t in g.transform)
				Remove(t.gameObject, destroy);
			if(destroy) {
				g.destroyed = true;
				g.components.ForEach(c => c.destroyed = true);
			}
		}

		// Takes an object and its children out of the scene, to serve only as Instantiate's original.
		public static GameObject Prefab(GameObject gameObject) {
			Remove(gameObject, false);
			return gameObject;
		}

		// Empties the scene and starts time, input and physics anew.
		public static void Clear() {
			scene.Clear();
			doomed.Clear();
			sounds.Clear();
			touching.Clear();
			Time.time = Time.deltaTime = 0;
			Time.timeScale = 1;
			Input.held.Clear();
			Input.down.Clear();
			Physics.ignored.Clear();
			Application.loadedLevelName = null;
		}
	}
}
