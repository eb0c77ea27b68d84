// Stand-in for the Unity engine: its value types, art and the components that the host sets.
// Rendering and physics are not rebuilt: these hold what the scripts and the host set.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static Vector2 up { get { return new Vector2(0, 1); } }
		public static Vector2 operator *(Vector2 v, float f) { return new Vector2(v.x * f, v.y * f); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 right { get { return new Vector3(1, 0, 0); } }
		public static Vector3 left { get { return new Vector3(-1, 0, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator -(Vector3 v) { return new Vector3(-v.x, -v.y, -v.z); }
		public static Vector3 operator *(Vector3 v, float f) { return new Vector3(v.x * f, v.y * f, v.z * f); }
	}

	// stand-in: only the turn, as euler angles
	public struct Quaternion {
		public Vector3 eulerAngles;
		public static Quaternion identity { get { return new Quaternion(); } }
	}

	public struct Color {
		public float r, g, b, a;

		public Color(float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public struct Bounds {
		public Vector3 center, extents;
	}

	public enum Space { World, Self }

	public class HideInInspector : Attribute { }

	public class Sprite : Object { }

	public class AudioClip : Object { }

	public class Material {
		public Color color = new Color(1, 1, 1, 1);
	}

	public class Renderer : Component {
		public Material material = new Material();

		// a sprite is one unit across, so the bounds follow the object's scale
		public Bounds bounds { get { return new Bounds { center = transform.position, extents = transform.localScale * 0.5f }; } }
	}

	public class SpriteRenderer : Renderer {
		public Sprite sprite;
	}

	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public float gravityScale = 1;
		public float angularVelocity;
	}

	public class Collider2D : Component { }

	public class Collision2D {
		public GameObject gameObject;
	}

	// orthographic, and never turned
	public class Camera : Behaviour {
		public float orthographicSize = 5;

		public static Camera main {
			get {
				// Any Camera on an object tagged MainCamera counts, enabled or not; Unity returns
				// only the first enabled one.
				foreach (GameObject camera in GameObject.FindGameObjectsWithTag("MainCamera"))
					if (camera.GetComponent<Camera>() != null) return camera.GetComponent<Camera>();
				return null;
			}
		}

		public float aspect { get { return (float)Screen.width / Screen.height; } }

		public Vector3 ScreenToWorldPoint(Vector3 point) {
			Vector3 eye = transform.position;
			return new Vector3(eye.x + (point.x / Screen.width - 0.5f) * 2 * orthographicSize * aspect, eye.y + (point.y / Screen.height - 0.5f) * 2 * orthographicSize, eye.z + point.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 point) {
			Vector3 eye = transform.position;
			return new Vector3(((point.x - eye.x) / (2 * orthographicSize * aspect) + 0.5f) * Screen.width, ((point.y - eye.y) / (2 * orthographicSize) + 0.5f) * Screen.height, point.z - eye.z);
		}

		public Vector3 ScreenToViewportPoint(Vector3 point) {
			return new Vector3(point.x / Screen.width, point.y / Screen.height, point.z);
		}
	}

	public class AudioSource : Behaviour {
		public bool mute, isPlaying;

		// stand-in: the names of what was played, for the host to show
		public static List<string> played = new List<string>();

		// a disabled source plays nothing, as in the engine
		public void Play() {
			if (!enabled) return;
			isPlaying = true;
			played.Add(name);
		}

		public void Pause() {
			isPlaying = false;
		}

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) {
			played.Add(clip.name);
		}
	}

	public static class AudioListener {
		public static bool pause;
	}
}

namespace UnityEngine.UI {

	public class Text : Component {
		public string text;
	}

	public class Image : Component {
		public Sprite sprite;
	}
}
