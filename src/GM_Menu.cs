/*
 * Runs the main menu. On start it caches the managers, shows the nickname and settings icons, and
 * may show an interstitial ad once per launch. Settings buttons flip or cycle values stored in
 * GamePrefs and then call RefreshSettingsIcon, so the icons follow the saved state. Other buttons
 * load scenes through the loading scene or make static calls into a native Android class.
 */
using SmartLocalization;
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GM_Menu : MonoBehaviour
{
    public LoadingScene loadingScene;
    public AudioSource sudClick;
    public AudioSource sudLock;

    public GameObject soundNegative;
    public GameObject musicNegative;
    public GameObject vibrationNegative;
    public GameObject screenSizeIcon;

    public GameObject difficultEasy;
    public GameObject difficultNormal;
    public GameObject difficultHard;

    public GameObject bossesInSurvivalModeNegative;
    public GameObject bossesInSurvivalModeLock;
    public GameObject offlineBaner;

    public Text nicknameLab;

    private MusicManager musicManager = null;
    private AdMobManager adMobManager = null;
    private RalnezoAdsManager ralnezoAdsManager = null;

    private bool isLoaded;
    private bool canPlaySound = true;

    // Use this for initialization
    void Start()
    {
        canPlaySound = GamePrefs.CanPlaySounds();

        // Managers are found by object name, so each must exist when the menu starts.
        musicManager = GameObject.Find("MusicManager").GetComponent<MusicManager>();
        adMobManager = GameObject.Find("AdMobManager").GetComponent<AdMobManager>();
        ralnezoAdsManager = GameObject.Find("RalnezoAdsManager").GetComponent<RalnezoAdsManager>();
        nicknameLab.text = GamePrefs.GetNickName();
        RefreshSettingsIcon();

        // The start scene sets this flag; clearing it right after means the ad is tried only on
        // the first menu visit per launch, not on later returns from other scenes.
        if (GamePrefs.CanShowRalnezoAdInMenu())
        {
            adMobManager.TryLoadAndShowInterstitialAd(10f);
        }
        GamePrefs.SetCanShowRalnezoAdInMenu(false);
    }

    // Update is called once per frame
    void Update()
    {
        // Menu music starts on the first Update instead of in Start, and isLoaded keeps it from
        // restarting every frame.
        if (!isLoaded)
        {
            musicManager.Play("MENU", 1f);
            isLoaded = true;
        }
    }

    public void GoToRALNEZO()
    {
        var unityClass = new AndroidJavaClass("com.hatred.regret.Ryze");
        unityClass.CallStatic("oTopAppsTrending");
    }

    public void GoToFB()
    {
        var unityClass = new AndroidJavaClass("com.hatred.regret.Ryze");
        unityClass.CallStatic("oShareSpread");
    }

    public void GoToGP()
    {
        var unityClass = new AndroidJavaClass("com.hatred.regret.Ryze");
        unityClass.CallStatic("oShareSpread");
    }

    public void Exit()
    {
        var unityClass = new AndroidJavaClass("com.hatred.regret.Ryze");
        unityClass.CallStatic("oQuitDialog");
    }

    public void SoundSwitch()
    {
        // The cached flag is flipped too, so ClickSud and LockSud follow the new setting at once.
        canPlaySound = !canPlaySound;
        GamePrefs.SetCanPlaySounds(canPlaySound);
        RefreshSettingsIcon();
    }

    public void VibrationSwitch()
    {
        GamePrefs.SetCanRunVibrations(!GamePrefs.CanRunVibrations());
        RefreshSettingsIcon();
    }

    public void MusicSwitch()
    {
        GamePrefs.SetCanPlayMusic(!GamePrefs.CanPlayMusic());
        RefreshSettingsIcon();
        // MusicManager is told to refresh after the new music setting is saved.
        musicManager.Refresh();
    }

    public void ScreenSizeSwitch()
    {
        // Cycles SMALL to MEDIUM to BIG and back to SMALL; any other stored value is left
        // unchanged.
        switch (GamePrefs.GetScreenSize())
        {
            case Dictionaries.ScreenSize.SMALL:
                GamePrefs.SetScreenSize(Dictionaries.ScreenSize.MEDIUM);
                break;
            case Dictionaries.ScreenSize.MEDIUM:
                GamePrefs.SetScreenSize(Dictionaries.ScreenSize.BIG);
                break;
            case Dictionaries.ScreenSize.BIG:
                GamePrefs.SetScreenSize(Dictionaries.ScreenSize.SMALL);
                break;
        }

        RefreshSettingsIcon();
    }

    public void ScreenDifficultMode()
    {
        // Cycles EASY to NORMAL to HARD and back to EASY; any other stored value is left
        // unchanged.
        switch (GamePrefs.GetDifficult())
        {
            case Dictionaries.DifficultMode.EASY:
                GamePrefs.SetDifficult(Dictionaries.DifficultMode.NORMAL);
                break;
            case Dictionaries.DifficultMode.NORMAL:
                GamePrefs.SetDifficult(Dictionaries.DifficultMode.HARD);
                break;
            case Dictionaries.DifficultMode.HARD:
                GamePrefs.SetDifficult(Dictionaries.DifficultMode.EASY);
                break;
        }

        RefreshSettingsIcon();
    }

    public void RefreshSettingsIcon()
    {
        // Each negative overlay is shown while its setting is off.
        soundNegative.SetActive(!GamePrefs.CanPlaySounds());
        musicNegative.SetActive(!GamePrefs.CanPlayMusic());
        vibrationNegative.SetActive(!GamePrefs.CanRunVibrations());

        // The screen-size icon is scaled 1, 0.7 or 0.5 for SMALL, MEDIUM or BIG.
        switch (GamePrefs.GetScreenSize())
        {
            case Dictionaries.ScreenSize.SMALL:
                screenSizeIcon.transform.localScale = new Vector3(1f, 1f, 1f);
                break;
            case Dictionaries.ScreenSize.MEDIUM:
                screenSizeIcon.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
                break;
            case Dictionaries.ScreenSize.BIG:
                screenSizeIcon.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
                break;
        }

        // Exactly one difficulty marker is active for EASY, NORMAL or HARD, and none for any other
        // value.
        difficultEasy.SetActive(GamePrefs.GetDifficult() == Dictionaries.DifficultMode.EASY);
        difficultNormal.SetActive(GamePrefs.GetDifficult() == Dictionaries.DifficultMode.NORMAL);
        difficultHard.SetActive(GamePrefs.GetDifficult() == Dictionaries.DifficultMode.HARD);
    }

    // audio

    public void ClickSud()
    {
        // The sound flag is cached from Start and updated by SoundSwitch.
        if (canPlaySound)
        {
            sudClick.pitch = UnityEngine.Random.Range(0.8f, 1.0f);
            sudClick.Play();
        }
    }

    public void LockSud()
    {
        if (canPlaySound)
        {
            sudLock.pitch = UnityEngine.Random.Range(0.8f, 1.0f);
            sudLock.Play();
        }
    }

    public void OpenTestScene()
    {
        loadingScene.LoadScene("Test");
    }

    public void OpenScoresScene()
    {
        loadingScene.LoadScene("Scores");
    }

    public void PlayGameClick(int gm)
    {
        // The button's integer is cast straight to GameMode, so it must match the enum's numeric
        // values; the mode is saved before the Game scene loads.
        GamePrefs.SetGameMode((Dictionaries.GameMode)gm);
        loadingScene.LoadScene("Game");
    }

    public void ChangeLang()
    {
        loadingScene.LoadScene("LangSwitch");
    }

    public void ChangeNickname()
    {
        loadingScene.LoadScene("SetNick");
    }
}
