// A plain stand-in for the Unity engine, which can't be had here: the object model that the game's
// scripts call (Object, GameObject, Component, MonoBehaviour, Transform), written from their calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;

		static bool Alive(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

		// A destroyed object compares equal to null, as in the engine.
		public static bool operator ==(Object a, Object b) { return Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true; }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return Alive(o); }

		// Copies a GameObject with its components and children; references into the original point
		// at the copy's own.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			var map = new Dictionary<object, object>();
			// The cast makes a component passed in throw here, whereas Unity's Instantiate copies
			// the component's whole GameObject and returns the copied component.
			GameObject copy = ((GameObject)original).Copy(map, null);
			foreach(object o in map.Values)
				if(o is Component c)
					c.Remap(map);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		// Takes effect at the end of the frame.
		public static void Destroy(Object obj) { Engine.doomed.Add((GameObject)obj); }

		public static Object[] FindObjectsOfType(Type type) {
			var found = new List<Object>();
			foreach(GameObject g in Engine.Active())
				found.AddRange(g.components.FindAll(type.IsInstanceOfType));
			var list = (Object[])Array.CreateInstance(type, found.Count);
			found.CopyTo(list);
			return list;
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute {
		internal Type type;
		public RequireComponent(Type requiredComponent) { type = requiredComponent; }
	}

	public class GameObject : Object {
		internal string name;
		internal bool activeSelf = true;
		internal List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public int layer;
		public Transform transform { get; }

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.scene.Add(this);
		}

		public bool active { get { return activeSelf; } set { SetActive(value); } }
		public void SetActive(bool value) { activeSelf = value; }
		internal bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public T AddComponent<T>() where T : Component, new() { return (T)AddComponent(typeof(T)); }

		Component AddComponent(Type type) {
			foreach(RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if(GetComponent(r.type) == null)
					AddComponent(r.type);
			// This stub calls no Awake on the new component, while Unity calls Awake as the
			// component is added.
			var c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			// Public strings and arrays start empty, as the editor serialises them.
			foreach(FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public))
				if(f.GetValue(c) == null && (f.FieldType == typeof(string) || f.FieldType.IsArray))
					f.SetValue(c, f.FieldType.IsArray ? Array.CreateInstance(f.FieldType.GetElementType(), 0) : "");
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		Component GetComponent(Type type) { return components.Find(type.IsInstanceOfType); }

		/// <summary>
		/// This stub searches inactive objects too; Unity's GetComponentInChildren returns only
		/// components on active objects.
		/// </summary>
		public T GetComponentInChildren<T>() where T : Component {
			T c = GetComponent<T>();
			foreach(Transform t in transform)
				if(c == null)
					c = t.gameObject.GetComponentInChildren<T>();
			return c;
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }

		public void SendMessage(string methodName, object value, SendMessageOptions options) {
			bool received = false;
			foreach(Component c in components.ToArray())
				received |= c is MonoBehaviour && Engine.Call(c, methodName, value);
			if(!received && options == SendMessageOptions.RequireReceiver)
				Console.WriteLine("SendMessage " + methodName + " has no receiver!");
		}

		internal GameObject Copy(Dictionary<object, object> map, Transform parent) {
			// Each copy keeps its original's name, whereas Unity appends "(Clone)" to the name of
			// the root copy.
			var copy = new GameObject(name) { tag = tag, layer = layer, activeSelf = activeSelf };
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localRotation = transform.localRotation;
			copy.transform.localScale = transform.localScale;
			copy.transform.Attach(parent);
			map[this] = copy;
			map[transform] = copy.transform;
			foreach(Component c in components)
				if(!(c is Transform)) {
					Component k = c.Copy();
					copy.components.Add(k);
					map[c] = k;
				}
			foreach(Transform t in transform)
				t.gameObject.Copy(map, copy.transform);
			return copy;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() where T : Component { return gameObject.GetComponentInChildren<T>(); }

		internal Component Copy() {
			// MemberwiseClone copies every field, private ones included, while Unity's Instantiate
			// copies only serialised fields.
			var c = (Component)MemberwiseClone();
			if(c is MonoBehaviour m)
				m.started = false;
			return c;
		}

		internal void Remap(Dictionary<object, object> map) {
			if(this is Transform)
				return;
			for(Type t = GetType(); t != typeof(Object); t = t.BaseType)
				foreach(FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					object v = f.GetValue(this), o;
					if(v is Object[] a) {
						a = (Object[])a.Clone();
						for(int i = 0; i < a.Length; i++)
							if(!ReferenceEquals(a[i], null) && map.TryGetValue(a[i], out o))
								a[i] = (Object)o;
						f.SetValue(this, a);
					}
					else if(v != null && map.TryGetValue(v, out o))
						f.SetValue(this, o);
				}
		}
	}

	public class MonoBehaviour : Component {
		internal bool started;
	}

	// Position and rotation are kept relative to the parent.
	public class Transform : Component, IEnumerable {
		internal Vector3 localPosition;
		internal Quaternion localRotation = Quaternion.identity;
		Transform up;
		List<Transform> children = new List<Transform>();
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Vector3 position {
			// Parent scale is left out here; in Unity, a child's world position is scaled by its
			// parents' localScale.
			get { return up == null ? localPosition : up.position + up.rotation * localPosition; }
			set { localPosition = up == null ? value : Quaternion.Inverse(up.rotation) * (value - up.position); }
		}

		public Quaternion rotation {
			get { return up == null ? localRotation : up.rotation * localRotation; }
			set { value = value.Normalised(); localRotation = up == null ? value : Quaternion.Inverse(up.rotation) * value; }
		}

		public Vector3 forward { get { return rotation * new Vector3(0, 0, 1); } }
		public Transform root { get { return up == null ? this : up.root; } }

		public Transform parent {
			get { return up; }
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				Attach(value);
				position = p;
				rotation = r;
			}
		}

		internal void Attach(Transform parent) {
			if(up != null)
				up.children.Remove(this);
			up = parent;
			if(parent != null)
				parent.children.Add(this);
		}

		public void Translate(Vector3 translation) { position = position + rotation * translation; }
		public void Rotate(float xAngle, float yAngle, float zAngle) { rotation = rotation * Quaternion.Euler(xAngle, yAngle, zAngle); }
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
	}
}
