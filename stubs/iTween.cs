// A small working replacement for iTween, the third-party Unity tweening asset, which no package
// registry serves: written from the scripts' calls, with only what they use. A tween runs as a
// component of the tweened object, in the frame loop on scaled time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour {
	public enum EaseType { linear, easeInOutSine, easeOutElastic }

	readonly List<Tween> tweens = new List<Tween>();

	class Tween {
		public Hashtable args;
		public bool rotate;
		float elapsed;
		Vector3 from;
		bool begun;

		float Number(string key, float otherwise) => args[key] == null ? otherwise : Convert.ToSingle(args[key]);

		bool local => args["islocal"] is true;

		Vector3 Get(Transform t) => rotate ? (local ? t.localEulerAngles : t.rotation.eulerAngles) : (local ? t.localPosition : t.position);

		void Set(Transform t, Vector3 value) {
			if (rotate && local) t.localEulerAngles = value;
			else if (rotate) t.rotation = Quaternion.Euler(value.x, value.y, value.z);
			else if (local) t.localPosition = value;
			else t.position = value;
		}

		float Ease(float p) {
			switch (args["easetype"]) {
				case EaseType.easeInOutSine:
					return (float)(1 - Math.Cos(Math.PI * p)) / 2;
				case EaseType.easeOutElastic:
					return p >= 1 ? 1 : (float)(Math.Pow(2, -10 * p) * Math.Sin((10 * p - 0.75) * 2 * Math.PI / 3) + 1);
				default:
					return p;
			}
		}

		// Advances one frame; true on the frame that sets the end value.
		public bool Step(Transform t) {
			elapsed += Time.deltaTime;
			float delay = Number("delay", 0), time = Number("time", 1);
			if (elapsed < delay) {
				return false;
			}
			if (!begun) {
				from = Get(t);
				begun = true;
			}
			float p = time > 0 ? Math.Min(1, (elapsed - delay) / time) : 1, e = Ease(p);
			Vector3 value = from;
			string[] axes = { "x", "y", "z" };
			for (int i = 0; i < 3; i++) {
				if (args[axes[i]] != null) {
					value[i] = from[i] * (1 - e) + Number(axes[i], 0) * e;
				}
			}
			Set(t, value);
			return p >= 1;
		}
	}

	public static Hashtable Hash(params object[] args) {
		Hashtable hash = new Hashtable();
		for (int i = 0; i < args.Length; i += 2) {
			hash[args[i]] = args[i + 1];
		}
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, false); }

	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, true); }

	// A new MoveTo replaces the object's running MoveTo, and a RotateTo its RotateTo.
	static void Launch(GameObject target, Hashtable args, bool rotate) {
		iTween component = target.GetComponent<iTween>() ?? target.AddComponent<iTween>();
		component.tweens.RemoveAll(t => t.rotate == rotate);
		component.tweens.Add(new Tween { args = args, rotate = rotate });
	}

	void Update() {
		foreach (Tween tween in tweens.ToList()) {
			if (tween.Step(transform)) {
				tweens.Remove(tween);
				if (tween.args["oncomplete"] is string method) {
					(tween.args["oncompletetarget"] as GameObject ?? gameObject).SendMessage(method);
				}
			}
		}
	}
}
