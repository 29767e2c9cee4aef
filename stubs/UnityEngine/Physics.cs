// A plain stand-in for the Unity engine, which can't be had here: colliders, bodies and ray casts
// that the game's scripts call, written from their calls. Every collider is a sphere of radius round
// its object's position.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class Collider : Component {
		public float radius = 0.5f;
		public bool isTrigger;
	}

	public class CharacterController : Collider {
		// Moves, then reports each solid collider that it now overlaps.
		public void Move(Vector3 motion) {
			transform.position = transform.position + motion;
			foreach(Collider c in Engine.All<Collider>())
				if(!c.isTrigger && Physics.Overlap(this, c) && !Physics.ignored.Contains((this, c)))
					gameObject.SendMessage("OnControllerColliderHit", new ControllerColliderHit { gameObject = c.gameObject, collider = c }, SendMessageOptions.DontRequireReceiver);
		}
	}

	public class ControllerColliderHit {
		public GameObject gameObject;
		public Collider collider;
	}

	public class Rigidbody : Component {
		public Vector3 velocity;
		public float mass = 1;
		public void AddForceAtPosition(Vector3 force, Vector3 position) { velocity = velocity + force * (1 / mass); }
	}

	public struct LayerMask {
		public int value;
	}

	public struct Ray {
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction * (1 / Vector3.Distance(Vector3.zero, direction)); }
	}

	public struct RaycastHit {
		public Vector3 point;
		public Collider collider;
		public Rigidbody rigidbody;
	}

	public static class Physics {
		internal static HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)>();

		public static void IgnoreCollision(Collider collider1, Collider collider2) {
			ignored.Add((collider1, collider2));
			ignored.Add((collider2, collider1));
		}

		internal static bool Overlap(Collider a, Collider b) {
			return a.gameObject != b.gameObject && Vector3.Distance(a.transform.position, b.transform.position) < a.radius + b.radius;
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance) {
			return Raycast(new Ray(origin, direction), out hitInfo, distance, -1);
		}

		// The nearest collider in the mask's layers that the ray meets within distance; one that
		// holds the origin is not hit.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask) {
			hitInfo = new RaycastHit();
			foreach(Collider c in Engine.All<Collider>()) {
				Vector3 toCentre = c.transform.position - ray.origin;
				float along = Vector3.Dot(toCentre, ray.direction), r2 = c.radius * c.radius;
				float miss = Vector3.Dot(toCentre, toCentre) - along * along;
				if((layerMask & 1 << c.gameObject.layer) == 0 || Vector3.Dot(toCentre, toCentre) <= r2 || miss > r2)
					continue;
				float t = along - (float)Math.Sqrt(r2 - miss);
				if(t < 0 || t > distance)
					continue;
				distance = t;
				hitInfo = new RaycastHit { point = ray.origin + ray.direction * t, collider = c };
				for(Transform b = c.transform; b != null && hitInfo.rigidbody == null; b = b.parent)
					hitInfo.rigidbody = b.GetComponent<Rigidbody>();
			}
			return hitInfo.collider != null;
		}
	}
}
