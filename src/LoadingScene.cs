/*
 * Slides a covering UI panel between three anchor transforms around scene changes. On start it can
 * slide away from loadPoint, and LoadScene slides it from startPoint to loadPoint before loading
 * the named scene. One countdown timer drives both motions in Update, and isLoading picks the
 * motion and whether a load follows.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingScene : MonoBehaviour {

    public Transform startPoint;
    public Transform loadPoint;
    public Transform endPoint;
    public bool startShow = true;

    private float animTime = 0.2f;
    private float w8Time = 0.2f;

    private bool isLoading;
    private float timer;
    private float w8Timer;

    private RectTransform rt;
    private Image image;
    private AudioSource audio;

    private string sceneToLoad = "Game0";

    public bool isSudPlayed;

    void Awake() {
        image = GetComponent<Image>();
        rt = GetComponent<RectTransform>();
        audio = GetComponent<AudioSource>();
    }

    void Start() {
        if (startShow) {
            // Starts out covering the screen. After w8Time the panel slides to endPoint, then
            // jumps to startPoint ready for LoadScene.
            rt.position = loadPoint.transform.position;
            timer = animTime;
            w8Timer = w8Time;
        } else {
            rt.position = startPoint.transform.position;
            isSudPlayed = true;
        }
    }

    void Update() {
        if( w8Timer > 0 ) {
            w8Timer -= Time.deltaTime;
            return;
        }
        if( isSudPlayed == false ) {
            isSudPlayed = true;
            if( GamePrefs.CanPlaySounds() ) {
                audio.pitch = Random.Range(0.8f, 1f);
                audio.Play();
            }
        }

        if( timer > 0 ) {
            timer -= Time.deltaTime;
            // Clamping to 0 lets a later frame reach the timer == 0 branch, since a negative timer
            // would never equal 0 and the scene would never load.
            if( timer < 0 ) {
                timer = 0;
            }
            if( isLoading ) {
                // timer/animTime falls from 1 to 0, moving the panel from startPoint to loadPoint;
                // at a timer of 0.1 out of 0.2 it sits halfway.
                rt.position = Vector3.Lerp(loadPoint.position, startPoint.position, timer/animTime);
            } else {
                rt.position = Vector3.Lerp( endPoint.position, loadPoint.position, timer/animTime );
                if( timer == 0 ) {
                    rt.position = startPoint.transform.position;
                }
            }
        } else if( timer == 0  &&  isLoading ) {
            isLoading = false;
            Application.LoadLevel( sceneToLoad );
        }
    }

    public void LoadScene( string sceneName ) {
        sceneToLoad = sceneName;
        timer = animTime;
        isLoading = true;
        if( GamePrefs.CanPlaySounds() ) {
            audio.pitch = Random.Range(0.8f, 1f);
            audio.Play();
        }
    }
    
}
