// Stand-in for the Unity engine: time, the device (screen, input, network), saved settings,
// logging and the immediate-mode GUI, which keeps what is drawn instead of drawing it.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public static class Time {
		public static float timeScale = 1;
		public static float deltaTime;
		internal static float scaledTime, realTime;
	}

	public class WaitForSecondsRealtime {
		internal float until;

		public WaitForSecondsRealtime(float time) {
			until = Time.realTime + time;
		}
	}

	public static class Screen {
		public static int width = 720;
		public static int height = 1280;
	}

	public static class Input {
		public static Vector3 mousePosition;
		public static int touchCount;

		// stand-in: the host sets the pointer's state for each frame
		public static bool buttonDown, buttonHeld;

		public static bool GetMouseButtonDown(int button) {
			return button == 0 && buttonDown;
		}

		public static bool GetMouseButton(int button) {
			return button == 0 && buttonHeld;
		}
	}

	public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

	public static class Application {
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
	}

	// kept in memory for the run
	public static class PlayerPrefs {
		static Dictionary<string, object> values = new Dictionary<string, object>();

		public static int GetInt(string key) {
			return values.TryGetValue(key, out object value) && value is int number ? number : 0;
		}

		public static void SetInt(string key, int value) {
			values[key] = value;
		}

		public static float GetFloat(string key) {
			return values.TryGetValue(key, out object value) && value is float number ? number : 0;
		}

		public static void SetFloat(string key, float value) {
			values[key] = value;
		}

		public static void DeleteAll() {
			values.Clear();
		}
	}

	public static class Random {
		static System.Random generator = new System.Random();

		// the upper bound is left out
		public static int Range(int min, int max) {
			return generator.Next(min, max);
		}
	}

	public static class Mathf {
		public static int FloorToInt(float f) {
			return (int)Math.Floor(f);
		}
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}

		public static void LogError(object message) {
			Console.WriteLine("error: " + message);
		}
	}

	public enum TextAnchor { UpperLeft, UpperCenter }

	public class GUIContent {
		public string text;

		public GUIContent(string text) {
			this.text = text;
		}
	}

	public class GUIStyleState {
		public Color textColor;
	}

	public class GUIStyle {
		public TextAnchor alignment;
		public GUIStyleState normal = new GUIStyleState();
		public int fontSize = 12;

		public GUIStyle() { }

		public GUIStyle(GUIStyle other) {
			alignment = other.alignment;
			normal.textColor = other.normal.textColor;
			fontSize = other.fontSize;
		}

		// no fonts here: a character is taken as 0.6 of the font size wide
		public Vector2 CalcSize(GUIContent content) {
			return new Vector2(content.text.Length * fontSize * 0.6f, fontSize * 1.2f);
		}
	}

	public class GUISkin {
		public GUIStyle label = new GUIStyle();
	}

	public static class GUI {
		static GUISkin defaultSkin = new GUISkin();
		static GUISkin current = defaultSkin;
		static Rect window;

		// stand-in: each text drawn in the last frame, with its rect, for the host to show
		public static List<(string text, Rect rect)> drawn = new List<(string, Rect)>();

		public delegate void WindowFunction(int id);

		// no skin set means the default one
		public static GUISkin skin { get { return current; } set { current = value ?? defaultSkin; } }

		public static void Label(Rect position, string text, GUIStyle style) {
			drawn.Add((text, position));
		}

		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text) {
			drawn.Add((text, clientRect));
			window = clientRect;
			func(id);
			window = new Rect();
			return clientRect;
		}

		// true when the pointer went down inside it in this frame; GUI's y axis points down
		public static bool Button(Rect position, string text) {
			drawn.Add(("[" + text + "]", position));
			float x = Input.mousePosition.x - window.x - position.x;
			float y = Screen.height - Input.mousePosition.y - window.y - position.y;
			return Input.buttonDown && x >= 0 && y >= 0 && x < position.width && y < position.height;
		}
	}
}
