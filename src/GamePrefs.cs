/*
 * Stores player settings and running totals in Unity PlayerPrefs under fixed string keys, each
 * behind a static getter and setter so any script can use them without a scene instance. Every
 * getter falls back to the PlayerPrefs default when its key was never written, and the values are
 * encoded so this default means the usual case. Toggles read as enabled unless -1 was stored,
 * difficulty reads as EASY, and the language is detected from the device on first read. Totals are
 * updated by reading the stored value and writing back the sum.
 */
using UnityEngine;

public class GamePrefs : MonoBehaviour {
    
    /// <summary> Zapisnik pokud se zmeni jazyk </summary>
    private static string LANGUAGE_PREFS = "LANGUAGE_PREFS";

    /// <summary> Zapisnik pokud se zmeni hudba </summary>
    private static string MUSIC_PREFS = "MUSIC_PREFS";

    /// <summary> Zapisnik pokud se zmeni zvuk </summary>
    private static string SOUNDS_PREFS = "SOUNDS_PREFS";
    
    /// <summary> Zapisnik pokud se změni vibrace </summary>
    private static string VIBRATIONS_PREFS = "VIBRATIONS_PREFS";
    
    /// <summary> Pocet vsech zabiti </summary>
    private static string ALL_KILLS_PREFS = "ALL_KILLS_PREFS";

    /// <summary> Aktualni game mod </summary>
    private static string GAME_MODE_PREFS = "GAME_MODE_PREFS";
    /// <summary>
    /// Holds 0, 1 or 2 for EASY, NORMAL and HARD, written by SetDifficult and decoded by
    /// GetDifficult.
    /// </summary>
    private static string DIFFICULT_MODE_PREFS = "DIFFICULT_MODE_PREFS";

    /// <summary> Velikost obrazovky </summary>
    private static string SCREEN_SIZE_PREFS = "SCREEN_SIZE_PREFS";

    /// <summary> Nick name </summary>
    private static string NICK_NAME_PREFS = "NICK_NAME_PREFS";

    private static string USER_KEY_PREFS = "USER_KEY_PREFS";

    private static string ALL_GAME_TIME_PREFS = "ALL_GAME_TIME_PREFS";

    private static string CAN_SHOW_RALNEZO_AD_IN_MENU_PREFS = "CAN_SHOW_RALNEZO_AD_IN_MENU_PREFS";

    // ~~~~~~~~~~~~~ METHODS ~~~~~~~~~~~~~~~

    /// <summary> Vracím jazyk nebo automaticky detekuju </summary>
    public static string GetLanguage() {
        string prefs = PlayerPrefs.GetString( LANGUAGE_PREFS );
        // When no language has been stored yet, one is picked from the device language. Only
        // Polish, English and German are recognised, and every other language becomes "EN". The
        // pick is saved at once, so later calls return it directly and no longer follow the device
        // language.
        if( string.IsNullOrEmpty(prefs) ) {
            switch ( Application.systemLanguage ) {
                case SystemLanguage.Polish:
                    prefs = "PL";
                    break;
                case SystemLanguage.English:
                    prefs = "EN";
                    break;
                case SystemLanguage.German:
                    prefs = "DE";
                    break;
                default:
                    prefs = "EN";
                    break;
            }
            SetLanguage(prefs);
        }
        return prefs;
    }

    /// <summary> Nastavuji pouzivany jazyk </summary>
    public static void SetLanguage( string lang ) {
        PlayerPrefs.SetString( LANGUAGE_PREFS, lang );
    }

    /// <summary> Vrací nebo detekuje obtížnost </summary>
    public static Dictionaries.DifficultMode GetDifficult() {
        // A missing key reads as 0, and any value other than 1 or 2 also falls through, so EASY is
        // both the default and the fallback for out-of-range numbers.
        int prefs = PlayerPrefs.GetInt( DIFFICULT_MODE_PREFS );
        if( prefs == 1 ) {
            return Dictionaries.DifficultMode.NORMAL;
        } else if( prefs == 2 ) {
            return Dictionaries.DifficultMode.HARD;
        }
        return Dictionaries.DifficultMode.EASY;
    }

    /// <summary> Nastavuji pouzivané nastavení </summary>
    public static void SetDifficult( Dictionaries.DifficultMode d ) {
        int prefs = 0;
        if( d == Dictionaries.DifficultMode.HARD ) {
            prefs = 2;
        } else if ( d == Dictionaries.DifficultMode.NORMAL ) {
            prefs = 1;
        }                
        PlayerPrefs.SetInt( DIFFICULT_MODE_PREFS, prefs );
    }

    /// <summary> Vracím jestli lze spustit music </summary>
    public static bool CanPlayMusic() {
        // Compared against -1 rather than 1 so that a never-written key, which reads as 0, counts
        // as enabled. Only SetCanPlayMusic(false) turns music off, and sounds and vibrations
        // follow the same rule.
        return PlayerPrefs.GetInt(MUSIC_PREFS) != -1;
    }

