/*
 * Drives the main menu: on start it turns off vsync, restores normal time and unpauses audio, then
 * tweens the logo and the Play and RateUs objects into place with iTween. A shared btnPress flag
 * blocks the play, link and rate handlers while the exit dialog is shown. Escape or Exit slides
 * the dialog to local y 0 and sets the flag; btnNo clears it and slides the dialog back to y -15,
 * while btnYes quits.
 */
using UnityEngine;

public class MainMenuEfftecs : MonoBehaviour {

    bool btnPress;
    void Start()
    {
        QualitySettings.vSyncCount = 0;
        // Time-based tweens would not advance while timeScale is 0, so it is set back to 1 here.
        Time.timeScale = 1;

        iTween.MoveTo(GameObject.Find("Logo"),
            iTween.Hash(
                "x", -1.75f,"y", 0.83f,
                "time", 1f,
                "delay", 0f,
                "islocal", true,
                "easetype", iTween.EaseType.linear
                )
            );
        // Runs over the same 1 second as the move above, so the logo spins three full turns (1080
        // degrees) while it slides in.
        iTween.RotateTo(GameObject.Find("Logo"),
            iTween.Hash(
                "z", 1080f,
                "time", 1f,
                "delay", 0f,
                "islocal", true,
                "easetype", iTween.EaseType.linear
                )
            );
        iTween.MoveTo(GameObject.Find("Play"),
            iTween.Hash(
                "x", 2.58f,
                "time", 1.5f,
                "delay", 0f,
                "islocal", true,
                "easetype", iTween.EaseType.easeOutElastic
                )
            );
        iTween.MoveTo(GameObject.Find("RateUs"),
            iTween.Hash(
                "x", -2.58f,
                "time", 1.5f,
                "delay", 0f,
                "islocal", true,
                "easetype", iTween.EaseType.easeOutElastic
                )
            );
        AudioListener.pause = false;
    }
    void Update()
    {
        Screen.orientation = ScreenOrientation.LandscapeLeft;
        // GetKey is true on every frame the key is held, so the dialog tween is restarted each of
        // those frames.
        if ( Input.GetKey(KeyCode.Escape))
        {
            iTween.MoveTo(GameObject.Find("Dialog"),
                iTween.Hash(
                    "y", 0f,
                    "time", 0.5f,
                    "delay", 0f,
                    "islocal", true,
                    "easetype", iTween.EaseType.linear
                    )
                );
            btnPress = true;
        }
    }
    void btnPlay()
    {
        // Ignored while the exit dialog is open.
        if (btnPress == false) { 
            Application.LoadLevel("levelselection");
        }
    }
    void btnFun()
    {
        if (btnPress == false)
        {
            Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample%20Studio&hl=en");
        }
    }
    void btnRateUs()
    {
        if(btnPress == false)
        {
            TsAdsManager.RateUs();       
        }
    }
    void Exit()
    {
        iTween.MoveTo(GameObject.Find("Dialog"),
            iTween.Hash(
                "y", 0f,
                "time", 0.5f,
                "delay", 0f,
                "islocal", true,
                "easetype", iTween.EaseType.linear
                )
            );
        btnPress = true;
    }
    void btnYes()
    {
        Application.Quit();
    }
    void btnNo()
    {
        // Cleared before the dialog slides out, so the menu buttons respond again during the 0.5
        // second exit.
        btnPress = false;
        iTween.MoveTo(GameObject.Find("Dialog"),
            iTween.Hash(
                "y", -15f,
                "time", 0.5f,
                "delay", 0f,
                "islocal", true,
                "easetype", iTween.EaseType.linear
                )
            );
    }
}
