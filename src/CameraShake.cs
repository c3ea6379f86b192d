/*
 * Tilts the object once on start: a 0.2-second linear tween raises the local x rotation by 5
 * degrees, and its completion callback tweens x back down by 5.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour {


	// Use this for initialization
	void Start () {
		iTween.RotateTo(gameObject, iTween.Hash
		          (
			"x",gameObject.transform.localEulerAngles.x+5,
			"time",0.2f,
			"delay",0f,
                           "easetype",iTween.EaseType.linear,
			"oncomplete","ShakeIt",
			"oncompletetarget",gameObject
			
                           ));
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// iTween calls this by name when the first tween completes. It reads the angle at that moment,
	/// so the target brings x back to about where it started.
	/// </summary>
	void ShakeIt(){
		iTween.RotateTo(gameObject, iTween.Hash
		                (
			"x",gameObject.transform.localEulerAngles.x-5,
			"time",0.2f,
			"delay",0f,
			"easetype",iTween.EaseType.linear
			
			));
	}



}
