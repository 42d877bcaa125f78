/*
 * A persistent singleton with the same counter-and-timestamp gate as AdMobManager, but with
 * TryLength 5 and AfterTimeSec 450. It uses the same PlayerPrefs key strings, so both managers
 * share one counter, clamped by whichever one writes last. TryShowUnityAd shows a video ad through
 * a static Android Java call once the gate opens. Update animates an offline ad panel through the
 * OfflineStatus states, scaling and fading it over offlineShowAdTime seconds.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using System;
using UnityEngine.UI;

public class AdsManager : MonoBehaviour {
    private static AdsManager instance = null;
    public static AdsManager Instance { get { return instance; } }

    /// <summary>
    /// HIDE and SHOW are resting states. SHOWING and HIDING are transitions that Update advances
    /// each frame until offlineTimer reaches 1.
    /// </summary>
    enum OfflineStatus
    {
        HIDE,
        SHOWING,
        SHOW,
        HIDING
    }

    private const int TryLength = 5;
    private const int AfterTimeSec = 450;

    string UNITY_ADS_COUNT_PREFS = "UNITY_ADS_COUNT_PREFS";
    string UNITY_ADS_LASTSHOW_PREFS = "UNITY_ADS_LASTSHOW_PREFS";
    
    bool isSupportedUnityAds = false;

    /// <summary>
    /// offlineTimer runs from 0 to 1 during a transition. With offlineShowAdTime 0.5 at 60 frames
    /// per second, each frame adds about 0.033, so a transition takes about 30 frames.
    /// </summary>
    float offlineTimer, offlineShowAdTime = 0.5f;
    OfflineStatus offlineStatus;

    /// <summary>
    /// Update dereferences adPanel in both transition states, so it must be set before
    /// offlineStatus moves to SHOWING or HIDING.
    /// </summary>
    GameObject adPanel;
    public Sprite[] adsList;
    public string[] adsLinks;
    int randAd;

    void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(this.gameObject);
            return;
        }
        else
        {
            instance = this;
            DontDestroyOnLoad(this.gameObject);
        }

        // Cached once at startup.
        isSupportedUnityAds = Advertisement.isSupported;

        // Every launch starts the gate with a zero counter and the current time.
        ResetAdsCount();
    }

    // Use this for initialization
    void Start ()
    {
    }

    // Update is called once per frame
    void Update ()
    {
        if (offlineStatus == OfflineStatus.SHOWING)
        {
            // The new value is applied in the same frame, so the frame that reaches SHOW draws
            // scale 1 and full opacity.
            offlineTimer += Time.deltaTime / offlineShowAdTime;
            if(offlineTimer >= 1)
            {
                offlineTimer = 1;
                offlineStatus = OfflineStatus.SHOW;
            }
            adPanel.transform.localScale = new Vector3(offlineTimer, offlineTimer, offlineTimer);
            adPanel.GetComponent<Image>().color = new Color(1,1,1, offlineTimer);
        }
        if (offlineStatus == OfflineStatus.HIDING)
        {
            offlineTimer += Time.deltaTime / offlineShowAdTime;
            if (offlineTimer >= 1)
            {
                offlineTimer = 1;
                offlineStatus = OfflineStatus.HIDE;
                adPanel.transform.localScale = new Vector3(0, 0, 0);
            }
            // This also runs on the frame that ends HIDING, where offlineTimer is 1, so the panel
            // ends at scale 0 and alpha 0 either way.
            adPanel.transform.localScale = new Vector3(1-offlineTimer, 1 - offlineTimer, 1 - offlineTimer);
            adPanel.GetComponent<Image>().color = new Color(1, 1, 1, 1- offlineTimer);
        }
    }

    #region UnityAds

    public bool TryShowUnityAd(float t)
    {
        if (CanShowAd(t))
        {
            ShowUnityAd();
            return true;
        }
        return false;
    }

    public void ShowUnityAd()
    {
        var o = new AndroidJavaClass("com.hatred.regret.Ryze");
        o.CallStatic("oShowAd", "ShowUnityAd");
    }

    #endregion

    #region AdMob
    void ShowAdmobInterstitial()
    {
        
    }
    #endregion

    #region OfflineAd
    public void CloseOfflineAd()
    {
        
    }

    public void ShowOfflineAd()
    {
        
    }

    public void OpenOfflineAd()
    {
        
    }
    #endregion

    private bool CanShowAd(float t)
    {
        DateTime dt = DateTime.Now;
        // An unparsable stored time leaves dt at DateTime.MinValue and writes it back, so the
        // 450-second test passes on this call.
        if (!DateTime.TryParse(PlayerPrefs.GetString(UNITY_ADS_LASTSHOW_PREFS), out dt))
        {
            PlayerPrefs.SetString(UNITY_ADS_LASTSHOW_PREFS, dt.ToString());
        }

        // The logged value is the unclamped sum. With a stored 4 and t of 1 it is 5, and the ad is
        // allowed.
        var first = PlayerPrefs.GetFloat(UNITY_ADS_COUNT_PREFS) + t;
        Debug.Log(first);
        AddAdsCount(t);
        if (first >= TryLength || (System.DateTime.Now - dt).TotalSeconds >= AfterTimeSec)
        {
            PlayerPrefs.SetFloat(UNITY_ADS_COUNT_PREFS, 0);
            PlayerPrefs.SetString(UNITY_ADS_LASTSHOW_PREFS, DateTime.Now.ToString());
            return true;
        }
        return false;
    }

    public void ResetAdsCount()
    {
        PlayerPrefs.SetFloat(UNITY_ADS_COUNT_PREFS, 0);
        PlayerPrefs.SetString(UNITY_ADS_LASTSHOW_PREFS, DateTime.Now.ToString());
    }

    public void ResetAdsMaxCount()
    {
        // Filling the counter to TryLength makes the next TryShowUnityAd with a non-negative
        // weight show an ad.
        PlayerPrefs.SetFloat(UNITY_ADS_COUNT_PREFS, TryLength);
    }

    public void AddAdsCount(float i)
    {
        var first = PlayerPrefs.GetFloat(UNITY_ADS_COUNT_PREFS) + i;
        // Clamped to 0 to TryLength; a stored 4.5 plus 1 is saved as 5.
        if (first < 0) first = 0;
        else if (first > TryLength) first = TryLength;
        PlayerPrefs.SetFloat(UNITY_ADS_COUNT_PREFS, first);
    }

    public void ResetAdsTimer()
    {
        PlayerPrefs.SetString(UNITY_ADS_LASTSHOW_PREFS, DateTime.Now.ToString());
    }
}
