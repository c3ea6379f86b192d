// A plain stand-in for the Realistic Car Controller asset: its settings, and a car controller that
// play only enables. No car physics are rebuilt.
using UnityEngine;

public class RCC_Settings {
	public static RCC_Settings instance = new RCC_Settings();
	// False: the left and right buttons steer.
	public bool useSteeringWheelForSteering;
}

public class RCC_CarControllerV3 : MonoBehaviour { }
