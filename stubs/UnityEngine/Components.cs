// A plain stand-in for the Unity engine, which can't be had here: the renderers, text, sound and
// camera that the game's scripts call, written from their calls. Nothing is drawn or heard.
using System;

namespace UnityEngine {
	public class Material : Object {
		public Color color = new Color(1, 1, 1, 1);
		public Vector2 mainTextureOffset;
	}

	public class Renderer : Component {
		public Material material = new Material();
	}

	public class TextMesh : Component {
		public string text;
		public int fontSize;
	}

	// A played sound counts as playing until the next frame begins.
	public class AudioSource : Component {
		public bool isPlaying { get; private set; }

		public void Play() {
			isPlaying = true;
			Engine.sounds.Add(this);
		}

		public void Stop() { isPlaying = false; }
	}

	public class Camera : Component {
		public float fieldOfView = 60;

		// The first active camera tagged "MainCamera".
		public static Camera mainCamera {
			get {
				foreach(Camera c in FindObjectsOfType(typeof(Camera)))
					if(c.tag == "MainCamera")
						return c;
				return null;
			}
		}

		public Vector3 WorldToScreenPoint(Vector3 position) {
			Vector3 q = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float f = Screen.height / 2f / (float)Math.Tan(fieldOfView * Math.PI / 360);
			return new Vector3(Screen.width / 2f + f * q.x / q.z, Screen.height / 2f + f * q.y / q.z, q.z);
		}
	}
}
