/*
 * Plays a splash scene. The camera glides from cameraStart to cameraEnd over startAfterTime
 * seconds while a black overlay and the ralnezo image fade out. After that time, or on a tap
 * release, it loads SetNick when no nickname is saved and Menu otherwise. isLoading stops further
 * load requests in later frames.
 */
using UnityEngine;

public class GM_Start : MonoBehaviour
{
    public LoadingScene loading;
    public Transform logoImg;
    public AudioSource logoSud;
    public Transform logoStart;
    public Transform logoEnd;
    public Camera camera;
    public Transform cameraStart;
    public Transform cameraEnd;
    public UnityEngine.UI.Text musicLab;
    public UnityEngine.UI.Text titleALab;
    public UnityEngine.UI.Text titleBLab;
    public UnityEngine.UI.Image black;
    public UnityEngine.UI.Image ralnezo;
    private MusicManager musicManager = null;

    float startAfterTime = 10f;

    // variables
    private float timer;
    private bool isLoading;

    void Start()
    {
        musicManager = GameObject.Find("MusicManager").GetComponent<MusicManager>();
        musicManager.Play("MENU", 1f);
        // Each launch re-arms the menu's one-time ad flag and resets the difficulty to NORMAL.
        GamePrefs.SetCanShowRalnezoAdInMenu(true);
        GamePrefs.SetDifficult(Dictionaries.DifficultMode.NORMAL);
    }

    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;

        if (!isLoading)
        {
            if (timer > startAfterTime)
            {
                if (string.IsNullOrEmpty(GamePrefs.GetNickName()))
                {
                    loading.LoadScene("SetNick");
                }
                else
                {
                    loading.LoadScene("Menu");
                }
                isLoading = true;
            }


            if (timer > 0)
            {
                if (Input.GetMouseButtonUp(0))
                {
                    if (string.IsNullOrEmpty(GamePrefs.GetNickName()))
                    {
                        loading.LoadScene("SetNick");
                    }
                    else
                    {
                        loading.LoadScene("Menu");
                    }
                    isLoading = true;
                }
            }
        }

        float t1 = timer / startAfterTime;
        // t2 = timer / 2 - 1 stays below 0 until 2 s, and Color.Lerp clamps it, so both images
        // stay opaque and then fade to clear between 2 s and 4 s; Vector3.Lerp clamps t1 too,
        // which holds the camera at cameraEnd after 10 s.
        float t2 = timer * 0.5f - 1;

        camera.transform.position = Vector3.Lerp(cameraStart.position, cameraEnd.position, t1);
        black.color = Color.Lerp(new Color(0, 0, 0, 1), new Color(0, 0, 0, 0), t2);
        ralnezo.color = Color.Lerp(new Color(1, 1, 1, 1), new Color(1, 1, 1, 0), t2);
    }
}
