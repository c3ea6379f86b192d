/*
 * Runs a car selection screen where a 1-based index picks matching entries from the camera
 * position, rotation and target arrays. The camera tweens to that entry, aims at its target, and
 * shows Play or Unlock depending on the stored CarLock count. Start, NextButton and BackButton all
 * repeat these same steps. Unlocking checks connectivity and ad readiness in a coroutine before
 * raising CarLock.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using System.Collections;

public class CarSelection : MonoBehaviour {
	public GameObject lock2;
	public GameObject nextBt;
	public GameObject backBt;
	public GameObject cam;
	public GameObject playBtn;
	public GameObject unlockBtn;
	public GameObject adimage;

	public GameObject[] playButtons;
	public Transform[] camTargets;
	public Vector3[] camPositions;
	public Quaternion[] camRotations;
	/// <summary>
	/// 1-based, so every array lookup uses selectCounter-1.
	/// </summary>
	private int selectCounter=1;
	// Use this for initialization
	void Start () {
		// GetInt returns 0 for a missing key, so on first run the selection defaults to car 1.
		if(PlayerPrefs.GetInt("currentCar")==0){
			PlayerPrefs.SetInt("currentCar",1);
		}
		
		
		
		// CarLock is the number of unlocked cars counted from car 1, so at least car 1 is always
		// playable.
		if(PlayerPrefs.GetInt("CarLock")==0){
			PlayerPrefs.SetInt("CarLock",1);
			
		}
		selectCounter = PlayerPrefs.GetInt("currentCar");
		iTween.MoveTo(cam, iTween.Hash
		              (
			"x",camPositions[selectCounter-1].x,
			"y",camPositions[selectCounter-1].y,
			"z",camPositions[selectCounter-1].z,
			"time",1f,
			"delay",0f,
			"islocal",true,
			"easetype",iTween.EaseType.linear
			));
		iTween.RotateTo(cam,iTween.Hash
		                (

			"x",camRotations[selectCounter-1].x,
			"y",camRotations[selectCounter-1].y,
			"z",0f,
			"time",1f,
			"delay",0f,
			"islocal",true,
			"easetype",iTween.EaseType.linear
			
			));
		
		cam.GetComponent<Look_AtRight>().mainTarget=camTargets[selectCounter-1];
		// A car is locked when its index is above CarLock. For example, with CarLock 2, car 3
		// shows Unlock instead of Play.
		if(selectCounter>PlayerPrefs.GetInt("CarLock")){
			unlockBtn.SetActive(true);
			playBtn.SetActive(false);
		}else{
			unlockBtn.SetActive(false);
			playBtn.SetActive(true);
		}
		
		
		
	}
	
	// Update is called once per frame
	void Update () {
		// This is reapplied every frame, not just once.
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		if(Input.GetKey(KeyCode.Escape))
		{
			
			
			Application.LoadLevel("menu");
			
			
		}
	}
	void PlayButton(){
		// Saves the choice so the next scene can read currentCar.
		PlayerPrefs.SetInt("currentCar",selectCounter);
		Application.LoadLevel("levelselection");
		
		
	}
	/// <summary>
	/// Fetches a fixed URL and treats zero downloaded bytes as no connection. With a connection and
	/// a ready ad, the reward is granted before the ad is shown.
	/// </summary>
	IEnumerator HasConnection() {
		
		WWW www = new WWW("http://www.google.com"); //initialize a new WWW request, downloads google's homepage
		yield return www; //wait for the download to finish
		
		
		//check if its done downloading; bytesDownloaded will be 0 if there is no connection.
		if (www.isDone && www.bytesDownloaded > 0) {
			if(Advertisement.IsReady()) {
				giveReward();
				TsAdsManager.ShowUnityAd();
				adimage.SetActive(false);
				www.Dispose();
				yield break;}else{
					adNotReady();
				}
			
			
			
		}
		
		else if (www.isDone && www.bytesDownloaded == 0){
			print ("no connection");
			adNotReady();
		}
		www.Dispose();
	}
	void giveReward(){
		adimage.SetActive(false);
		// UnlockButton only starts this when selectCounter equals CarLock+1, so adding one unlocks
		// exactly the car on screen.
		PlayerPrefs.SetInt("CarLock",PlayerPrefs.GetInt("CarLock")+1);
		unlockBtn.SetActive(false);
		playBtn.SetActive(true);
		
		
	}
	void adNotReady(){
		adimage.SetActive(true);
		// Calls wait by name to hide the notice after 2 seconds.
		Invoke("wait",2);
	}
	void wait(){
		adimage.SetActive(false);
	}
	void UnlockButton(){
		// Only the next car in order can be unlocked. With CarLock 1, car 2 qualifies and car 3 is
		// ignored.
		if(selectCounter ==PlayerPrefs.GetInt("CarLock")+1){
			StartCoroutine(HasConnection());
		}
	}
	void NextButton(){
		// Wraps around: 3 becomes 0, then the increment makes it 1.
		if(selectCounter ==3){
			selectCounter= 0;
		}
		selectCounter++;
		iTween.MoveTo(cam, iTween.Hash
		              (
			"x",camPositions[selectCounter-1].x,
			"y",camPositions[selectCounter-1].y,
			"z",camPositions[selectCounter-1].z,
			"time",1f,
			"delay",0f,
			"islocal",true,
			"easetype",iTween.EaseType.linear
			));
		iTween.RotateTo(cam,iTween.Hash
		                (

			"x",camRotations[selectCounter-1].x,
			"y",camRotations[selectCounter-1].y,
			"z",0f,
			"time",1f,
			"delay",0f,
			"islocal",true,
			"easetype",iTween.EaseType.linear
			
			));
		
		cam.GetComponent<Look_AtRight>().mainTarget=camTargets[selectCounter-1];
		if(selectCounter>PlayerPrefs.GetInt("CarLock")){
			unlockBtn.SetActive(true);
			
			
			
			playBtn.SetActive(false);}else{
				unlockBtn.SetActive(false);
				playBtn.SetActive(true);
			}
		
	}
	void BackButton(){
		// Wraps backwards: 1 becomes 4, then the decrement makes it 3.
		if(selectCounter ==1){
			selectCounter =4;
			
		}
		selectCounter--;
		iTween.MoveTo(cam, iTween.Hash
		              (
			"x",camPositions[selectCounter-1].x,
			"y",camPositions[selectCounter-1].y,
			"z",camPositions[selectCounter-1].z,
			"time",1f,
			"delay",0f,
			"islocal",true,
			"easetype",iTween.EaseType.linear
			));
		iTween.RotateTo(cam,iTween.Hash
		                (

			"x",camRotations[selectCounter-1].x,
			"y",camRotations[selectCounter-1].y,
			"z",0f,
			"time",1f,
			"delay",0f,
			"islocal",true,
			"easetype",iTween.EaseType.linear
			
			));
		cam.GetComponent<Look_AtRight>().mainTarget=camTargets[selectCounter-1];
		if(selectCounter>PlayerPrefs.GetInt("CarLock")){
			unlockBtn.SetActive(true);
			playBtn.SetActive(false);}else{
				unlockBtn.SetActive(false);
				playBtn.SetActive(true);
			}
	}
	public void GotoMenu(){
		Application.LoadLevel("menu");
	}
}
