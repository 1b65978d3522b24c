// Stand-in for the Unity engine (UnityEngine): the player's services (input, screen, time, saved
// preferences, log, resources, levels) as state that the host sets, and Player, the host's hook
// that plays the player loop over every GameObject.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace UnityEngine {
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum SystemLanguage { Chinese, English, Unknown }

	public struct Touch {
		public TouchPhase phase;
		public Vector2 position;
	}

	public static class Input {
		// Host: y grows upward from the bottom of the screen.
		public static Vector3 mousePosition;
		// Host: button 0 is held in this frame, or was let go in this frame.
		public static bool mouseHeld;
		public static bool mouseReleased;
		public static Touch[] touches = new Touch[0];

		public static int touchCount { get { return touches.Length; } }

		public static bool GetMouseButton(int button) {
			return button == 0 && mouseHeld;
		}

		public static bool GetMouseButtonUp(int button) {
			return button == 0 && mouseReleased;
		}

		public static Touch GetTouch(int index) {
			return touches[index];
		}
	}

	// Host: the screen's size, a 768x1366 one until it is set.
	public static class Screen {
		public static int width = 768;
		public static int height = 1366;
	}

	public static class Time {
		public static float time;
		public static float timeSinceLevelLoad;
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}

		public static void LogError(object message) {
			Console.WriteLine("error: " + message);
		}
	}

	// Kept in memory for the run.
	public static class PlayerPrefs {
		public static readonly SortedDictionary<string, object> values = new SortedDictionary<string, object>();

		public static void SetString(string key, string value) {
			values[key] = value;
		}

		public static string GetString(string key) {
			return values.TryGetValue(key, out object value) && value is string ? (string) value : string.Empty;
		}

		public static void SetInt(string key, int value) {
			values[key] = value;
		}

		public static int GetInt(string key) {
			return values.TryGetValue(key, out object value) && value is int ? (int) value : 0;
		}

		public static void Save() {
		}
	}

	public static class Resources {
		// A text file under Resources/ beside the program, named without its extension.
		public static Object Load(string path) {
			string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			string[] files = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*") : new string[0];
			if (files.Length == 0) {
				return null;
			}
			TextAsset asset = new TextAsset();
			asset.name = path;
			asset.text = File.ReadAllText(files[0]);
			return asset;
		}

		public static void UnloadUnusedAssets() {
		}
	}

	public static class Application {
		// Host: the last level asked for.
		public static string loadingLevel;

		public static SystemLanguage systemLanguage {
			get {
				switch (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName) {
					case "en": return SystemLanguage.English;
					case "zh": return SystemLanguage.Chinese;
					default: return SystemLanguage.Unknown;
				}
			}
		}

		public static void LoadLevelAsync(string name) {
			loadingLevel = name;
			Debug.Log("loading level " + name);
		}
	}

	// Host: the player loop, one call a frame of 1/30 s, over every GameObject made so far.
	public static class Player {
		public const float step = 1f / 30;

		public static void Frame() {
			List<MonoBehaviour> behaviours = Behaviours();
			foreach (MonoBehaviour b in behaviours) {
				if (!b.awoken) {
					b.awoken = true;
					Send(b, "Awake");
				}
			}
			foreach (MonoBehaviour b in behaviours) {
				if (b.enabled && !b.started) {
					b.started = true;
					Send(b, "Start");
				}
			}
			foreach (string message in new[] { "Update", "LateUpdate", "OnGUI" }) {
				if (message == "OnGUI") {
					GUI.drawn.Clear();
				}
				foreach (MonoBehaviour b in behaviours) {
					if (b.enabled && b.started) {
						GUI.matrix = Matrix4x4.identity;
						GUI.color = Color.white;
						Send(b, message);
					}
				}
			}
			Time.time += step;
			Time.timeSinceLevelLoad += step;
		}

		public static void Pause(bool paused) {
			foreach (MonoBehaviour b in Behaviours()) {
				Send(b, "OnApplicationPause", paused);
			}
		}

		// Clears the scene and the player's state, for a new run in the same process.
		public static void Reset() {
			GameObject.all.Clear();
			GUI.drawn.Clear();
			PlayerPrefs.values.Clear();
			Input.mousePosition = Vector3.zero;
			Input.mouseHeld = Input.mouseReleased = false;
			Input.touches = new Touch[0];
			Screen.width = 768;
			Screen.height = 1366;
			Time.time = Time.timeSinceLevelLoad = 0;
			Application.loadingLevel = null;
		}

		private static List<MonoBehaviour> Behaviours() {
			List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
			foreach (GameObject go in GameObject.all) {
				behaviours.AddRange(go.GetComponents<MonoBehaviour>());
			}
			return behaviours;
		}

		// As the engine does: the most derived method of that name, private or public.
		private static void Send(MonoBehaviour b, string message, params object[] args) {
			for (Type type = b.GetType(); type != typeof(MonoBehaviour); type = type.BaseType) {
				MethodInfo method = type.GetMethod(message, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (method != null && method.GetParameters().Length == args.Length) {
					method.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null);
					return;
				}
			}
		}
	}
}
