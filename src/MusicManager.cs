/*
 * Keeps one music player alive across scene loads and cross-fades between tracks chosen by key.
 * Play selects tracks and sets one target volume shared by all of them. Update moves selected
 * tracks toward that target and fades the others to silence before stopping them. Refresh re-reads
 * the music setting from GamePrefs.
 */
using UnityEngine;

public class MusicManager : MonoBehaviour {
    
    private static MusicManager instance = null;
    public static MusicManager Instance {
        get {
            return instance;
        }
    }

    public AudioSource[] musicList;
    public string[] musicKeyList;

    private bool[] musicPlay;

    private bool isEnable = true;
    private float maxVolume = 1;

    public float volumeUpSpeed = 0.2f;
    public float volumeDownSpeed = 0.2f;

    void Awake() {
        // The first instance persists across loads, and any later copy destroys its own object
        // without setting up.
        if ( instance != null && instance != this ) {
            Destroy( this.gameObject );
            return;
        } else {
            instance = this;
        }
        DontDestroyOnLoad( this.gameObject );
        InitTracks();
    }

    private void InitTracks() {
        musicPlay = new bool[ musicList.Length ];
        for( int i = 0; i < musicList.Length; i++ ) {
            AudioSource a = musicList[i];
            a.volume = 0;
            a.Stop();
            musicPlay[i] = false;
        }

        Refresh();
    }

    void Update() {
        for( int i = 0; i < musicList.Length; i++ ) {
            // At a speed of 0.2, a fade from 0 to a target of 1 takes 5 seconds; the clamps stop
            // it overshooting in either direction.
            if( musicPlay[i] && isEnable ) {
                if( musicList[i].volume < maxVolume ) {
                    musicList[i].volume += Time.deltaTime*volumeUpSpeed;
                    if( musicList[i].volume > maxVolume ) {
                        musicList[i].volume = maxVolume;
                    }
                } else if( musicList[i].volume > maxVolume ) {
                    musicList[i].volume -= Time.deltaTime*volumeDownSpeed;
                    if( musicList[i].volume < maxVolume ) {
                        musicList[i].volume = maxVolume;
                    }
                }
            } else {
                // Reached for unselected tracks, and for every track while music is disabled, so a
                // playing track fades out before it stops.
                if( musicList[i].isPlaying ) {
                    musicList[i].volume -= Time.deltaTime*volumeDownSpeed;
                    if( musicList[i].volume <= 0 ) {
                        musicList[i].volume = 0;
                        musicList[i].Stop();
                    }
                }
            }
        }
    }

    /// <summary> Refreshuje nove zabranu v prevzetí možnosji hraní hudby </summary>
    public void Refresh() {
        isEnable = GamePrefs.CanPlayMusic();
        if( isEnable ) {
            for( int i = 0; i < musicList.Length; i++ ) {
                if( musicPlay[i] && !musicList[i].isPlaying ) {
                    musicList[i].Play();
                }
            }
        }
    }

    public void Play( string key , float volume = 1 ) {
        maxVolume = volume;
        for( int i = 0; i < musicList.Length; i++ ) {
            // musicKeyList is indexed in step with musicList, so it needs at least as many
            // entries. Each track whose key matches, ignoring case, is selected, and every other
            // track is deselected.
            musicPlay[i] = musicKeyList[i].ToLower() == key.ToLower();
            if( musicKeyList[i].ToLower() == key.ToLower() && !musicList[i].isPlaying ) {
                musicList[i].Play();
            }
        }
    }

    public void SetVolume( float v ) {
        maxVolume = v;
    }

}
