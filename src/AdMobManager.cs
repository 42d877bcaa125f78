/*
 * A persistent singleton that decides when an interstitial may show, using a counter and a
 * timestamp kept in PlayerPrefs. Each Try call passes a weight to CanShowAd, which adds it to the
 * counter. An ad is allowed once the sum reaches TryLength or AfterTimeSec seconds have passed
 * since the stored time, and allowing one resets both. The key strings are the same ones
 * AdsManager uses, so the two managers read and write one shared counter and timestamp.
 */
using UnityEngine;
using System;
using GoogleMobileAds.Api;

public class AdMobManager : MonoBehaviour
{
    /// <summary>
    /// Set by the first Awake; any later copy destroys its own object and returns before touching
    /// PlayerPrefs.
    /// </summary>
    private static AdMobManager instance = null;
    public static AdMobManager Instance { get { return instance; } }
    InterstitialAd interstitial;
    int TryLength = 3;
    int AfterTimeSec = 90;

    private bool alternativeRalnezoAd = true;

    private string ADMOB_ADS_COUNT_PREFS = "UNITY_ADS_COUNT_PREFS";
    private string ADMOB_ADS_LASTSHOW_PREFS = "UNITY_ADS_LASTSHOW_PREFS";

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
        // Each launch starts with a zero counter and the current time. CanShowAd(TryLength - 2)
        // then adds 1 to the counter: 0 + 1 is below 3 and no time has passed, so it returns
        // false.
        ResetAdsCount();
        CanShowAd(TryLength- 2);
    }

    public bool TryLoadInterstitialAd(float t)
    {
        if (CanShowAd(t))
        {
            LoadInterstitialAd();
            return true;
        }
        return false;
    }

    public void LoadInterstitialAd()
    {
    }

    public void ShowInterstitialAd()
    {
        // The ad is shown through a static method on an Android Java class, so this call only
        // works on an Android device.
        var o = new AndroidJavaClass("com.hatred.regret.Ryze");
        o.CallStatic("oPopupFull");
    }

    public bool TryLoadAndShowInterstitialAd(float t)
    {
        if (CanShowAd(t))
        {
            LoadAndShowInterstitialAd();
            return true;
        }
        return false;
    }

    public void LoadAndShowInterstitialAd()
    {
    }

    void Interstitial_OnAdFailedToLoad(object sender, AdFailedToLoadEventArgs e)
    {
        ShowRenbelixAdd();
    }

    void ShowRenbelixAdd()
    {
        
    }

    void Interstitial_OnAdLoaded(object sender, System.EventArgs e)
    {
        interstitial.Show();
        interstitial = null;
    }

    string GetInterstitialAdID()
    {
        string id = "YOUR_ADMOB_INTERSTITIAL_AD_UNIT_ID";

        return id;
    }

    AdRequest GetRequest()
    {
        return new AdRequest.Builder().AddTestDevice("SIMULATOR").AddKeyword("game").TagForChildDirectedTreatment(true).AddExtra("color_bg", "000000").Build();
    }

    private bool CanShowAd(float t)
    {
        DateTime dt = DateTime.Now;
        // When the stored string doesn't parse, TryParse sets dt to DateTime.MinValue and that
        // value is written back. The elapsed-time test below then passes at once.
        if (!DateTime.TryParse(PlayerPrefs.GetString(ADMOB_ADS_LASTSHOW_PREFS), out dt))
        {
            PlayerPrefs.SetString(ADMOB_ADS_LASTSHOW_PREFS, dt.ToString());
        }
        
        // The sum is taken before AddAdsCount clamps it. With a stored 2 and t of 1, first is 3
        // and the ad is allowed.
        var first = PlayerPrefs.GetFloat(ADMOB_ADS_COUNT_PREFS) + t;

        AddAdsCount(t);
        if (first >= TryLength || (System.DateTime.Now - dt).TotalSeconds >= AfterTimeSec)
        {
            PlayerPrefs.SetFloat(ADMOB_ADS_COUNT_PREFS, 0);
            PlayerPrefs.SetString(ADMOB_ADS_LASTSHOW_PREFS, DateTime.Now.ToString());
            return true;
        }
        return false;
    }

    public void ResetAdsCount()
    {
        PlayerPrefs.SetFloat(ADMOB_ADS_COUNT_PREFS, 0);
        PlayerPrefs.SetString(ADMOB_ADS_LASTSHOW_PREFS, DateTime.Now.ToString());
    }

    public void ResetAdsMaxCount()
    {
        // Filling the counter to TryLength makes the next CanShowAd with a non-negative weight
        // return true.
        PlayerPrefs.SetFloat(ADMOB_ADS_COUNT_PREFS, TryLength);
    }

    public void AddAdsCount(float i)
    {
        var first = PlayerPrefs.GetFloat(ADMOB_ADS_COUNT_PREFS) + i;
        // Keeps the stored counter within 0 to TryLength, so a weight of 1 on 2.5 stores 3, and a
        // negative weight never drives it below zero.
        if (first < 0) first = 0;
        else if (first > TryLength) first = TryLength;
        PlayerPrefs.SetFloat(ADMOB_ADS_COUNT_PREFS, first);
    }

    public void ResetAdsTimer()
    {
        PlayerPrefs.SetString(ADMOB_ADS_LASTSHOW_PREFS, DateTime.Now.ToString());
    }
}