    /// <summary> Nastavuji lze spustit music </summary>
    public static void SetCanPlayMusic( bool can ) {
        PlayerPrefs.SetInt( MUSIC_PREFS, can ? 1 : -1 );
    }

    /// <summary> Vracím jestli lze spustit zvuky </summary>
    public static bool CanPlaySounds() {
        return PlayerPrefs.GetInt(SOUNDS_PREFS) != -1;
    }

    /// <summary> Nastavuji lze spustit zvuky </summary>
    public static void SetCanPlaySounds(bool can) {
        PlayerPrefs.SetInt(SOUNDS_PREFS, can ? 1 : -1);
    }

    /// <summary> Vracím jestli lze spustit vibrace </summary>
    public static bool CanRunVibrations() {
        return PlayerPrefs.GetInt(VIBRATIONS_PREFS) != -1;
    }

    /// <summary> Nastavuji lze spustit vibrace </summary>
    public static void SetCanRunVibrations(bool can) {
        PlayerPrefs.SetInt(VIBRATIONS_PREFS, can ? 1 : -1);
    }

    /// <summary> Nastavuji game mod </summary>
    public static void SetGameMode(Dictionaries.GameMode gm) {
        PlayerPrefs.SetInt(GAME_MODE_PREFS, (int)gm);
    }

    /// <summary> Vracím game mod </summary>
    public static Dictionaries.GameMode GetGameMode() {
        // Cast straight from the stored int with no range check, so before SetGameMode is first
        // called this returns GameMode value 0.
        return (Dictionaries.GameMode)PlayerPrefs.GetInt(GAME_MODE_PREFS);
    }

    /// <summary> Vrací počet vsech zabiti ve hře </summary>
    public static int GetAllKills() {
        return PlayerPrefs.GetInt(ALL_KILLS_PREFS);
    }

    /// <summary> Přidá kills </summary>
    public static void AddKills( int add ) {
        // Read-modify-write of the stored total, where a missing value counts as 0. For example,
        // AddKills(3) and then AddKills(2) stores 5, and a negative add lowers the total.
        PlayerPrefs.SetInt( ALL_KILLS_PREFS, (GetAllKills() + add));
    }

    /// <summary> Reset všeho zabití </summary>
    public static void ResetKills() {
        PlayerPrefs.SetInt( ALL_KILLS_PREFS, 0 );
    }

    /// <summary> Vraci sirku obrazovky pouzivane v menu </summary>
    public static Dictionaries.ScreenSize GetScreenSize() {
        // As with GetGameMode, an unset key yields ScreenSize value 0.
        return (Dictionaries.ScreenSize)PlayerPrefs.GetInt(SCREEN_SIZE_PREFS);
    }

    /// <summary> Nastavuji sirku obrazovky pouzivane v menu </summary>
    public static void SetScreenSize(Dictionaries.ScreenSize d) {
        PlayerPrefs.SetInt(SCREEN_SIZE_PREFS, (int)d);
    }

    /// <summary> Nastavuji nick jug hráče </summary>
    public static void SetNickName( string nick ) {
        PlayerPrefs.SetString( NICK_NAME_PREFS, nick );
    }

    /// <summary> Vracim nick dug hráče </summary>
    public static string GetNickName() {
        return PlayerPrefs.GetString(NICK_NAME_PREFS);
    }

    /// <summary> Nastavuji key hráče </summary>
    public static void SetUserKey( string key ) {
        PlayerPrefs.SetString( USER_KEY_PREFS, key );
    }

    /// <summary> Vracim  key dug hráče </summary>
    public static string GetUserKey() {
        return PlayerPrefs.GetString( USER_KEY_PREFS );
    }

    /// <summary> Vrací celkovy odehraný čas ve hře </summary>
    public static float GetAllGameTime() {
        return PlayerPrefs.GetFloat( ALL_GAME_TIME_PREFS );
    }

    /// <summary> Přidá čas hry </summary>
    public static void AddGameTime( float add ) {
        // Accumulates in the same way as AddKills, but on a float total.
        PlayerPrefs.SetFloat( ALL_GAME_TIME_PREFS, GetAllGameTime() + add );
    }

    /// <summary> Vraci jestli lze v menu zobrazit reklamy </summary>
    public static bool CanShowRalnezoAdInMenu() {
        // Uses the same 1/-1 encoding as the sound settings, so menu ads count as allowed until
        // SetCanShowRalnezoAdInMenu(false) is called.
        return PlayerPrefs.GetInt( CAN_SHOW_RALNEZO_AD_IN_MENU_PREFS ) != -1;
    }

    /// <summary> Nastavuji jestli lze v menu zobrazit reklamy </summary>
    public static void SetCanShowRalnezoAdInMenu( bool can ) {
        PlayerPrefs.SetInt( CAN_SHOW_RALNEZO_AD_IN_MENU_PREFS, can ? 1 : -1 );
    }
}
