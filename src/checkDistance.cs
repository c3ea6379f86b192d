using UnityEngine;

/// <summary>
/// The finish point's controller on the driving levels: the level is complete once the player's
/// vehicle comes within 5 units of the finish point.
/// </summary>
public class checkDistance : MonoBehaviour {

	void Update () {
		if(Vector3.Distance(play.playScript.mainPlayer.transform.position,transform.position)<5f){
			play.playScript.LevelComplete();
			enabled=false;
		}
	}
}
