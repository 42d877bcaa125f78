/*
 * Runs the nickname entry scene. The input starts with the saved nickname and can be filled with a
 * random name from a fixed list. Saving is refused unless the input holds non-whitespace text. On
 * save it stores the nickname, calls WebServices.ChangeUserNick when a user key is stored, and
 * returns to the menu.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GM_SetNick : MonoBehaviour
{
    public LoadingScene loadingScene;
    public AudioSource sudLock;
    public AudioSource sudClick;
    public InputField nickInput;

    public GameObject saveButt;
    public GameObject cancelButt;

    private bool canPlaySound = true;

    /// <summary>
    /// Candidate names for SetRandomNick.
    /// </summary>
    private string[] namesList = new string[] { "Adan", "Agustin", "Alba", "Aleida", "Alysha", "Andrea", "Annelle", "Antione", "Arletta", "Arnetta", "Ashly",
        "Aurelia", "Bernie", "Betsy", "Bobby", "Carolin", "Carolynn", "Cathie", "Chad", "Charlie", "Cheryle", "Cheyenne", "Ching",
        "Cindy", "Cleotilde", "Colette", "Conchita", "Danna", "Darla", "Darline", "Deirdre", "Denice", "Denis", "Deshawn",
        "Dianna", "Dominica", "Earline", "Edwina", "Elena", "Elias", "Elwood", "Emelda", "Estrella", "Etsuko", "Eusebio", "Evalyn",
        "Francesco", "Fredricka", "Gabriela", "Gianna", "Ginette", "Gwen", "Hannelore", "Harrison", "Hazel", "Hipolito", "Hulda",
        "Hyman", "Hyo", "Ilene", "Iona", "Jacquelyn", "Jame", "Janee", "Janeen", "Jazmine", "Jeffrey", "Jene", "Jimmie", "Jonathan",
        "Jonathon", "Josue", "June", "Kallie", "Kecia", "Kelle", "Kennith", "Kimbra", "Latonia", "Lavera", "Lavone", "Leeanne",
        "Leida", "Leisa", "Ling", "Malka", "Man", "Mandi", "Margareta", "Margert", "Mariette", "Marine", "Maxine", "May", "Melda",
        "Mellissa", "Merrie", "Michaela", "Migdalia", "Millie", "Minda", "Miquel", "Moira", "Moises", "Nadia", "Nga", "Nicholas",
        "Ninfa", "Noriko", "Ola", "Patria", "Patrina", "Paula", "Phoebe", "Randal", "Renate", "Rhona", "Rocco", "Rosamaria", "Sal",
        "Sandy", "Shantel", "Shay", "Sherie", "Sherise", "Sherri", "Song", "Sudie", "Suk", "Tameika", "Tawanna", "Teresa", "Tifany",
        "Tiffanie", "Tijuana", "Tracy", "Tran", "Trinidad", "Vada", "Valerie", "Vance", "Verdie", "Violet", "Wanetta", "Ward", "Whitley",
        "Zita"};

    void Start()
    {
        canPlaySound = GamePrefs.CanPlaySounds();
        nickInput.text = GamePrefs.GetNickName();
        // With no saved nickname there is nothing to cancel back to, so the cancel button is
        // hidden and the save button moves into its place.
        if (String.IsNullOrEmpty(GamePrefs.GetNickName()))
        {
            cancelButt.SetActive(false);
            saveButt.transform.position = cancelButt.transform.position;
        }
    }

    void Update()
    {

    }

    public void SaveNickAndBack()
    {
        // Whitespace-only input is refused with the lock sound and the scene stays open; when
        // accepted, the untrimmed text is what gets stored.
        if (String.IsNullOrEmpty(nickInput.text.Trim()))
        {
            SudLock();
            return;
        }

        // update user
        var oldNick = GamePrefs.GetNickName();
        GamePrefs.SetNickName(nickInput.text);
        // The new name is saved before ChangeUserNick is called; without a stored user key only
        // the local value changes.
        if (!String.IsNullOrEmpty(GamePrefs.GetUserKey()))
        {
            GameObject.Find("WebServices").GetComponent<WebServices>().ChangeUserNick();
        }

        loadingScene.LoadScene("Menu");
    }

    public void BackToMenu()
    {
        loadingScene.LoadScene("Menu");
    }

    void SudLock()
    {
        if (canPlaySound)
        {
            sudLock.pitch = UnityEngine.Random.Range(0.8f, 1.0f);
            sudLock.Play();
        }
    }

    public void SudClick()
    {
        if (canPlaySound)
        {
            sudClick.pitch = UnityEngine.Random.Range(0.8f, 1.0f);
            sudClick.Play();
        }
    }

    public void SetRandomNick()
    {
        // Random.Range with int bounds excludes the upper bound, so any index from 0 to Length-1
        // can come up; the pick is kept only if SaveNickAndBack runs.
        nickInput.text = namesList[UnityEngine.Random.Range(0, namesList.Length)];
        SudClick();
    }
}
