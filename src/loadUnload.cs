using UnityEngine;

/// <summary>
/// The finish point's controller on the forklift levels: the level is complete once the forklift
/// has brought its load within 5 units of the finish point.
/// </summary>
public class loadUnload : MonoBehaviour {

	void Update () {
		if(Vector3.Distance(play.playScript.mainPlayer.transform.position,transform.position)<5f){
			play.playScript.LevelComplete();
			enabled=false;
		}
	}
}
