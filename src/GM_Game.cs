/*
 * Runs one game session. It sizes the camera from the saved screen-size setting, counts play time
 * while the game is neither paused nor ended, and swaps HUD panels between the play, pause,
 * end-of-wave and game-over states. Pause is passed on to the birds manager and every cloud, and
 * shooting is switched through the birds manager's shots manager. On game over the time is added
 * to the saved totals and a score is submitted. It can also capture and share a screenshot through
 * an Android send intent.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GM_Game : MonoBehaviour
{
    private MusicManager musicManager = null;
    private AdMobManager adMobManager = null;
    public BirdsManager bm;
    public SoundsManager sm;

    public Camera camera;

    public ScoresManager scoresManager;

    public GameObject offlineBaner;

    public LoadingScene loadingScene;
    public GameHUD gameHud;
    public GameOverHUD gameOverHUD;
    public EndWaveHUD endWaveHUD;
    public GameObject pauseHud;
    public AudioSource sudLock;

    public Cloud[] clouds;

    public bool isPause;
    public bool isGameEnd;
    private float timer;

    private bool canPlaySound = true;

    private bool _lastChanceUsed = false;

    private bool shareIsProcessing;

    void Awake()
    {
        // SMALL or any other value leaves the camera as set in the scene; MEDIUM and BIG enlarge
        // the view to 6 and 7 and raise the camera by 1 and 2 units.
        switch (GamePrefs.GetScreenSize())
        {
            case Dictionaries.ScreenSize.MEDIUM:
                camera.orthographicSize = 6;
                camera.transform.position += new Vector3(0, 1, 0);
                break;
            case Dictionaries.ScreenSize.BIG:
                camera.orthographicSize = 7;
                camera.transform.position += new Vector3(0, 2, 0);
                break;
        }
    }

    // Use this for initialization
    void Start()
    {
        canPlaySound = GamePrefs.CanPlaySounds();

        // Both managers are found by object name, so each must exist when this scene starts.
        adMobManager = GameObject.Find("AdMobManager").GetComponent<AdMobManager>();
        musicManager = GameObject.Find("MusicManager").GetComponent<MusicManager>();

        musicManager.Play("GAME", 1f);

        adMobManager.TryLoadInterstitialAd(1f);
    }

    // Update is called once per frame
    void Update()
    {
        // timer counts only unpaused play and stops once the game ends; SetGameOver adds it to the
        // saved game time.
        if (!isPause && !isGameEnd)
        {
            timer += Time.deltaTime;
        }

        // Escape toggles pause but is ignored after game over, so the game-over panel stays up.
        if (!isGameEnd && Input.GetKeyDown(KeyCode.Escape))
        {
            SetPause(!isPause);
        }
    }

    public void BackToMenu()
    {
        var unityClass = new AndroidJavaClass("com.hatred.regret.Ryze");
        unityClass.CallStatic("oHomeScreen");
        loadingScene.LoadScene("Menu");
    }

    public void PlayAgain()
    {
        var unityClass = new AndroidJavaClass("com.hatred.regret.Ryze");
        unityClass.CallStatic("oPlayAgain");
        loadingScene.LoadScene("Game");
    }

    void PlaySudLock()
    {
        if (canPlaySound)
        {
            sudLock.pitch = UnityEngine.Random.Range(0.8f, 1.0f);
            sudLock.Play();
        }
    }

    public void LastChance()
    {
        
    }

    public void SetPause(bool p)
    {
        // Pausing hides the game HUD and shows the pause panel, and resuming reverses both; the
        // flag then goes to the birds manager and each cloud.
        isPause = p;
        if (p)
        {
            gameHud.GetComponent<HudPanel>().Hide();
            var unityClass = new AndroidJavaClass("com.hatred.regret.Ryze");
            unityClass.CallStatic("oPause");
        }
        else gameHud.GetComponent<HudPanel>().Show();

        if (!p)
        {
            pauseHud.GetComponent<HudPanel>().Hide();
        }
        else
        {
            pauseHud.GetComponent<HudPanel>().Show();
        }

        bm.SetPause(p);
        foreach (var c in clouds)
        {
            c.SetPause(p);
        }
    }

    void OnApplicationPause(bool pauseStatus)
    {
        // Only going to the background pauses; returning leaves the game paused until the player
        // resumes.
        if (pauseStatus && !isGameEnd)
        {
            SetPause(true);
        }
    }

    public void StartGame()
    {
        bm.Reset();
    }

    public void EndWave()
    {
        // Shooting stays blocked until NextWave turns it back on and advances the wave.
        endWaveHUD.GetComponent<HudPanel>().Show();
        gameHud.GetComponent<HudPanel>().Hide();
        bm.shotsManager.SetCanShot(false);
        endWaveHUD.Refresh();

    }

    public void NextWave()
    {
        endWaveHUD.GetComponent<HudPanel>().Hide();
        gameHud.GetComponent<HudPanel>().Show();
        bm.shotsManager.SetCanShot(true);
        bm.NextWave();
        var unityClass = new AndroidJavaClass("com.hatred.regret.Ryze");
        unityClass.CallStatic("oNextLevel");
    }

    public void SetGameOver()
    {
        // The time is stored and isGameEnd is set before the panel refresh, and shots are both
        // paused and disabled.
        GamePrefs.AddGameTime(timer);

        gameOverHUD.GetComponent<HudPanel>().Show();
        gameHud.GetComponent<HudPanel>().Hide();
        isGameEnd = true;
        bm.shotsManager.SetPause(true);

        gameOverHUD.Refresh();
        bm.shotsManager.SetCanShot(false);

        musicManager.Play("MENU", 0.5f);

        // WAVES and TIME_FOR_BIRDS submit bm.timer, and every other mode submits bm.timer2,
        // together with score, wave, mode and difficulty.
        if (GamePrefs.GetGameMode() == Dictionaries.GameMode.WAVES || GamePrefs.GetGameMode() == Dictionaries.GameMode.TIME_FOR_BIRDS)
        {
            scoresManager.AddScore(bm.score, bm.timer, bm.wave, GamePrefs.GetGameMode(), GamePrefs.GetDifficult());
        }
        else
        {
            scoresManager.AddScore(bm.score, bm.timer2, bm.wave, GamePrefs.GetGameMode(), GamePrefs.GetDifficult());
        }
    }

    public string GetTimeFormat(float t)
    {
        // Formats seconds as m:ss:cc, with negatives clamped to zero and minutes unpadded; e.g.
        // 75.5 gives 1 minute, 15 seconds and 7550 % 100 = 50 centiseconds, so "1:15:50".
        if (t < 0)
            t = 0;

        int minutes = (int)(t / 60);
        int seconds = (int)(t % 60);
        int centiseconds = (int)(t * 100 % 100);

        return minutes + (seconds < 10 ? ":0" : ":") + seconds + (centiseconds < 10 ? ":0" : ":") + centiseconds;
    }

    public void Share()
    {
        // The flag blocks a second coroutine while a capture and share is still running.
        if (!shareIsProcessing)
        {
            StartCoroutine(ShareScreenshot());
        }
    }

    public IEnumerator ShareScreenshot()
    {
        shareIsProcessing = true;
        // The pause panel is hidden so it is left out of the image, and the wait for end of frame
        // lets the frame finish rendering first.
        pauseHud.SetActive(false);

        yield return new WaitForEndOfFrame();

        string fileName = "IMD-" + System.DateTime.Now.ToString("yyyy-MM-dd-HHmmss") + ".png";

        Application.CaptureScreenshot(fileName);

        string path = Path.Combine(Application.persistentDataPath, fileName);
        // The screenshot file is written later, so the coroutine polls each frame until it exists
        // at that path.
        while (!File.Exists(path))
        {
            yield return null;
        }

        // Outside the Editor, this sends the PNG as a file URI stream with a subject in an
        // ACTION_SEND intent, started from the current Unity activity.
        if (!Application.isEditor)
        {
            //create intent and set action
            AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
            AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
            intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));

            //create file object
            AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
            AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", "file://" + path);

            //put image and text in intent object
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), "Invaders Must Die");

            intentObject.Call<AndroidJavaObject>("setType", "image/png");

            AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
            currentActivity.Call("startActivity", intentObject);
        }

        pauseHud.SetActive(true);
        shareIsProcessing = false;
    }
}
