/*
 * Sets up and runs one level of the scene, chosen by the "levelConditions" integer in PlayerPrefs.
 * Start resets the shared flags on GameManager.Instance and hides the driving controls. It then
 * shows that level's story panel and hurdle group, places the chosen vehicle or walking character
 * and the finish point, turns on one finish checker and the matching camera, and hangs the minimap
 * icons. start_level then releases the vehicle, sets the timer count and shows the controls.
 * LevelComplete and GameOver are guarded by each other's flags; they slide in a result screen
 * whose iTween callback shows an ad and then freezes time through stuck. start_fading fades
 * fadeImg in and back out and sets GameManager.Instance.FadeProcess at the end.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;


public class play : MonoBehaviour {

	/// <summary>
	/// Only entries 0 to 9 are used: Start hides the first ten and then shows entry current_level -
	/// 1.
	/// </summary>
	public GameObject[] levels_hurdles = new GameObject[12];
	public GameObject hiluxCam;
	public GameObject lifterCam;
	public GameObject tractorCam;
	public GameObject truckCam;
	public GameObject charactorCam;
	public GameObject hilux;
	public GameObject forkLifter;
	public GameObject tractor;
	public GameObject truck;
	public GameObject charactor;
	public GameObject finishPoint;
	public GameObject mainPlayer;
	public GameObject joyStick;
	public GameObject pickButton;
	public GameObject trolleyFeed;
	public GameObject feedBar;
	public GameObject map;
	public GameObject playerIcon;
	public GameObject destIcon;
	/// <summary>
	/// Set true by start_level for every level except 3, which does not set it.
	/// </summary>
	public bool levelStarted = false;
	/// <summary>
	/// Indexed by current_level - 1, so it needs one panel for each level from 1 to 10.
	/// </summary>
	public GameObject[] story;
	public int int_count;
	public GameObject fadeImg;
	/// <summary>
	/// Alpha counters for the fade: fadeOut raises this one from 0 in steps of 0.1, and fadeIn
	/// lowers tranparancy1 from 1. Both are put back to these start values when fadeIn ends.
	/// </summary>
	public float tranparancy = 0.0f;
	public float tranparancy1 = 1.0f;

	//for singletoning the class
	public static play playScript;


	/// <summary>
	/// Stores the most recently awakened instance in the static playScript so other objects can
	/// reach it without a reference.
	/// </summary>
	void Awake()
	{	
		//for singletoning the class
		playScript = this;
	}

	/// <summary>
	/// Start reads the level once and configures the scene for it; nothing moves until start_level
	/// is called.
	/// </summary>
	void Start () {
		//intantiation process to load add
		TsAdsManager.InitializeAdmobInterstitial ();
		TsAdsManager.HideAdmob ();

		// These flags live on the shared GameManager and would otherwise keep values from a
		// previous run of the scene, which would block LevelComplete and GameOver through their
		// guards.
		GameManager.Instance.firstTime = true;
		GameManager.Instance.levelComplete = false;
		GameManager.Instance.gameOver = false;
		GameManager.Instance.pause = false;
		GameManager.Instance.rings_collected = 0;

		HideControlles ();


		// Expected to be 1 to 10; each branch below handles one of those values, and both arrays
		// are indexed with it minus one.
		int current_level = PlayerPrefs.GetInt ("levelConditions");
		story [current_level - 1].SetActive (true);
		// Snaps the task screen to local y 0 almost instantly, then calls HideControlles again
		// when the tween completes.
		iTween.MoveTo(GameObject.Find("level_task_screen"),iTween.Hash("y",0,"time",0.01,"delay",0.0,"islocal",true,"easetype", iTween.EaseType.easeInOutSine,"oncomplete","HideControlles","oncompletetarget",this.gameObject));

		//			Intializatin of levels condition
		//leves starts from 0 to 10 removing secifc level
		for (int i = 0; i < 10; i++) {
			// Clears all ten hurdle groups so that only the current level's group, switched on
			// next, stays active.
			levels_hurdles [i].SetActive (false);
		}

		levels_hurdles [current_level - 1].SetActive (true);
			
		// In each branch, mainPlayer is the object start_level and resume_game act on. Levels 1, 5
		// and 7 enable checkDistance on the finish point. Levels 2, 6, 8 and 10 enable loadUnload
		// and the lifter buttons. Levels 3, 4 and 9 enable neither here.
		if (current_level == 1) {
			//for start pos
			mainPlayer = hilux;
			Vector3 moveHilux = new Vector3 (-71.91f, 96.83f, -29.3f);
			mainPlayer.transform.position = moveHilux;
			mainPlayer.transform.rotation = Quaternion.Euler(0f, -90f, 0f);

			//for finsh pos
			finishPoint.transform.localPosition = new Vector3 (-534.77f, 96.28f, -124.32f);
			finishPoint.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
			// checkDistance is enabled only for the driving-to-finish levels 1, 5 and 7.
			finishPoint.GetComponent<checkDistance>().enabled = true;

			//switch to viararhule cam
			hiluxCam.SetActive (true);

			//assign map icons
			AssignMapIcons( mainPlayer, finishPoint );
		}else if (current_level == 2) {
			//for start pos
			mainPlayer = forkLifter;
			Vector3 moveLifter = new Vector3 (-556.83f, 96.124f, -91.83f);
			mainPlayer.transform.position = moveLifter;
			mainPlayer.transform.rotation = Quaternion.Euler(0f, 180f, 0f);

			//repositioning vehicles before the start of level
			hilux.transform.localPosition = new Vector3 ( -530f, 96.717f, -124 );
			hilux.transform.rotation = Quaternion.Euler(0f, 90f, 0f);

			//for fnsh posh
			finishPoint.transform.localPosition = new Vector3 ( -535.71f, 96.212f, -132.53f );
			finishPoint.transform.rotation = Quaternion.Euler(0f, 90f, 0f);

			//enable finish ponit controler
			lifterCam.SetActive (true);
			// loadUnload is paired with the lifter camera and the LifterButtons panel in every
			// forklift level.
			finishPoint.GetComponent<loadUnload>().enabled = true;

			//switch on and off buttons
			GameObject.Find("pause_button").transform.Find("LifterButtons").gameObject.SetActive(true);

			//assign map icons
			AssignMapIcons (mainPlayer, finishPoint);
		}else if (current_level == 3) {
			//deactivate hen
			GameObject.Find ("CompleteGame").transform.Find ("Village").transform.Find ("Hen").gameObject.SetActive (false);

			//for start pos
			mainPlayer = tractor;
			Vector3 moveTractor = new Vector3 (-49f, 97.17f, -48.3f);
			mainPlayer.transform.position = moveTractor;
			mainPlayer.transform.rotation = Quaternion.Euler(0f, 0f, 0f);

			//for fnsh posh
			finishPoint.transform.localPosition = new Vector3 ( -66f, 96.22f, 16f );
			finishPoint.transform.rotation = Quaternion.Euler(0f, 180f, 0f);
			// The ring is hidden on levels 3, 4 and 9, and levels 4 and 9 show the child "P"
			// instead.
			finishPoint.transform.Find ("MagicRing").gameObject.SetActive (false);

			//switch to tractor cam
			tractorCam.SetActive (true);

			//assign map icons
			AssignMapIcons(mainPlayer, finishPoint );
		}else if (current_level == 4) {
			//for start pos
			mainPlayer = null;
			// Walking levels leave mainPlayer null. This makes resume_game skip the Rigidbody and
			// start_level take the branch that touches no vehicle, and ShowControlles shows the
			// joystick because the character is active.
			charactor.SetActive (true);
			charactorCam.SetActive (true);

			//for start pos
			Vector3 moveCharactor = new Vector3 ( -53f, 96.2f, -60f);
			charactor.transform.position = moveCharactor;
			charactor.transform.rotation = Quaternion.Euler(0f, 0f, 0f);

			//for finish positon
			finishPoint.transform.localPosition = new Vector3 ( -98.47f, 96.22f, 34.729f );
			finishPoint.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
			finishPoint.transform.Find ("MagicRing").gameObject.SetActive (false);
			finishPoint.transform.Find ("P").gameObject.SetActive (true);

			//assign map icons
			AssignMapIcons (charactor, finishPoint);
		}else if (current_level == 5) {
			//for start pos
			//activatae hen bucket
			hilux.transform.Find("hilux").transform.Find("EggBuckets").gameObject.SetActive(true);

			mainPlayer = hilux;
			Vector3 moveHilux = new Vector3 (-71.91f, 96.83f, -29.3f);
			mainPlayer.transform.position = moveHilux;
			mainPlayer.transform.rotation = Quaternion.Euler(0f, -90f, 0f);

			//for fnsh posh
			finishPoint.transform.localPosition = new Vector3 ( -475.36f, 96.23f, -125.96f );
			finishPoint.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
			finishPoint.GetComponent<checkDistance>().enabled = true;

			//switch to viararhule cam
			hiluxCam.SetActive (true);

			//assign map icons
			AssignMapIcons(mainPlayer, finishPoint );
		}else if (current_level == 6) {	
			//activate cages with hens
			GameObject.Find("HenCages").transform.Find("All").gameObject.SetActive(true);

			//for start pos
			mainPlayer = forkLifter;
			Vector3 moveLifter = new Vector3 (-77.9f, 96.3f, -28.83f);
			mainPlayer.transform.position = moveLifter;
			mainPlayer.transform.rotation = Quaternion.Euler(0f, 90f, 0f);

			//repositioning vehicles before the start of level
			truck.transform.localPosition = new Vector3 ( -49.21f, 97.28f, -38.26f );
			truck.transform.rotation = Quaternion.Euler(0f, 0f, 0f);

			//for fnsh posh
			finishPoint.transform.localPosition = new Vector3 ( -44.862f, 96.907f, -60.986f );
			finishPoint.transform.rotation = Quaternion.Euler(0f, 90f, 0f);

			//enable finish ponit controler
			lifterCam.SetActive (true);
			finishPoint.GetComponent<loadUnload>().enabled = true;

			//switch on and off buttons
			GameObject.Find("pause_button").transform.Find("LifterButtons").gameObject.SetActive(true);

			//assign map icons
			AssignMapIcons (mainPlayer, finishPoint);
		}else if (current_level == 7) {	
			//activate hen cages
			truck.transform.Find("Truck1").transform.Find("Box1").gameObject.SetActive(true);
			truck.transform.Find("Truck1").transform.Find("Box2").gameObject.SetActive(true);
			truck.transform.Find("Truck1").transform.Find("Box3").gameObject.SetActive(true);
			truck.transform.Find("Truck1").transform.Find("Baqi").gameObject.SetActive(true);

			//for start pos
			mainPlayer = truck;
			Vector3 moveTruck = new Vector3 (-49.21f, 97.28f, -38.26f);
			mainPlayer.transform.position = moveTruck;
			mainPlayer.transform.rotation = Quaternion.Euler(0f, 0f, 0f);


			//for fnsh posh
			finishPoint.transform.localPosition = new Vector3 ( -538.2f, 96.41f, -195.69f );
			finishPoint.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
			finishPoint.GetComponent<checkDistance>().enabled = true;

			//switch to truck cam
			truckCam.SetActive (true);

			//assign map icons
			AssignMapIcons(mainPlayer, finishPoint );
		}else if (current_level == 8) {	
			//activate cages with hens
			GameObject.Find("HenCages").transform.Find("All").gameObject.SetActive(true);
			
			//for start pos
			mainPlayer = forkLifter;
			Vector3 moveLifter = new Vector3 (-77.9f, 96.3f, -28.83f);
			mainPlayer.transform.position = moveLifter;
			mainPlayer.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
			

			//repositioning vehicles before the start of level
			truck.transform.localPosition = new Vector3 ( -49.21f, 97.28f, -38.26f );
			truck.transform.rotation = Quaternion.Euler(0f, 0f, 0f);

			//for fnsh posh
			finishPoint.transform.localPosition = new Vector3 ( -44.862f, 96.907f, -60.986f );
			finishPoint.transform.rotation = Quaternion.Euler(0f, 90f, 0f);

			//enable finish ponit controler
			lifterCam.SetActive (true);
			finishPoint.GetComponent<loadUnload>().enabled = true;
			
			//switch on and off buttons
			GameObject.Find("pause_button").transform.Find("LifterButtons").gameObject.SetActive(true);

			//assign map icons
			AssignMapIcons (mainPlayer, finishPoint);
		}else if (current_level == 9) {	
			//for start pos
			mainPlayer = null;
			charactor.SetActive (true);
			charactorCam.SetActive (true);
			Vector3 moveCharactor = new Vector3 ( -53f, 96.2f, -60f);
			charactor.transform.position = moveCharactor;
			charactor.transform.rotation = Quaternion.Euler(0f, 0f, 0f);

			//repositioning vehicles before the start of level
			hilux.transform.localPosition = new Vector3 ( -97.22f, 96.83f, 17.17f );
			hilux.transform.rotation = Quaternion.Euler(0f, 180f, 0f);

			//for finsh posh
			finishPoint.transform.localPosition = new Vector3 ( -98.47f, 96.22f, 34.729f );
			finishPoint.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
			finishPoint.transform.Find ("MagicRing").gameObject.SetActive (false);
			finishPoint.transform.Find ("P").gameObject.SetActive (true);

			//assign map icons
			AssignMapIcons (charactor, finishPoint);
		}else if (current_level == 10) {	
			//activate cages with hens
			GameObject.Find("HenCages").transform.Find("All").gameObject.SetActive(true);
			
			//for start pos
			mainPlayer = forkLifter;
			Vector3 moveLifter = new Vector3 (-77.9f, 96.3f, -28.83f);
			mainPlayer.transform.position = moveLifter;
			mainPlayer.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
			

			//repositioning vehicles before the start of level
			truck.transform.localPosition = new Vector3 ( -49.21f, 97.28f, -38.26f );
			truck.transform.rotation = Quaternion.Euler(0f, 0f, 0f);

			//for fnsh posh
			finishPoint.transform.localPosition = new Vector3 ( -44.862f, 96.907f, -60.986f );
			finishPoint.transform.rotation = Quaternion.Euler(0f, 90f, 0f);

			//enable finish ponit controler
			lifterCam.SetActive (true);
			finishPoint.GetComponent<loadUnload>().enabled = true;
			
			//switch on and off buttons
			GameObject.Find("pause_button").transform.Find("LifterButtons").gameObject.SetActive(true);

			//assign map icons
			AssignMapIcons (mainPlayer, finishPoint);
		}	
	}

	/// <summary>
	/// Makes both icons children of their targets so they move with them, then points the map
	/// system at the player object.
	/// </summary>
	public void AssignMapIcons( GameObject player, GameObject dest )
	{
		playerIcon.transform.parent = player.transform;
		// Assigning parent keeps the world position, so the local position and rotation are zeroed
		// afterwards to put the icon exactly on the target's origin.
		playerIcon.transform.localPosition = Vector3.zero;
		playerIcon.transform.localRotation = Quaternion.Euler( 0f, 0f, 0f );

		destIcon.transform.parent = dest.transform;
		destIcon.transform.localPosition = Vector3.zero;
		destIcon.transform.localRotation = Quaternion.Euler( 0f, 0f,0f );

		map.GetComponent<KGFMapSystem>().SetTarget( player );

	}


	/// <summary>
	/// Forces landscape-left orientation every frame instead of setting it once.
	/// </summary>
	void Update () {
		Screen.orientation = ScreenOrientation.LandscapeLeft;
	}

	/// <summary>
	/// Slides the pause screen away to local y 15 and calls ShowControlles when the tween ends. It
	/// then restores physics on the vehicle, normal time and audio.
	/// </summary>
	private void resume_game()
	{
		GameManager.Instance.pause = false;
		iTween.MoveTo(GameObject.Find("pause_screen"),iTween.Hash("y",15f,"time",0.5f,"delay",0.0f,"islocal",true,"easetype",iTween.EaseType.easeInOutSine,"oncomplete","ShowControlles","oncompletetarget",this.gameObject));

		// On walking levels mainPlayer is null and there is no vehicle Rigidbody to release.
		if(mainPlayer!=null){
		mainPlayer.GetComponent<Rigidbody>().isKinematic=false;
		}
		Time.timeScale = 1;
		AudioListener.pause = false;
	}

	/// <summary>
	/// Time must be set back to 1 before leaving, because stuck may have frozen it to 0.
	/// </summary>
	private void goto_menu()
	{
		TsAdsManager.ShowAdmobInterstitial ();
		TsAdsManager.VisibleAdmob ();
		Time.timeScale = 1;
		Application.LoadLevel ("menu");
	}

	/// <summary>
	/// Reloading playscreen runs Start again with the same value; the value written is the one just
	/// read, so the level does not change.
	/// </summary>
	private void replay_game()
	{	Time.timeScale = 1.0f;
		int current_level = PlayerPrefs.GetInt("levelConditions");
		PlayerPrefs.SetInt("levelConditions",current_level);

		Application.LoadLevel("playscreen");
	}

	/// <summary>
	/// Time and audio are restored first because the task screen may be shown after stuck has
	/// paused both.
	/// </summary>
	private void start_level()
	{	
		Time.timeScale = 1.0f;
		AudioListener.pause = false;

		int current_level = PlayerPrefs.GetInt("levelConditions");
		iTween.MoveTo(GameObject.Find("level_task_screen"),iTween.Hash("y",15,"time",0.01,"delay",0.0,"islocal",true,"easetype",iTween.EaseType.easeInOutSine));
		// Level 3 hides the tractor camera and shows the food bags. It does not show controls,
		// release the tractor or set levelStarted in this method.
		if(current_level == 3)
		{
			GameObject.Find("EmptyFoodBags").transform.Find("All").gameObject.SetActive(true);
			tractorCam.SetActive(false);
			
		}
		else if(current_level == 4 || current_level == 9)
		{
			ShowControlles();
			levelStarted = true;
		}
		else{
		
			// ShowControlles runs 0.01 s later, after the task-screen tween started above has been
			// issued. The vehicle is made non-kinematic and its RCC controller enabled, so
			// mainPlayer must hold a vehicle with both components.
			Invoke("ShowControlles",0.01f);
			mainPlayer.GetComponent<Rigidbody>().isKinematic=false;
			mainPlayer.GetComponent<RCC_CarControllerV3>().enabled=true;
			levelStarted = true;
		}

		// Each level writes its own value into tk2dcam.count on the object named tk2dCamera; for
		// example, level 2 gets 260. A level outside 1 to 10 leaves it unchanged.
		if (current_level == 1) {
			GameObject.Find("tk2dCamera").GetComponent<tk2dcam>().count=120;
		}else if(current_level == 2){
			GameObject.Find("tk2dCamera").GetComponent<tk2dcam>().count=260;
		}else if (current_level == 3) {
			GameObject.Find("tk2dCamera").GetComponent<tk2dcam>().count=170;
		}else if (current_level == 4) {
			GameObject.Find("tk2dCamera").GetComponent<tk2dcam>().count=220;
		}else if(current_level == 5){
			GameObject.Find("tk2dCamera").GetComponent<tk2dcam>().count=100;
		}else if (current_level == 6) {
			GameObject.Find("tk2dCamera").GetComponent<tk2dcam>().count=320;
		}else if (current_level == 7) {
			GameObject.Find("tk2dCamera").GetComponent<tk2dcam>().count=120;
		}else if (current_level == 8) {
			GameObject.Find("tk2dCamera").GetComponent<tk2dcam>().count=250;
		}else if (current_level == 9) {
			GameObject.Find("tk2dCamera").GetComponent<tk2dcam>().count=260;
		}else if (current_level == 10) {
			GameObject.Find("tk2dCamera").GetComponent<tk2dcam>().count=290;
		}
	}

	/// <summary>
	/// Advances the stored level before leaving, so the next load of the play scene starts the
	/// following level; for example, 4 becomes 5.
	/// </summary>
	private void next_level()
	{

		int current_level = PlayerPrefs.GetInt("levelConditions");
		print("You was playing level"+current_level);
		PlayerPrefs.SetInt("levelConditions",current_level+1);
		Time.timeScale = 1;
		TsAdsManager.VisibleAdmob ();
		Application.LoadLevel("levelselection");

	}
	private void game_finished()
	{
		Application.LoadLevel("menu");
	}


	


	/// <summary>
	/// Scales the on-screen buttons to zero instead of deactivating them, so the objects stay
	/// findable by name for ShowControlles. The timer and pause button are moved up to local y 15.
	/// </summary>
	public void HideControlles(){
		GameObject.Find("ControllerButtons").transform.Find("Gas").GetComponent<RectTransform>().localScale=Vector3.zero;
		GameObject.Find("ControllerButtons").transform.Find("Brake").GetComponent<RectTransform>().localScale=Vector3.zero;
		GameObject.Find("Dashboard").transform.Find("ChangeCameraButton").GetComponent<RectTransform>().localScale=Vector3.zero;
		
		// Only one steering UI exists at a time: the wheel, or the left/right buttons, depending
		// on the RCC setting. The same test is repeated in ShowControlles.
		if(RCC_Settings.instance.useSteeringWheelForSteering){
			GameObject.Find("RCCCanvas").transform.Find("SteeringWheel").GetComponent<RectTransform>().localScale=Vector3.zero;
		}
		else{
			
			GameObject.Find("ControllerButtons").transform.Find("Right").GetComponent<RectTransform>().localScale=Vector3.zero;
			GameObject.Find("ControllerButtons").transform.Find("Left").GetComponent<RectTransform>().localScale=Vector3.zero;
			
		}
		GameObject.Find("pause_button").transform.Find("ChangeControlles").gameObject.SetActive(false);
		joyStick.SetActive(false);
		iTween.MoveTo(GameObject.Find("timer"),iTween.Hash("y",15f,"time",0.01,"delay",0.0,"islocal",true,"easetype",iTween.EaseType.easeInOutSine));
		iTween.MoveTo(GameObject.Find("pause_button"),iTween.Hash("y",15.0f,"time",0.01,"delay",0.0,"islocal",true,"easetype",iTween.EaseType.easeInOutSine));
		map.SetActive( false );
	}
	/// <summary>
	/// Shows the joystick when the walking character is active, and the vehicle buttons otherwise.
	/// It moves the timer and pause button back to local y 1.8 and turns the minimap back on.
	/// </summary>
	public void ShowControlles(){
		if(charactor.activeSelf){
			joyStick.SetActive(true);
		}else{
			
			GameObject.Find("ControllerButtons").transform.Find("Gas").GetComponent<RectTransform>().localScale=Vector3.one;
			GameObject.Find("ControllerButtons").transform.Find("Brake").GetComponent<RectTransform>().localScale=Vector3.one;
			GameObject.Find("Dashboard").transform.Find("ChangeCameraButton").GetComponent<RectTransform>().localScale=Vector3.one;
			GameObject.Find("pause_button").transform.Find("ChangeControlles").gameObject.SetActive(true);
			if(RCC_Settings.instance.useSteeringWheelForSteering){
				GameObject.Find("RCCCanvas").transform.Find("SteeringWheel").GetComponent<RectTransform>().localScale=Vector3.one;
			}
			else{
				
				GameObject.Find("ControllerButtons").transform.Find("Right").GetComponent<RectTransform>().localScale=Vector3.one;
				GameObject.Find("ControllerButtons").transform.Find("Left").GetComponent<RectTransform>().localScale=Vector3.one;
				
			}
		}
		iTween.MoveTo(GameObject.Find("timer"),iTween.Hash("y",1.8,"time",0.01,"delay",0.0,"islocal",true,"easetype",iTween.EaseType.easeInOutSine));
		iTween.MoveTo(GameObject.Find("pause_button"),iTween.Hash("y",1.8,"time",0.01,"delay",0.0,"islocal",true,"easetype",iTween.EaseType.easeInOutSine));
		map.SetActive( true );
	}

	//call if the level is complete
	public void LevelComplete(){
		// Ignored after a game over or while paused. Setting levelComplete here makes any later
		// GameOver call do nothing, so only one result screen appears.
		if (!GameManager.Instance.gameOver && !GameManager.Instance.pause) {
			GameManager.Instance.levelComplete = true;
			HideControlles ();
			AudioListener.pause = true;
			int current_level = PlayerPrefs.GetInt ("levelConditions");
			// Level 10 shows the final game-complete screen instead of the normal level-complete
			// one. Both call chartAdd after a 0.5 s delay and 0.5 s tween.
			if (current_level == 10) {
				iTween.MoveTo (GameObject.Find ("game_complete_screen"), iTween.Hash ("y", 0, "time", 0.5, "delay", 0.5, "islocal", true, "easetype", iTween.EaseType.easeInOutSine, "oncomplete", "chartAdd", "oncompletetarget", this.gameObject));
			} else {
				iTween.MoveTo (GameObject.Find ("level_complete_screen"), iTween.Hash ("y", 0, "time", 0.5, "delay", 0.5, "islocal", true, "easetype", iTween.EaseType.easeInOutSine, "oncomplete", "chartAdd", "oncompletetarget", this.gameObject));
			}
			// Unlocks the next level only when the level just played is the highest one unlocked,
			// capped at 10. For example, Level 3 while playing 3 becomes 4, while replaying level
			// 2 leaves it at 3.
			int unlocked_level = PlayerPrefs.GetInt ("Level");
			if (unlocked_level == PlayerPrefs.GetInt ("levelConditions")) {
				if (unlocked_level < 10) {
					unlocked_level++;
					PlayerPrefs.SetInt ("Level", unlocked_level);

					print ("level updated to " + PlayerPrefs.GetInt ("Level"));
				}
			}
		}
	}
	
	//call if the level is failed
	public void GameOver(){
		// Mirror of the guard in LevelComplete: it does nothing once the level is complete or
		// while paused.
		if (!GameManager.Instance.levelComplete && !GameManager.Instance.pause) {
			GameManager.Instance.gameOver = true;
			HideControlles ();
			// The screen arrives after a 1 s delay and 0.5 s tween, and then unityAdd runs.
			iTween.MoveTo (GameObject.Find ("game_over_screen_1"), iTween.Hash ("y", 0, "time", 0.5, "delay", 1.0, "islocal", true, "easetype", iTween.EaseType.easeInOutSine,"oncomplete","unityAdd","oncompletetarget",this.gameObject));
		}
	}

	/// <summary>
	/// Called by the game-over tween. It shows the ad, then freezes the game 0.1 s later through
	/// stuck.
	/// </summary>
	void unityAdd(){

		TsAdsManager.ShowUnityAd ();
		Invoke ("stuck", 0.1f);
	}

	/// <summary>
	/// Called by the level-complete and game-complete tweens, with the same freeze-after-ad
	/// sequence as unityAdd.
	/// </summary>
	void chartAdd(){
		
		TsAdsManager.ShowChartboost ();
		Invoke ("stuck", 0.1f);
	}

	/// <summary>
	/// Stops game time and all audio. Only methods that set Time.timeScale back to 1, such as
	/// resume_game, start_level, replay_game, next_level and goto_menu, undo it.
	/// </summary>
	void stuck(){
		print ("IN Stuck");
		Time.timeScale = 0.0f;
		AudioListener.pause = true;
	}	


	//Fading process
	//increment for fading screen
	public void start_fading(){
		
		// Entry point for the full fade. fadeOut makes the image opaque, then hands over to
		// fadeIn.
		StartCoroutine (fadeOut ());
	}

	/// <summary>
	/// Each step waits 0.07 s, adds 0.1 to alpha and starts a fresh copy of itself until alpha
	/// reaches 1, which takes about ten steps from 0. After a 0.3 s hold it starts fadeIn. The
	/// waits use scaled time, so the fade does not advance while timeScale is 0.
	/// </summary>
	public IEnumerator fadeOut(){
		fadeImg.SetActive (true);
		yield return new WaitForSeconds (0.07f);
		Color colr = fadeImg.GetComponent<Image> ().color;
		tranparancy = tranparancy + 0.1f;
		colr.a = tranparancy;
		fadeImg.GetComponent<Image> ().color = colr;
		if (fadeImg.GetComponent<Image> ().color.a < 1.0f) {
			StartCoroutine (fadeOut ());
		} else {
			yield return new WaitForSeconds (0.3f);
			StartCoroutine (fadeIn());
		}
	}

	//decrement for fading screen
	IEnumerator fadeIn(){
		// Each step waits 0.15 s and lowers alpha by 0.1 until it reaches 0.
		yield return new WaitForSeconds (0.15f);
		Color colr = fadeImg.GetComponent<Image> ().color;
		tranparancy1 = tranparancy1 - 0.1f;
		colr.a = tranparancy1;
		fadeImg.GetComponent<Image> ().color = colr;
		// At the end the counters are reset so the next start_fading starts from alpha 0 again.
		// The image is left clear and hidden, and FadeProcess tells GameManager the fade has
		// finished.
		if (fadeImg.GetComponent<Image> ().color.a > 0.0f) {
			StartCoroutine (fadeIn ());
		} else {
			GameManager.Instance.FadeProcess = true;
			tranparancy = 0;
			tranparancy1 = 1.0f;
			fadeImg.GetComponent<Image> ().color = new Color (1.0f, 1.0f, 1.0f, 0.0f);
			fadeImg.SetActive (false);
		}
	}
}
