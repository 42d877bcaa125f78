/*
 * Keeps a Text component showing the translation of localizedKey. It sets the text once in Start
 * and again each time the language manager raises its language-change event.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SmartLocalization.Editor
{
    [RequireComponent(typeof(Text))]
    public class LocalizedText:MonoBehaviour 
    {
        Text textObject;
        public string localizedKey = "INSERT_KEY_HERE";

        // Use this for initialization
        void Start()
        {
            textObject = GetComponent<Text>();
            LanguageManager languageManager = LanguageManager.Instance;

            languageManager.OnChangeLanguage += OnChangeLanguage;

            // CALL ONCHANGELANGUAEGE manually BECAUSE AT THE START UP THE EVENT IS NOT CALLED
            OnChangeLanguage(languageManager);
        }

        void OnDestroy()
        {
            // Unsubscribing stops the manager from calling a destroyed component. HasInstance is
            // tested first rather than touching Instance.
            if (LanguageManager.HasInstance)
            {
                LanguageManager.Instance.OnChangeLanguage -= this.OnChangeLanguage;
            }
        }

        void OnChangeLanguage(LanguageManager languageManager)
        {
            textObject.text = LanguageManager.Instance.GetTextValue(localizedKey);
        }

    }
}
