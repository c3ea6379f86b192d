// A plain stand-in for the Unity engine's scene objects, which do not run here: GameObject,
// Component, Behaviour and MonoBehaviour, with only what the scripts, stand-ins and example call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class GameObject {
		public string name;
		internal readonly List<Component> components = new List<Component>();
		public Transform transform { get; }
		public bool activeSelf { get; private set; } = true;
		internal bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		// As in Unity, a RectTransform among the components takes the place of the Transform.
		public GameObject(string name, params Type[] components) {
			this.name = name;
			transform = (Transform)AddComponent(components.Contains(typeof(RectTransform)) ? typeof(RectTransform) : typeof(Transform));
			foreach (Type type in components.Where(t => t != typeof(RectTransform))) {
				AddComponent(type);
			}
			Host.objects.Add(this);
		}

		/// <summary>
		/// Only sets the flag, unlike Unity, which also runs OnEnable or OnDisable and, on an
		/// object's first activation, Awake.
		/// </summary>
		public void SetActive(bool value) { activeSelf = value; }

		public static GameObject Find(string name) {
			return Host.objects.Find(o => o.name == name && o.activeInHierarchy);
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type) {
			Component component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			components.Add(component);
			if (component is MonoBehaviour behaviour && activeInHierarchy) {
				Host.Call(behaviour, "Awake");
			}
			return component;
		}

		public void SendMessage(string methodName) {
			bool received = false;
			foreach (MonoBehaviour behaviour in GetComponents<MonoBehaviour>()) {
				received |= Host.Call(behaviour, methodName);
			}
			if (!received) {
				Host.Write("Error: SendMessage " + methodName + " has no receiver on " + name);
			}
		}
	}

	public class Component {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component {
		/// <summary>
		/// Toggling enabled here calls nothing, unlike Unity, which runs OnEnable and OnDisable.
		/// </summary>
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;
		readonly List<(float due, string method)> invokes = new List<(float, string)>();
		readonly List<Routine> routines = new List<Routine>();

		class Routine {
			public IEnumerator body;
			public int frame;
			public float until;
			public CustomYieldInstruction wait;
		}

		public static void print(object message) { Host.Write(message?.ToString()); }

		public void Invoke(string methodName, float time) { invokes.Add((Time.time + time, methodName)); }

		// Runs to the first yield at once; Tick resumes it from the next frame on.
		public void StartCoroutine(IEnumerator routine) { Step(new Routine { body = routine }); }

		void Step(Routine routine) {
			routines.Remove(routine);
			try {
				if (!routine.body.MoveNext()) {
					return;
				}
			} catch (Exception e) {
				Host.Write("Error: " + e);
				return;
			}
			object yielded = routine.body.Current;
			routine.frame = Host.frame;
			routine.until = yielded is WaitForSeconds wait ? Time.time + wait.seconds : 0;
			routine.wait = yielded as CustomYieldInstruction;
			routines.Add(routine);
		}

		internal void Tick() {
			foreach (var invoke in invokes.Where(i => i.due <= Time.time).ToList()) {
				invokes.Remove(invoke);
				Host.Call(this, invoke.method);
			}
			foreach (Routine routine in routines.ToList()) {
				if (routine.frame < Host.frame && Time.time >= routine.until && !(routine.wait?.keepWaiting ?? false)) {
					Step(routine);
				}
			}
		}
	}
}
