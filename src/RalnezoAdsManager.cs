/*
 * A persistent singleton that animates an offline ad panel. It keeps no counter and writes nothing
 * to PlayerPrefs. Update moves offlineStatus from SHOWING to SHOW or from HIDING to HIDE, scaling
 * adPanel and fading its Image alpha over offlineShowAdTime seconds.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class RalnezoAdsManager : MonoBehaviour
{
    /// <summary>
    /// Set by the first Awake; later copies destroy their own object.
    /// </summary>
    private static RalnezoAdsManager instance = null;
    public static RalnezoAdsManager Instance { get { return instance; } }

    enum OfflineStatus
    {
        HIDE,
        SHOWING,
        SHOW,
        HIDING
    }

    /// <summary>
    /// Each frame adds deltaTime divided by 0.5, so a transition starting at 0 takes about half a
    /// second. The timer is clamped to 1 when a state ends.
    /// </summary>
    float offlineTimer, offlineShowAdTime = 0.5f;
    OfflineStatus offlineStatus;

    /// <summary>
    /// Must be assigned before offlineStatus moves to SHOWING or HIDING, because Update reads it in
    /// both.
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
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (offlineStatus == OfflineStatus.SHOWING)
        {
            offlineTimer += Time.deltaTime / offlineShowAdTime;
            if (offlineTimer >= 1)
            {
                offlineTimer = 1;
                offlineStatus = OfflineStatus.SHOW;
            }
            // Scale and alpha follow offlineTimer together, so at 0.5 the panel is half size and
            // half transparent.
            adPanel.transform.localScale = new Vector3(offlineTimer, offlineTimer, offlineTimer);
            adPanel.GetComponent<Image>().color = new Color(1, 1, 1, offlineTimer);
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
            // On the frame HIDING ends, offlineTimer is 1, so this leaves the panel at scale 0 and
            // alpha 0.
            adPanel.transform.localScale = new Vector3(1 - offlineTimer, 1 - offlineTimer, 1 - offlineTimer);
            adPanel.GetComponent<Image>().color = new Color(1, 1, 1, 1 - offlineTimer);
        }
    }

    #region OfflineAd
    public void CloseAd()
    {
    }

    public void ShowAd()
    {
    }

    public void OpenAd()
    {
    }
    #endregion
}
