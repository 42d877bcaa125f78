/*
 * Talks to a remote score service over HTTP POST: creating a player account, renaming it,
 * submitting scores and fetching score lists. Each public method builds a WWWForm, sends it to
 * SERVICE_URL plus the service method name, and starts a coroutine on this component that waits
 * for the reply. Replies arrive wrapped in an XML element named string, and the score list inside
 * it is JSON read by JsonUtility. The user key that CreateUser saves through GamePrefs ties the
 * calls together: Start asks for one when a nickname exists but no key does, and AddScore sends
 * nothing until a key is stored.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Xml;
using System;


public class WebServices : MonoBehaviour
{
    /// <summary>
    /// Read on every access. The SCORES_URL environment variable wins when it is set; otherwise the
    /// built-in base is used. Method names are appended directly, so the base must end with a
    /// slash.
    /// </summary>
    private static string SERVICE_URL { get { return Environment.GetEnvironmentVariable("SCORES_URL") ?? "https://www.scores.example/Services/Score.asmx/"; } }
    private const string GAME_SYMBOL = "BH2";
    private const string GAME_KEY = "YOUR_GAME_KEY";
    private const int SCORE_VERSION = 1;
    
	// Use this for initialization
	void Start()
	{
        // Registers only when a nickname exists but no key is stored. A player without a nickname
        // gets no key, and AddScore then returns without sending.
        if (string.IsNullOrEmpty(GamePrefs.GetUserKey()) && !string.IsNullOrEmpty(GamePrefs.GetNickName()))
        {
            CreateUser();
        }
	}

    public enum ResultStatuses { SUCCESS, ERROR  };
    
    /// <summary>
    /// JsonUtility fills only nested classes marked Serializable and maps JSON keys to these public
    /// field names exactly, so renaming a field drops that value from parsed scores.
    /// </summary>
    [Serializable]
    public class WS_Score
    {
        public Int64 createdDate;
        public string language;
        public double value1;
        public double value2;
        public double value3;
        public string difficult;
        public string gameMode;
        public string group1;
        public string group2;
        public string group3;
        public string userNick;
        public bool myScore;
    }

    [Serializable]
    public class WS_Content
    {
        public WS_Score[] scores;
    }

    public delegate void GlobalScoresEventHandler(ResultStatuses status, WS_Content scores);

    /// <summary>
    /// Posts the filter and sort options and reports through ret once the request finishes. ret
    /// receives SUCCESS with the parsed list or ERROR with null, so callers must check the status
    /// before reading scores.
    /// </summary>
    public void GetGlobalScores(GlobalScoresEventHandler ret, int top = 100, string language = "", string difficult = "", string gameMode = "", string group1 = "", string group2 = "", string group3 = "", int lastDays = 0, int sortVal1 = 1, int sortVal2 = 2, int sortVal3 = 3)
    {
        string url = SERVICE_URL + "GetScoresList";

        // Create the body of the request
        WWWForm myForm = new WWWForm();
        myForm.AddField("gameKey", GAME_KEY);
        myForm.AddField("version", SCORE_VERSION);
        myForm.AddField("userKey", GamePrefs.GetUserKey());
        myForm.AddField("top", top);
        myForm.AddField("language", language);
        myForm.AddField("difficult", difficult);
        myForm.AddField("gameMode", gameMode);
        myForm.AddField("group1", group1);
        myForm.AddField("group2", group2);
        myForm.AddField("group3", group3);
        myForm.AddField("lastDays", lastDays);
        myForm.AddField("sortVal1", sortVal1);
        myForm.AddField("sortVal2", sortVal2);
        myForm.AddField("sortVal3", sortVal3);

        WWW www = new WWW(url, myForm);
        // The coroutine runs on this component, so deactivating or destroying its GameObject
        // before the reply arrives stops it, and ret is not called.
        StartCoroutine(GetGlobalScores_WaitForRequest(www, ret));

    }
    IEnumerator GetGlobalScores_WaitForRequest(WWW www, GlobalScoresEventHandler ret)
    {
        yield return www;

        if (www.error == null)
        {
            XmlDocument doc = new XmlDocument();
            // A null resolver keeps XmlDocument from fetching external DTDs or entities while it
            // loads the reply.
            doc.XmlResolver = null;
            doc.LoadXml(www.data);

            // The reply's root element must be named string. Its text, with XML escapes decoded,
            // is the JSON payload.
            var node = doc["string"];
            var content = node.InnerText;

            WS_Content list = JsonUtility.FromJson<WS_Content>(content);

            
            ret(ResultStatuses.SUCCESS, list);
        }
        else
        {
            Debug.LogError("GetGlobalScores Error: " + www.error);
            ret(ResultStatuses.ERROR, null);
        }
    }

    public void AddScore(double value1, double value2, double value3, string difficult, string gameMode, string group1 = "", string group2 = "", string group3 = "")
    {
        if (string.IsNullOrEmpty(GamePrefs.GetUserKey()))
        {
            return;
        }

        string url = SERVICE_URL + "AddScore";

        // Create the body of the request
        WWWForm myForm = new WWWForm();
        myForm.AddField("gameKey", GAME_KEY);
        myForm.AddField("version", SCORE_VERSION);
        // InvariantCulture fixes the decimal point: 3.5 is sent as "3.5" even on a device whose
        // culture would write "3,5".
        myForm.AddField("value1", value1.ToString(System.Globalization.CultureInfo.InvariantCulture));
        myForm.AddField("value2", value2.ToString(System.Globalization.CultureInfo.InvariantCulture));
        myForm.AddField("value3", value3.ToString(System.Globalization.CultureInfo.InvariantCulture));
        myForm.AddField("difficult", difficult);
        myForm.AddField("gameMode", gameMode);
        myForm.AddField("userKey", GamePrefs.GetUserKey());
        myForm.AddField("group1", group1);
        myForm.AddField("group2", group2);
        myForm.AddField("group3", group3);

        WWW www = new WWW(url, myForm);
        StartCoroutine(AddScore_WaitForRequest(www));

    }
    IEnumerator AddScore_WaitForRequest(WWW www)
    {
        // Waits for completion only; neither the reply nor any error is read.
        yield return www;

    }



    //==============  Create user
    public void CreateUser()
    {
        string url = SERVICE_URL + "CreateUser";

        // Create the body of the request
        WWWForm myForm = new WWWForm();
        myForm.AddField("nick", GamePrefs.GetNickName());
        // The language sent here comes from the SmartLocalization device culture, not from
        // GamePrefs.
        myForm.AddField("language",  SmartLocalization.LanguageManager.Instance.GetDeviceCultureIfSupported().languageCode);
        myForm.AddField("deviceID", SystemInfo.deviceUniqueIdentifier);
        myForm.AddField("deviceName", SystemInfo.deviceModel);
        myForm.AddField("deviceType", SystemInfo.deviceType.ToString());
        myForm.AddField("deviceOs", SystemInfo.operatingSystem);

        WWW www = new WWW(url, myForm);
        StartCoroutine(CreateUser_WaitForRequest(www));

    }
    IEnumerator CreateUser_WaitForRequest(WWW www)
    {
        yield return www;

        if (www.error == null)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(www.data);

            var node = doc["string"];
            // Takes the element's inner XML rather than its text and stores it as the user key.
            // Later AddScore, GetGlobalScores and ChangeUserNick calls send it back.
            var content = node.InnerXml;
            
            GamePrefs.SetUserKey(content);
        }
        else
        {
            Debug.LogError("GetGlobalScores Error: " + www.error);
        }
    }


    //============ Change user nick
    public void ChangeUserNick()
    {

        Debug.Log(GamePrefs.GetNickName());


        string url = SERVICE_URL + "ChangeUserNick";

        // Create the body of the request
        WWWForm myForm = new WWWForm();
        myForm.AddField("nick", GamePrefs.GetNickName());
        myForm.AddField("userKey", GamePrefs.GetUserKey());
        myForm.AddField("deviceID", SystemInfo.deviceUniqueIdentifier);

        WWW www = new WWW(url, myForm);
        StartCoroutine(ChangeUserNick_WaitForRequest(www));

    }
    IEnumerator ChangeUserNick_WaitForRequest(WWW www)
    {
        yield return www;

        if (www.error == null)
        {
        }
        else
        {
            Debug.LogError("GetGlobalScores Error: " + www.error);
        }
    }

}
