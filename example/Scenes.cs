// The scenes that the Unity editor would hold, as builders for the engine stand-in: each makes only
// the objects, components and editor values that the scripts look up or read, with placeholder
// values where the art would be. The object that carries a scene's script is named after its class.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes {
	/// <summary>
	/// These names are the ones Application.LoadLevel and the load command pass; any other name
	/// loads an empty scene.
	/// </summary>
	public static void Register() {
		Host.Register("menu", Menu);
		Host.Register("carselection", CarSelectionScene);
		Host.Register("playscreen", PlayScreen);
	}

	/// <summary>
	/// Components passed here are added in the constructor while the object is still active and
	/// unparented, so their Awake runs even when active is false.
	/// </summary>
	static GameObject Make(string name, GameObject parent = null, bool active = true, params Type[] components) {
		GameObject made = new GameObject(name, components);
		if (parent != null) {
			made.transform.parent = parent.transform;
		}
		made.SetActive(active);
		return made;
	}

	static void Menu() {
		Make("Logo");
		Make("Play");
		Make("RateUs");
		Make("Dialog").transform.localPosition = new Vector3(0, -15, 0);
		Make("MainMenuEfftecs", null, true, typeof(MainMenuEfftecs));
	}

	static void CarSelectionScene() {
		// Added after Make so any Awake runs before the fields below are filled; Start comes only
		// in the first frame, once all are set.
		CarSelection selection = Make("CarSelection").AddComponent<CarSelection>();
		// The camera's mainTarget is left unset here; the selection tests expect it to point at
		// the selected car afterwards.
		selection.cam = Make("Camera", null, true, typeof(Look_AtRight));
		selection.playBtn = Make("PlayButton");
		selection.unlockBtn = Make("UnlockButton");
		selection.adimage = Make("adimage", null, false);
		selection.camTargets = new Transform[3];
		selection.camPositions = new Vector3[3];
		selection.camRotations = new Quaternion[3];
		// Car i (from 0) stands at x = 10i with its camera entry 2 up and 6 back, e.g. car3 at
		// (20, 0, 0) with the camera at (20, 2, -6).
		for (int i = 0; i < 3; i++) {
			selection.camTargets[i] = Make("car" + (i + 1)).transform;
			selection.camTargets[i].position = new Vector3(10 * i, 0, 0);
			selection.camPositions[i] = new Vector3(10 * i, 2, -6);
			selection.camRotations[i] = new Quaternion(15, 0, 0, 0);
		}
	}

	/// <summary>
	/// Each vehicle starts with a kinematic Rigidbody and its car controller disabled.
	/// </summary>
	static GameObject Vehicle(string name) {
		GameObject vehicle = Make(name, null, true, typeof(Rigidbody), typeof(RCC_CarControllerV3));
		vehicle.GetComponent<Rigidbody>().isKinematic = true;
		vehicle.GetComponent<RCC_CarControllerV3>().enabled = false;
		return vehicle;
	}

	static void PlayScreen() {
		play level = Make("play").AddComponent<play>();
		// Unlike story, levels_hurdles is not created here, so play must already hold an array
		// with at least 12 slots or this throws.
		for (int i = 0; i < 12; i++) {
			level.levels_hurdles[i] = Make("hurdles" + (i + 1));
		}
		level.story = new GameObject[10];
		for (int i = 0; i < 10; i++) {
			level.story[i] = Make("story" + (i + 1), null, false);
		}
		level.hiluxCam = Make("hiluxCam", null, false);
		level.lifterCam = Make("lifterCam", null, false);
		level.tractorCam = Make("tractorCam", null, false);
		level.truckCam = Make("truckCam", null, false);
		level.charactorCam = Make("charactorCam", null, false);
		level.hilux = Vehicle("hilux");
		// A child also named hilux holds the inactive EggBuckets; GameObject.Find("hilux") returns
		// the outer vehicle because it was made first.
		Make("EggBuckets", Make("hilux", level.hilux), false);
		level.forkLifter = Vehicle("forkLifter");
		level.tractor = Vehicle("tractor");
		level.truck = Vehicle("truck");
		// The truck's loads Box1 to Box3 and Baqi start inactive under Truck1.
		GameObject truck1 = Make("Truck1", level.truck);
		foreach (string load in new[] { "Box1", "Box2", "Box3", "Baqi" }) {
			Make(load, truck1, false);
		}
		level.charactor = Make("charactor", null, false);
		// Both completion controllers sit on finishPoint, disabled, so neither measures distance
		// until a script enables the one its level needs.
		level.finishPoint = Make("finishPoint", null, true, typeof(checkDistance), typeof(loadUnload));
		level.finishPoint.GetComponent<checkDistance>().enabled = false;
		level.finishPoint.GetComponent<loadUnload>().enabled = false;
		Make("MagicRing", level.finishPoint);
		Make("P", level.finishPoint, false);
		level.joyStick = Make("joyStick");
		level.map = Make("map", null, true, typeof(KGFMapSystem));
		level.playerIcon = Make("playerIcon");
		level.destIcon = Make("destIcon");
		// Starts inactive; the Image colour defaults to opaque white.
		level.fadeImg = Make("fadeImg", null, false, typeof(Image));

		// Out of view at local y 15 until slid in.
		foreach (string screen in new[] { "level_task_screen", "pause_screen", "level_complete_screen", "game_complete_screen", "game_over_screen_1", "timer" }) {
			Make(screen).transform.localPosition = new Vector3(0, 15, 0);
		}
		GameObject pauseButton = Make("pause_button");
		Make("LifterButtons", pauseButton, false);
		Make("ChangeControlles", pauseButton);
		GameObject buttons = Make("ControllerButtons");
		foreach (string button in new[] { "Gas", "Brake", "Right", "Left" }) {
			// Listing RectTransform makes it replace the plain Transform rather than sit beside
			// it.
			Make(button, buttons, true, typeof(RectTransform));
		}
		// The inner Make runs first, so each button lands under a freshly made parent.
		Make("ChangeCameraButton", Make("Dashboard"), true, typeof(RectTransform));
		Make("SteeringWheel", Make("RCCCanvas"), true, typeof(RectTransform));
		// Hen sits two levels deep, as CompleteGame, then Village, then Hen.
		Make("Hen", Make("Village", Make("CompleteGame")));
		// Two inactive objects are named All, under HenCages and EmptyFoodBags; GameObject.Find
		// skips inactive objects, so they can only be reached through their parent's transform.
		Make("All", Make("HenCages"), false);
		Make("All", Make("EmptyFoodBags"), false);
		// The timer's count starts at 0, and it only counts down while count is above 0, so it
		// stays still until something sets it.
		Make("tk2dCamera", null, true, typeof(tk2dcam));
	}
}
