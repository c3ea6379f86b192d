using UnityEngine;

/// <summary>
/// Keeps the car-selection camera looking at the selected car while it moves to it.
/// </summary>
public class Look_AtRight : MonoBehaviour {
	public Transform mainTarget;

	void LateUpdate () {
		if(mainTarget!=null){
			transform.LookAt(mainTarget);
		}
	}
}
