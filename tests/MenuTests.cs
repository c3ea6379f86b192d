/*
 * Drives the main menu scene through typed commands and checks what it leaves behind: intro
 * movement, scene changes, logged platform calls and the exit dialog. Buttons are pressed by
 * sending a named message to the MainMenuEfftecs object, and each test then reads positions, the
 * current scene or the host log.
 */
using UnityEngine;
using Xunit;

public class MenuTests : Game {
	[Fact]
	public void IntroRestoresTimeAndSlidesTheLogoAndButtonsIn() {
		// Time and audio are frozen before the load so the test can show that the intro sets both
		// back to normal.
		Time.timeScale = 0;
		AudioListener.pause = true;
		Do("load menu", "wait 0.52");
		Transform logo = Object("Logo").transform;
		// Near compares modulo 360, so 540 matches a logo at 180 halfway through its spin, and
		// 1080 matches one back at 0.
		Near(540, logo.localEulerAngles.z);
		Do("wait 1.1");
		Near(-1.75, logo.localPosition.x);
		Near(0.83, logo.localPosition.y);
		Near(1080, logo.localEulerAngles.z);
		Near(2.58, Object("Play").transform.localPosition.x);
		Near(-2.58, Object("RateUs").transform.localPosition.x);
		Assert.Equal(1, Time.timeScale);
		Assert.False(AudioListener.pause);
	}

	[Fact]
	public void PlayLoadsLevelSelection() {
		Do("load menu", "send MainMenuEfftecs btnPlay", "wait 0.02");
		Assert.Equal("levelselection", Host.Scene);
	}

	[Fact]
	public void MoreGamesOpensTheStorePage() {
		Do("load menu", "send MainMenuEfftecs btnFun");
		Assert.Contains("OpenURL https://play.google.com/store/apps/developer?id=Sample%20Studio", Host.Log);
	}

	[Fact]
	public void RateUsAsksTheAdManager() {
		Do("load menu", "send MainMenuEfftecs btnRateUs");
		Assert.Contains("TsAdsManager.RateUs", Host.Log);
	}

	[Fact]
	public void ExitDialogSlidesInAndOutAndYesQuits() {
		Do("load menu", "key Escape", "wait 0.6");
		Near(0, Object("Dialog").transform.localPosition.y);
		Do("send MainMenuEfftecs btnNo", "wait 0.6");
		Near(-15, Object("Dialog").transform.localPosition.y);
		Do("send MainMenuEfftecs Exit", "wait 0.6");
		Near(0, Object("Dialog").transform.localPosition.y);
		Do("send MainMenuEfftecs btnYes");
		Assert.True(Host.HasQuit);
	}

	[Fact]
	public void ButtonsWaitWhileTheExitDialogIsUp() {
		// With the dialog up, each press here is expected to do nothing; after btnNo closes it,
		// btnPlay works again.
		Do("load menu", "send MainMenuEfftecs Exit", "send MainMenuEfftecs btnFun", "send MainMenuEfftecs btnRateUs", "send MainMenuEfftecs btnPlay", "wait 0.1");
		Assert.Equal("menu", Host.Scene);
		Assert.DoesNotContain("OpenURL", Host.Log);
		Assert.DoesNotContain("RateUs", Host.Log);
		Do("send MainMenuEfftecs btnNo", "send MainMenuEfftecs btnPlay", "wait 0.02");
		Assert.Equal("levelselection", Host.Scene);
	}
}
