using UnityEngine;

/// <summary>
/// The level timer: count is the seconds left. It counts on scaled time, so it stands still while
/// stuck() has frozen time, and at 0 the level is lost.
/// </summary>
public class tk2dcam : MonoBehaviour {
	public int count;
	float second;

	void Update () {
		if(play.playScript.levelStarted && count>0){
			second+=Time.deltaTime;
			if(second>=1f){
				second-=1f;
				count--;
				if(count==0){
					play.playScript.GameOver();
				}
			}
		}
	}
}
