/*
 * Stand-in for the SmartLocalization plugin's language manager. The game ships no language file
 * for it (its own texts are in Translations), so a key has no text; the device culture comes from
 * the process's culture (LANG).
 */
using System.Globalization;

namespace SmartLocalization
{
    public class SmartCultureInfo
    {
        public string languageCode;
    }

    public class LanguageManager
    {
        public delegate void ChangeLanguageEventHandler(LanguageManager thisLanguageManager);

        static LanguageManager instance;

        public event ChangeLanguageEventHandler OnChangeLanguage;

        public static LanguageManager Instance { get { return instance ?? (instance = new LanguageManager()); } }

        public static bool HasInstance { get { return instance != null; } }

        /// <summary> No language file is loaded, so no key has a text </summary>
        public string GetTextValue(string key)
        {
            return null;
        }

        public SmartCultureInfo GetDeviceCultureIfSupported()
        {
            return new SmartCultureInfo { languageCode = CultureInfo.CurrentCulture.TwoLetterISOLanguageName };
        }
    }
}
