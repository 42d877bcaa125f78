/*
 * Runs the language picker scene: each Set...Lang button stores a language code in GamePrefs, then
 * fetches both button labels again through Translations and plays the click sound if sounds are
 * on.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GM_LangSwitch : MonoBehaviour
{
    public LoadingScene loadingScene;
    public Text titleButton;
    public Text menuButton;
    public AudioSource sudClick;

    private bool canPlaySounds = true;

    public void Start()
    {
        canPlaySounds = GamePrefs.CanPlaySounds();
    }

    /// <summary>
    /// Pitch is randomised between 0.8 and 1.0, so repeated clicks sound slightly different.
    /// </summary>
    public void SoundClick()
    {
        if (canPlaySounds)
        {
            sudClick.pitch = UnityEngine.Random.Range(0.8f, 1.0f);
            sudClick.Play();
        }
    }

    public void SetPolishLang()
    {
        GamePrefs.SetLanguage("PL");
        Refresh();
    }

    public void SetGermanLang()
    {
        GamePrefs.SetLanguage("DE");
        Refresh();
    }

    public void SetEnglishLang()
    {
        GamePrefs.SetLanguage("EN");
        Refresh();
    }

    public void SetJapanLang()
    {
        GamePrefs.SetLanguage("JA");
        Refresh();
    }

    public void SetChinaLang()
    {
        GamePrefs.SetLanguage("ZH");
        Refresh();
    }

    /// <summary>
    /// This runs after each new code is stored, so both labels are fetched after the change.
    /// </summary>
    void Refresh()
    {
        titleButton.text = Translations.GetTranslationByKey("SELECT_LANGUAGE_TITLE");
        menuButton.text = Translations.GetTranslationByKey("SELECT_LANGUAGE_MENU");
        SoundClick();
    }

    public void BackToMenu()
    {
        loadingScene.LoadScene("Menu");
    }
}
