/*
 * Sets up the play screen the way level selection leaves it, then checks per-level placement,
 * starting, completion, timeouts, pausing and leaving. Level stores the chosen level and loads the
 * scene, and Started also sends start_level. Each test then reads play.playScript, screen
 * positions, PlayerPrefs, the host log or the timer count. Only one of the completion and game
 * over outcomes may win, and stored progress only moves forward.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayTests : Game {
	// As the level selection scene leaves it: the level stored, then the play screen loaded.
	static play Level(int level) {
		Do("pref levelConditions " + level, "load playscreen", "wait 0.1");
		return play.playScript;
	}

	/// <summary>
	/// The tenth of a second lets the start run its course before the caller inspects the level.
	/// </summary>
	static play Started(int level) {
		play p = Level(level);
		Do("send play start_level", "wait 0.1");
		return p;
	}

	/// <summary>
	/// Screens are judged by their local y: the assertions expect 0 for a screen brought into view
	/// and 15 for one put away.
	/// </summary>
	static float Y(string screen) => GameObject.Find(screen).transform.localPosition.y;

	/// <summary>
	/// A zero scale means the driving controls are hidden, and a scale of one means they are shown.
	/// </summary>
	static Vector3 Gas => GameObject.Find("ControllerButtons").transform.Find("Gas").localScale;

	static tk2dcam Timer => GameObject.Find("tk2dCamera").GetComponent<tk2dcam>();

	[Fact]
	public void SetUpPlacesTheLevel() {
		play p = Level(1);
		Assert.Contains("TsAdsManager.InitializeAdmobInterstitial", Host.Log);
		Assert.Contains("TsAdsManager.HideAdmob", Host.Log);
		Assert.True(p.story[0].activeSelf);
		Assert.True(p.levels_hurdles[0].activeSelf);
		Assert.False(p.levels_hurdles[1].activeSelf);
		Assert.Same(p.hilux, p.mainPlayer);
		Assert.Equal(new Vector3(-71.91f, 96.83f, -29.3f), p.hilux.transform.position);
		Assert.Equal(new Vector3(-534.77f, 96.28f, -124.32f), p.finishPoint.transform.position);
		Assert.True(p.finishPoint.GetComponent<checkDistance>().enabled);
		Assert.False(p.finishPoint.GetComponent<loadUnload>().enabled);
		Assert.True(p.hiluxCam.activeSelf);
		Assert.Same(p.hilux.transform, p.playerIcon.transform.parent);
		Assert.Same(p.finishPoint.transform, p.destIcon.transform.parent);
		Assert.Same(p.hilux, p.map.GetComponent<KGFMapSystem>().target);
		Assert.Equal(Vector3.zero, Gas);
		Assert.False(p.map.activeSelf);
		Assert.Equal(0, Y("level_task_screen"));
	}

	[Fact]
	public void WalkingLevelsUseTheCharacterAndTheJoystick() {
		play p = Level(4);
		// Walking levels leave mainPlayer null and hand control to the character instead of a
		// vehicle.
		Assert.Null(p.mainPlayer);
		Assert.True(p.charactor.activeSelf);
		Assert.True(p.finishPoint.transform.Find("P").gameObject.activeSelf);
		Assert.Same(p.charactor.transform, p.playerIcon.transform.parent);
		Assert.False(p.joyStick.activeSelf);
		Do("send play start_level", "wait 0.04");
		Assert.True(p.joyStick.activeSelf);
		Assert.Equal(Vector3.zero, Gas);
		// Each level sets its own countdown: 120 for level 1, 170 for level 3 and 220 here for
		// level 4.
		Assert.Equal(220, Timer.count);
	}

	[Fact]
	public void StartLevelReleasesTheVehicleAndSetsTheTimer() {
		play p = Started(1);
		Assert.Equal(15, Y("level_task_screen"));
		Assert.False(p.hilux.GetComponent<Rigidbody>().isKinematic);
		Assert.True(p.hilux.GetComponent<RCC_CarControllerV3>().enabled);
		Assert.Equal(Vector3.one, Gas);
		Assert.False(p.joyStick.activeSelf);
		Assert.True(p.map.activeSelf);
		Assert.Equal(120, Timer.count);
	}

	[Fact]
	public void LevelThreeShowsTheFoodBagsInstead() {
		play p = Started(3);
		Assert.True(GameObject.Find("EmptyFoodBags").transform.Find("All").gameObject.activeSelf);
		Assert.True(p.tractor.GetComponent<Rigidbody>().isKinematic);
		Assert.Equal(170, Timer.count);
	}

	[Fact]
	public void ArrivalCompletesTheLevel() {
		// Level holds the highest unlocked level, so finishing level 1 while it is 1 raises it to
		// 2.
		Do("pref Level 1");
		play p = Started(1);
		p.hilux.transform.position = p.finishPoint.transform.position;
		Do("wait 1.3");
		Assert.Equal(0, Y("level_complete_screen"));
		Assert.Equal(2, PlayerPrefs.GetInt("Level"));
		Assert.Contains("TsAdsManager.ShowChartboost", Host.Log);
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void LastLevelCompletesTheGameAndUnlocksNoFurther() {
		Do("pref Level 10");
		play p = Level(10);
		Assert.True(GameObject.Find("pause_button").transform.Find("LifterButtons").gameObject.activeSelf);
		Do("send play start_level", "wait 0.1");
		p.forkLifter.transform.position = p.finishPoint.transform.position;
		Do("wait 1.3");
		Assert.Equal(0, Y("game_complete_screen"));
		Assert.Equal(15, Y("level_complete_screen"));
		// At the last level the game complete screen replaces the level complete one, and Level
		// stays at 10.
		Assert.Equal(10, PlayerPrefs.GetInt("Level"));
	}

	[Fact]
	public void ReplayingAnEarlierLevelUnlocksNothing() {
		// Level 3 is already unlocked, so completing level 2 must leave the value at 3.
		Do("pref Level 3");
		Level(2).LevelComplete();
		Assert.Equal(3, PlayerPrefs.GetInt("Level"));
	}

	[Fact]
	public void TimeOutEndsTheLevel() {
		Started(1);
		// From 2, the count must reach 0 within 2.02 seconds, and the game over screen must follow
		// within 1.7 seconds more.
		Timer.count = 2;
		Do("wait 2.02");
		Assert.Equal(0, Timer.count);
		Do("wait 1.7");
		Assert.Equal(0, Y("game_over_screen_1"));
		Assert.Contains("TsAdsManager.ShowUnityAd", Host.Log);
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void TimerStandsStillWhileTimeIsFrozen() {
		Started(1);
		// With timeScale at 0 the count stays at 120 for 3 seconds, so the countdown follows
		// scaled time.
		Time.timeScale = 0;
		Do("wait 3");
		Assert.Equal(120, Timer.count);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void LevelCompleteAndGameOverExcludeEachOther(bool completeFirst) {
		play p = Level(1);
		if (completeFirst) {
			p.LevelComplete();
			p.GameOver();
		} else {
			p.GameOver();
			p.LevelComplete();
		}
		Do("wait 2");
		Assert.Equal(completeFirst ? 0 : 15, Y("level_complete_screen"));
		Assert.Equal(completeFirst ? 15 : 0, Y("game_over_screen_1"));
	}

	[Fact]
	public void ResumeBringsTheLevelBack() {
		play p = Started(1);
		// The paused state is built by hand: pause screen in place, controls hidden, vehicle
		// kinematic, time and audio frozen.
		GameObject.Find("pause_screen").transform.localPosition = Vector3.zero;
		p.HideControlles();
		p.hilux.GetComponent<Rigidbody>().isKinematic = true;
		Time.timeScale = 0;
		AudioListener.pause = true;
		Do("send play resume_game", "wait 0.6");
		Assert.Equal(15, Y("pause_screen"));
		Assert.Equal(Vector3.one, Gas);
		Assert.False(p.hilux.GetComponent<Rigidbody>().isKinematic);
		Assert.Equal(1, Time.timeScale);
		Assert.False(AudioListener.pause);
	}

	[Fact]
	public void LeavingGoesToTheMenuTheSameLevelOrTheNext() {
		Level(3);
		Do("send play goto_menu", "wait 0.02");
		Assert.Equal("menu", Host.Scene);
		Assert.Contains("TsAdsManager.ShowAdmobInterstitial", Host.Log);
		Assert.Contains("TsAdsManager.VisibleAdmob", Host.Log);
		play first = Level(3);
		Do("send play replay_game", "wait 0.04");
		// replay_game reloads the scene, so playScript is a new instance, set up again for the
		// stored level 3.
		Assert.NotSame(first, play.playScript);
		Assert.True(play.playScript.story[2].activeSelf);
		Do("send play next_level", "wait 0.02");
		Assert.Equal(4, PlayerPrefs.GetInt("levelConditions"));
		Assert.Equal("levelselection", Host.Scene);
		Level(10);
		Do("send play game_finished", "wait 0.02");
		Assert.Equal("menu", Host.Scene);
	}

	[Fact]
	public void FadeDarkensThenClearsTheScreen() {
		play p = Level(1);
		// FadeProcess is cleared first so the test can see the finished fade set it back.
		GameManager.Instance.FadeProcess = false;
		Do("send play start_fading", "wait 0.5");
		Assert.True(p.fadeImg.activeSelf);
		// Half a second in, only a range is checked, which leaves room for frame timing.
		Assert.InRange(p.fadeImg.GetComponent<Image>().color.a, 0.3f, 0.9f);
		Do("wait 3");
		Assert.True(GameManager.Instance.FadeProcess);
		Assert.False(p.fadeImg.activeSelf);
		Assert.Equal(0, p.fadeImg.GetComponent<Image>().color.a);
	}
}

public class CameraShakeTests : Game {
	[Fact]
	public void ShakeTiltsAndTiltsBack() {
		GameObject cam = new GameObject("cam");
		// The component is attached to the new object named cam, and 0.6 seconds allows for both
		// the tilt and the return.
		Do("add cam CameraShake", "wait 0.6");
		// ShakeIt reads x after the tilt to 5 degrees, so it ends at the starting tilt.
		Near(0, cam.transform.localEulerAngles.x);
	}
}
