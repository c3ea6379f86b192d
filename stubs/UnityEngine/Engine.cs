// A plain stand-in for the Unity engine's player loop and services, which do not run here: time,
// player prefs, scene loading, input, WWW, Rigidbody and UI.Image, with only what the scripts,
// stand-ins and example call. Host is the stand-in's own class for the program that plays the scenes.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text;

namespace UnityEngine {
	public static class Host {
		const float FrameTime = 0.02f;
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly StringBuilder log = new StringBuilder();
		internal static string pending;
		internal static int frame;
		internal static KeyCode? held;

		public static string Scene { get; private set; }
		public static bool HasQuit { get; internal set; }
		public static string Log => log.ToString();
		public static IEnumerable<GameObject> Objects => objects;

		public static void Register(string name, Action build) { scenes[name] = build; }

		// A name with no builder gives an empty scene.
		public static void Load(string name) {
			objects.Clear();
			Scene = name;
			Write("LoadLevel " + name);
			if (scenes.TryGetValue(name, out Action build)) {
				build();
			}
		}

		public static void Run(float seconds) {
			for (int i = (int)Math.Round(seconds / FrameTime); i > 0 && !HasQuit; i--) {
				Frame();
			}
		}

		public static void Hold(KeyCode key) {
			held = key;
			Frame();
			held = null;
		}

		public static void Reset() {
			objects.Clear();
			PlayerPrefs.prefs.Clear();
			log.Clear();
			Scene = pending = null;
			held = null;
			HasQuit = false;
			Time.timeScale = 1;
			Time.time = 0;
			AudioListener.pause = false;
		}

		internal static void Write(string line) {
			Console.WriteLine(line);
			log.AppendLine(line);
		}

		// Calls a method by name, public or not; an exception is logged and the frame goes on.
		internal static bool Call(MonoBehaviour behaviour, string method) {
			MethodInfo info = behaviour.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, Type.EmptyTypes, null);
			if (info == null) {
				return false;
			}
			try {
				info.Invoke(behaviour, null);
			} catch (TargetInvocationException e) {
				Write("Error: " + e.InnerException);
			}
			return true;
		}

		static bool Live(MonoBehaviour behaviour) => behaviour.enabled && behaviour.gameObject.activeInHierarchy;

		static void Frame() {
			frame++;
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			List<MonoBehaviour> behaviours = objects.SelectMany(o => o.GetComponents<MonoBehaviour>()).ToList();
			foreach (MonoBehaviour behaviour in behaviours.Where(b => Live(b) && !b.started)) {
				behaviour.started = true;
				Call(behaviour, "Start");
			}
			foreach (MonoBehaviour behaviour in behaviours.Where(b => Live(b) && b.started)) {
				Call(behaviour, "Update");
			}
			foreach (MonoBehaviour behaviour in behaviours.Where(b => b.gameObject.activeInHierarchy)) {
				behaviour.Tick();
			}
			foreach (MonoBehaviour behaviour in behaviours.Where(b => Live(b) && b.started)) {
				Call(behaviour, "LateUpdate");
			}
			if (pending != null) {
				string name = pending;
				pending = null;
				Load(name);
			}
		}
	}

	public static class Time {
		public static float timeScale { get; set; } = 1;
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
	}

	public static class PlayerPrefs {
		internal static readonly Dictionary<string, int> prefs = new Dictionary<string, int>();

		public static int GetInt(string key) { return prefs.TryGetValue(key, out int value) ? value : 0; }

		public static void SetInt(string key, int value) { prefs[key] = value; }
	}

	public static class Application {
		// Takes effect at the end of the frame.
		public static void LoadLevel(string name) { Host.pending = name; }

		public static void OpenURL(string url) { Host.Write("OpenURL " + url); }

		public static void Quit() {
			Host.Write("Quit");
			Host.HasQuit = true;
		}
	}

	public enum ScreenOrientation { LandscapeLeft = 3 }

	public static class Screen {
		public static ScreenOrientation orientation { get; set; }
	}

	public static class QualitySettings {
		public static int vSyncCount { get; set; }
	}

	public static class AudioListener {
		public static bool pause { get; set; }
	}

	public enum KeyCode { Escape = 27 }

	public static class Input {
		public static bool GetKey(KeyCode key) { return Host.held == key; }
	}

	public class WaitForSeconds {
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public abstract class CustomYieldInstruction {
		public abstract bool keepWaiting { get; }
	}

	// A real HTTP GET, made in the constructor, since the frames here are simulated and must not race
	// real time. HttpClient.DefaultProxy (http_proxy) decides where it goes. Any answer's body counts.
	public class WWW : CustomYieldInstruction, IDisposable {
		public bool isDone { get; }
		public int bytesDownloaded { get; }
		public override bool keepWaiting => !isDone;

		public WWW(string url) {
			try {
				using (HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) }) {
					bytesDownloaded = client.GetAsync(url).Result.Content.ReadAsByteArrayAsync().Result.Length;
				}
			} catch (Exception) {
				bytesDownloaded = 0;
			}
			isDone = true;
		}

		// The download is read whole in the constructor, so nothing is left to release.
		public void Dispose() { }
	}

	public class Rigidbody : Component {
		public bool isKinematic { get; set; }
	}
}

namespace UnityEngine.UI {
	public class Image : Behaviour {
		public Color color { get; set; } = new Color(1, 1, 1, 1);
	}
}
