/*
 * xUnit tests that drive the car-selection scene with the same command lines Program.Execute
 * reads, then check PlayerPrefs, the camera and buttons of the CarSelection object, Host.Scene and
 * Host.Log. Prefs and the log persist across loads within a test, so a pref set before a load
 * shapes the scene it builds. The online unlock test answers the WWW request itself by setting a
 * local TCP listener as HttpClient's default proxy.
 */
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class CarSelectionTests : Game {
	/// <summary>
	/// Looked up afresh on each use, because every load clears the objects and builds new ones.
	/// </summary>
	static CarSelection Selection => GameObject.Find("CarSelection").GetComponent<CarSelection>();

	// The camera stands at the car's entry, looks at its target, and play or unlock shows.
	static void AssertCar(int car, bool unlocked) {
		CarSelection selection = Selection;
		Transform cam = selection.cam.transform, target = selection.camTargets[car - 1];
		Assert.Equal(selection.camPositions[car - 1], cam.localPosition);
		Assert.Same(target, cam.GetComponent<Look_AtRight>().mainTarget);
		Vector3 toTarget = target.position - cam.position;
		// Rotating a forward vector as long as the target's distance by the camera's world
		// rotation must land on the target, which checks the aim without comparing quaternions.
		Near(0, Vector3.Distance(cam.rotation * new Vector3(0, 0, Vector3.Distance(toTarget, Vector3.zero)), toTarget));
		Assert.Equal(unlocked, selection.playBtn.activeSelf);
		Assert.Equal(!unlocked, selection.unlockBtn.activeSelf);
	}

	[Fact]
	public void StartStoresTheFirstLaunchAndFramesTheStoredCar() {
		// wait 1.1 runs 55 frames of 0.02 s.
		Do("load carselection", "wait 1.1");
		Assert.Equal(1, PlayerPrefs.GetInt("currentCar"));
		Assert.Equal(1, PlayerPrefs.GetInt("CarLock"));
		AssertCar(1, true);
		// Prefs survive the reload, so currentCar 2 is read, and car 2 shows as locked because
		// CarLock is still 1.
		Do("pref currentCar 2", "load carselection", "wait 1.1");
		AssertCar(2, false);
	}

	[Fact]
	public void NextAndBackChangeTheCar() {
		// The one-frame wait lets Start run before the button message arrives.
		Do("load carselection", "wait 0.02", "send CarSelection NextButton", "wait 1.1");
		AssertCar(2, false);
		Do("send CarSelection BackButton", "wait 1.1");
		AssertCar(1, true);
	}

	[Fact]
	public void NextAndBackWrapAround() {
		Do("load carselection", "wait 0.02", "send CarSelection BackButton", "wait 1.1");
		AssertCar(3, false);
		Do("send CarSelection NextButton", "wait 1.1");
		AssertCar(1, true);
	}

	[Fact]
	public void PlayStoresTheCarAndLoadsLevelSelection() {
		// CarLock 2 unlocks car 2 before the load; LoadLevel only takes effect at the end of a
		// frame, hence the final wait.
		Do("pref CarLock 2", "load carselection", "wait 0.02", "send CarSelection NextButton", "send CarSelection PlayButton", "wait 0.02");
		Assert.Equal(2, PlayerPrefs.GetInt("currentCar"));
		Assert.Equal("levelselection", Host.Scene);
	}

	[Fact]
	public void UnlockOnlineUnlocksTheNextCarAndShowsTheAd() {
		// Port 0 lets the system pick a free port. The listener acts as the proxy: it reads the
		// request headers up to the blank line and answers 200 with the two-byte body ok.
		TcpListener proxy = new TcpListener(IPAddress.Loopback, 0);
		proxy.Start();
		HttpClient.DefaultProxy = new WebProxy("http://" + proxy.LocalEndpoint);
		Task answer = Task.Run(() => {
			using (TcpClient client = proxy.AcceptTcpClient()) {
				NetworkStream stream = client.GetStream();
				StreamReader request = new StreamReader(stream);
				while (request.ReadLine() != "") { }
				stream.Write(Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 2\r\nConnection: close\r\n\r\nok"));
			}
		});
		Do("load carselection", "wait 0.02", "send CarSelection NextButton", "send CarSelection UnlockButton", "wait 0.04");
		proxy.Stop();
		Assert.Equal(2, PlayerPrefs.GetInt("CarLock"));
		Assert.True(Selection.playBtn.activeSelf);
		Assert.False(Selection.unlockBtn.activeSelf);
		Assert.Contains("TsAdsManager.ShowUnityAd", Host.Log);
	}

	[Fact]
	public void UnlockOfflineShowsTheAdImageForTwoSeconds() {
		Do("load carselection", "wait 0.02", "send CarSelection NextButton", "send CarSelection UnlockButton", "wait 0.04");
		Assert.True(Selection.adimage.activeSelf);
		// CarLock stays 1: without that answer the unlock is not granted.
		Assert.Equal(1, PlayerPrefs.GetInt("CarLock"));
		// wait 2 runs 100 frames, after which the ad image must be hidden again.
		Do("wait 2");
		Assert.False(Selection.adimage.activeSelf);
	}

	[Fact]
	public void UnlockIgnoresAnyCarButTheNextOne() {
		// Back from car 1 wraps to car 3 rather than the next car, so the unlock must do nothing:
		// no ad image and no "no connection" line.
		Do("load carselection", "wait 0.02", "send CarSelection BackButton", "send CarSelection UnlockButton", "wait 0.04");
		Assert.False(Selection.adimage.activeSelf);
		Assert.DoesNotContain("no connection", Host.Log);
	}

	[Fact]
	public void BackKeyAndGotoMenuLoadTheMenu() {
		// Escape is held for a single frame, and the load it triggers applies at that frame's end,
		// so no wait follows.
		Do("load carselection", "key Escape");
		Assert.Equal("menu", Host.Scene);
		// GotoMenu only marks the load as pending; the wait runs the frame that applies it.
		Do("load carselection", "send CarSelection GotoMenu", "wait 0.02");
		Assert.Equal("menu", Host.Scene);
	}
}
