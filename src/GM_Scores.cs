/*
 * Runs the score table browser. Three buttons cycle the scores manager's difficulty, game mode and
 * list period. Each press updates the three captions with translated text, reloads the score data
 * and plays a click. Start always resets the filters to NORMAL, WAVES and the weekly list before
 * the first load.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GM_Scores : MonoBehaviour
{
    public ScoresManager scoresManager;
    public Text difficultLab;
    public Text gameModeLab;
    public Text listLab;
    public LoadingScene loading;
    public AudioSource sudClick;

    private AdMobManager adMobManager = null;
    private RalnezoAdsManager ralnezoAdsManager = null;

    private bool canPlaySound = true;

    // Use this for initialization
    void Start()
    {
        canPlaySound = GamePrefs.CanPlaySounds();

        adMobManager = GameObject.Find("AdMobManager").GetComponent<AdMobManager>();
        ralnezoAdsManager = GameObject.Find("RalnezoAdsManager").GetComponent<RalnezoAdsManager>();

        // The filters live as fields on the scores manager, so they are set here before the first
        // LoadScoreData call, and RefreshLabels builds its captions from the same fields.
        scoresManager.difficult = Dictionaries.DifficultMode.NORMAL;
        scoresManager.gameMode = Dictionaries.GameMode.WAVES;
        scoresManager.listType = Dictionaries.ScoreListType.WEEK;
        scoresManager.LoadScoreData();

        RefreshLabels();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SwitchDifficult()
    {
        // Cycles EASY to NORMAL to HARD and back to EASY; NONE or any other value is left as it
        // is, so the button would change nothing.
        switch (scoresManager.difficult)
        {
            case Dictionaries.DifficultMode.HARD:
                scoresManager.difficult = Dictionaries.DifficultMode.EASY;
                break;
            case Dictionaries.DifficultMode.EASY:
                scoresManager.difficult = Dictionaries.DifficultMode.NORMAL;
                break;
            case Dictionaries.DifficultMode.NORMAL:
                scoresManager.difficult = Dictionaries.DifficultMode.HARD;
                break;
        }
        // Captions update first, then the data reloads with the new filter, then the click plays;
        // the other two switches use the same order.
        RefreshLabels();
        scoresManager.LoadScoreData();
        SudClick();
    }

    public void SwitchGameMode()
    {
        // Cycles WAVES, BBIRDS_100, TIME_FOR_BIRDS, PASSING_TIME and back to WAVES, so NONE is
        // never reached from here.
        switch (scoresManager.gameMode)
        {
            case Dictionaries.GameMode.PASSING_TIME:
                scoresManager.gameMode = Dictionaries.GameMode.WAVES;
                break;
            case Dictionaries.GameMode.WAVES:
                scoresManager.gameMode = Dictionaries.GameMode.BBIRDS_100;
                break;
            case Dictionaries.GameMode.BBIRDS_100:
                scoresManager.gameMode = Dictionaries.GameMode.TIME_FOR_BIRDS;
                break;
            case Dictionaries.GameMode.TIME_FOR_BIRDS:
                scoresManager.gameMode = Dictionaries.GameMode.PASSING_TIME;
                break;
        }
        RefreshLabels();
        scoresManager.LoadScoreData();
        SudClick();
    }

    public void SwitchList()
    {
        // Cycles WEEK, MONTH, ALL, MY and back to WEEK.
        switch (scoresManager.listType)
        {
            case Dictionaries.ScoreListType.WEEK:
                scoresManager.listType = Dictionaries.ScoreListType.MONTH;
                break;
            case Dictionaries.ScoreListType.MONTH:
                scoresManager.listType = Dictionaries.ScoreListType.ALL;
                break;
            case Dictionaries.ScoreListType.ALL:
                scoresManager.listType = Dictionaries.ScoreListType.MY;
                break;
            case Dictionaries.ScoreListType.MY:
                scoresManager.listType = Dictionaries.ScoreListType.WEEK;
                break;
        }
        RefreshLabels();
        scoresManager.LoadScoreData();
        SudClick();
    }

    public void RefreshLabels()
    {
        // Each list type maps to one translation key; a value not listed keeps the previous
        // caption.
        switch (scoresManager.listType)
        {
            case Dictionaries.ScoreListType.WEEK:
                listLab.text = Translations.GetTranslationByKey("SCORES_LIST_7");
                break;
            case Dictionaries.ScoreListType.MONTH:
                listLab.text = Translations.GetTranslationByKey("SCORES_LIST_30");
                break;
            case Dictionaries.ScoreListType.ALL:
                listLab.text = Translations.GetTranslationByKey("SCORES_ALL");
                break;
            case Dictionaries.ScoreListType.MY:
                listLab.text = Translations.GetTranslationByKey("SCORES_LIST_MY");
                break;
        }

        // NONE has no mode caption of its own and shows the SCORES_ALL text, as NONE does for
        // difficulty below.
        switch (scoresManager.gameMode)
        {
            case Dictionaries.GameMode.WAVES:
                gameModeLab.text = Translations.GetTranslationByKey("MENU_GAME_MODE_WAVES");
                break;
            case Dictionaries.GameMode.BBIRDS_100:
                gameModeLab.text = Translations.GetTranslationByKey("MENU_GAME_MODE_BBIRDS_100");
                break;
            case Dictionaries.GameMode.TIME_FOR_BIRDS:
                gameModeLab.text = Translations.GetTranslationByKey("MENU_GAME_MODE_TIME_FOR_BIRDS");
                break;
            case Dictionaries.GameMode.PASSING_TIME:
                gameModeLab.text = Translations.GetTranslationByKey("MENU_GAME_MODE_PASSING_TIME");
                break;
            case Dictionaries.GameMode.NONE:
                gameModeLab.text = Translations.GetTranslationByKey("SCORES_ALL");
                break;
        }

        switch (scoresManager.difficult)
        {
            case Dictionaries.DifficultMode.EASY:
                difficultLab.text = Translations.GetTranslationByKey("MENU_DIFFICULT_EASY");
                break;
            case Dictionaries.DifficultMode.NORMAL:
                difficultLab.text = Translations.GetTranslationByKey("MENU_DIFFICULT_NORMAL");
                break;
            case Dictionaries.DifficultMode.HARD:
                difficultLab.text = Translations.GetTranslationByKey("MENU_DIFFICULT_HARD");
                break;
            case Dictionaries.DifficultMode.NONE:
                difficultLab.text = Translations.GetTranslationByKey("SCORES_ALL");
                break;
        }
    }

    /// <summary>
    /// The sound flag is read once in Start, so a setting change elsewhere during this scene is not
    /// picked up.
    /// </summary>
    public void SudClick()
    {
        if (canPlaySound)
        {
            sudClick.pitch = UnityEngine.Random.Range(0.8f, 1.0f);
            sudClick.Play();
        }
    }

    public void BackToMenu()
    {
        loading.LoadScene("Menu");
    }
}
