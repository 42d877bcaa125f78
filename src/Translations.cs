/*
 * Maps fixed text keys to UI strings in five languages and returns the one for the player's
 * current language. A static dictionary, filled once by the static constructor, holds one
 * Translation per key. GetTranslationByKey looks up the key and picks a field from the language
 * code that GamePrefs.GetLanguage returns at call time, so a language change shows on the next
 * lookup without rebuilding anything. Codes it doesn't know fall back to English, and keys it
 * doesn't know are logged and returned wrapped in '#' marks. Callers fill any {0} placeholder in
 * the returned text themselves.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Holds only static members: the table and its lookup. The static constructor runs once, before
/// the first call to GetTranslationByKey, so the table is always filled before any lookup can
/// happen.
/// </summary>
public class Translations
{
    /// <summary>
    /// One row of the table: the same UI text in each supported language. The property names match
    /// the codes the lookup switches on, so adding a language needs a property here, a value in
    /// every row of the initializer, and a case in GetTranslationByKey.
    /// </summary>
    public class Translation
    {
        /// <summary>
        /// Doubles as the fallback text, because the lookup returns it both for the code EN and for
        /// any code it doesn't recognise.
        /// </summary>
        public string EN { get; set; }

        /// <summary>
        /// Returned only when the language code is exactly "PL"; "pl" falls through to English.
        /// </summary>
        public string PL { get; set; }

        public string ZH { get; set; }

        public string JA { get; set; }

        public string DE { get; set; }
    }


    /// <summary>
    /// Table from key to row. Keys use the dictionary's default ordinal, case-sensitive comparison,
    /// so "menu_play" does not find "MENU_PLAY". The field is private and only read after
    /// construction, so rows change only by editing the initializer below.
    /// </summary>
    static Dictionary<string, Translation> Tran;

    /// <summary>
    /// Builds the table. If it throws, for example on a repeated key, the runtime raises
    /// TypeInitializationException on first use of the class, and every later use fails the same
    /// way for the rest of the run.
    /// </summary>
    static Translations()
    {
        // The collection initializer calls Add for each entry, so each key must appear once; a
        // repeated key throws ArgumentException here. Every entry sets all five properties, so a
        // found row never yields null. Values are stored verbatim, including line breaks,
        // surrounding spaces and {0} format placeholders. For example, GAME_OVER_SCORE_NOW in
        // English passed through string.Format with 12 reads "Score 12 waves", and the "\n\n" in
        // GAME_OVER_SCORE_NEW_BEST puts an empty line between its two parts.
        Tran = new Dictionary<string, Translation>()
        {
            {"MENU_PLAY" ,      new Translation(){ EN = "Play",         PL = "Graj",            ZH = "",         JA = "ゲームする",          DE = "Spiel"}},
            {"MENU_SETTINGS" ,  new Translation(){ EN = "Settings",     PL = "Ustawienia",      ZH = "",         JA = "設定",         DE = "Einstellungen"}},
            {"MENU_SETTINGS_SOUNDS",  new Translation(){ EN = "Sounds",     PL = "Dźwięki",      ZH = "",         JA = "",         DE = "Ton"}},
            {"MENU_SETTINGS_MUSIC",  new Translation(){ EN = "Music",     PL = "Muzyka",      ZH = "",         JA = "",         DE = "Musik"}},
            {"MENU_SETTINGS_VIBRATIONS",  new Translation(){ EN = "Vibrations",     PL = "Wibracje",      ZH = "",         JA = "",         DE = "Vibration"}},
            {"MENU_CREDITS" ,   new Translation(){ EN = "Credits",      PL = "Twórcy",          ZH = "",         JA = "",         DE = "Schöpfer"}},
            {"MENU_SCORES" ,    new Translation(){ EN = "Scores",       PL = "Wyniki",          ZH = "",         JA = "",         DE = "Ergebniß"}},
            {"MENU_QUIT" ,      new Translation(){ EN = "Quit",         PL = "Wyjście",         ZH = "",         JA = "修了",           DE = "Ausgang "}},
            {"MENU_BACK" ,      new Translation(){ EN = "Back",         PL = "Wróć",            ZH = "",         JA = "戻る",          DE = "Zurück"}},
            {"MENU_QUIT_TITLE" ,new Translation(){ EN = "Are you sure?",PL = "Jesteś pewien?",  ZH = "",         JA = "正しいですか。", DE = "Bist du sicher?"}},
            {"YES" ,            new Translation(){ EN = "Yes",          PL = "Tak",             ZH = "",         JA = "はい"        , DE = "Ja"}},
            {"NO" ,             new Translation(){ EN = "No",           PL = "Nie",             ZH = "",         JA = "いいえ"       , DE = "Nein "}},
            {"MENU_GAMEMODE_TITLE" ,    new Translation(){ EN = "SELECT PLAY MODE",         PL = "WYBIERZ TRYB GRY",            ZH = "",         JA = "",  DE = "Spielmodus auswählen"}},
            {"SELECT_LANGUAGE_TITLE" ,    new Translation(){ EN = "Select language",         PL = "Wybierz język",            ZH = "",         JA = "",  DE = "Wähle die Sprache"}},
            {"MENU_DIFFCULT_MODE_BUTT" ,    new Translation(){ EN = "Difficult mode",         PL = "Tryb trudności",            ZH = "",         JA = "",  DE = "Schwierigkeitsgrad"}},
            {"SELECT_LANGUAGE_MENU" ,    new Translation(){ EN = "Menu",         PL = "Menu",            ZH = "",         JA = "メニュー",  DE = "Menu"}},
            {"MENU_PLAY_TITLE" ,    new Translation(){ EN = "Game mode",         PL = "Tryb gry",            ZH = "",         JA = "ゲームのモード",  DE = "Spielvorgang"}},
            {"MENU_CHANGE_LANG" ,    new Translation(){ EN = "Change language",         PL = "Zmień język",            ZH = "",         JA = "",  DE = "Ändere die Sprache"}},
            {"GAME_BACK_TO_MENU" ,    new Translation(){ EN = "Back to menu",         PL = "Powrót do menu",            ZH = "",         JA = "メニューに戻る",  DE = "Zurück zum Menü"}},
            {"GAME_PAUSE" ,    new Translation(){ EN = "PAUSE",         PL = "PRZERWA",            ZH = "",         JA = "休憩",  DE = "PAUSE"}},
            {"GAME_RESUME" ,    new Translation(){ EN = "Resume",         PL = "Powrót do gry",            ZH = "",         JA = "続ける",  DE = "Weiter spielen"}},
            {"GAME_RESET" ,    new Translation(){ EN = "Reset",         PL = "Reset",            ZH = "",         JA = "リセット",  DE = "Reset taste"}},
            {"GAME_MORE_GAME" ,    new Translation(){ EN = "More games",         PL = "Więcej gier",            ZH = "",         JA = "もっとゲーム",  DE = "Mehr Spiele "}},
            {"GAME_AGAIN" ,    new Translation(){ EN = "Again",         PL = "Jeszcze raz",            ZH = "",         JA = "もう一回",  DE = "Nochmal "}},
            {"STATISTICS_BEST" ,    new Translation(){ EN = "best:",         PL = "najlepszy:",            ZH = "",         JA = "最高：", DE = "das beste:"}},
            {"GAME_NOW_CASH" ,    new Translation(){ EN = "You have:",         PL = "Posiadasz:",            ZH = "",         JA = "所有物：", DE = "Du hast:"}},
            {"OK" ,    new Translation(){ EN = "OK",         PL = "OK",            ZH = "",         JA = "良い", DE = "ok "}},
            {"GAME_HIGHTSCORE" ,    new Translation(){ EN = "record",         PL = "rekord",            ZH = "",         JA = "記録", DE = "record "}},
            {"BACK_TO_GAME" ,    new Translation(){ EN = "Back to game",         PL = "Powrót do gry",            ZH = "",         JA = "",  DE = "Zurück zum Spiel"}},
            {"MENU_DIFFICULT" ,    new Translation(){ EN = "SELECT DIFFICULTY MODE",         PL = "WYBIERZ TRYB TRUDNOŚCI",            ZH = "",         JA = "",  DE = "SELECT DIFFICULTY MODE"}},
            {"MENU_DIFFICULT_EASY" ,    new Translation(){ EN = "Easy",         PL = "Łatwy",            ZH = "",         JA = "",  DE = "Einfach"}},
            {"MENU_DIFFICULT_NORMAL" ,    new Translation(){ EN = "Normal",         PL = "Normalny",            ZH = "",         JA = "",  DE = "Normal"}},
            {"MENU_DIFFICULT_HARD" ,    new Translation(){ EN = "Hard",         PL = "Trudny",            ZH = "",         JA = "",  DE = "Schwierig"}},
            {"GAME_TRY_AGAIN" ,    new Translation(){ EN = "Try again",         PL = "Spróbuj ponownie",            ZH = "",         JA = "",  DE = "Versuche es noch einmal "}},
            {"GAME_SHARE" ,    new Translation(){ EN = "Share",         PL = "Share",            ZH = "",         JA = "",  DE = "Share"}},
            {"GAME_LEAVE_THE_GAME" ,    new Translation(){ EN = "Leave the game",         PL = "Zakończ grę",            ZH = "",         JA = "",  DE = "Beende das Spiel"}},
            {"GAME_KILL" ,    new Translation(){ EN = "KILLS",         PL = "ZABITYCH",            ZH = "",         JA = "",  DE = "Anzahl der Toten"}},
            {"TITLE_PRESENTS" ,    new Translation(){ EN = "presents",         PL = "przedstawia",            ZH = "",         JA = "",  DE = "vorstellen"}},
            {"GAME_OVER" ,    new Translation(){ EN = "GAME OVER",         PL = "KONIEC GRY",            ZH = "",         JA = "",  DE = "ENDE DAS SPIELS"}},
            {"GAME_OVER_SCORE_NEW_BEST" ,    new Translation(){ EN = "New best score\n\n{0} waves",         PL = "Nowy rekord\n\n{0} fal",            ZH = "",         JA = "",  DE = "Neuer Rekord\n\n{0} welle"}},
            {"GAME_OVER_SCORE_NOW" ,    new Translation(){ EN = "Score {0} waves",         PL = "Wynik {0} fal",            ZH = "",         JA = "",  DE = "Ergebniß {0} welle"}},
            {"GAME_OVER_SCORE_BEST" ,    new Translation(){ EN = "Best score {0} waves",         PL = "Rekord {0} fal",            ZH = "",         JA = "",  DE = "Rekord {0} welle"}},
            {"CANT_CONNECT" ,    new Translation(){ EN = "can't connect",         PL = "nie może się połączyć",            ZH = "",         JA = "",  DE = "kann keine Verbindung"}},
            {"GAME_WAVE" ,    new Translation(){ EN = "Wave",         PL = "Runda",            ZH = "",         JA = "",  DE = "Runde"}},
            {"GAME_OVER_WAVE" ,    new Translation(){ EN = "Wave:",         PL = "Runda:",            ZH = "",         JA = "",  DE = "Runde:"}},
            {"GAME_OVER_SCORE" ,    new Translation(){ EN = "Score:",         PL = "Wynik:",            ZH = "",         JA = "",  DE = "Ergebniß:"}},
            {"GAME_OVER_TIME" ,    new Translation(){ EN = "Time:",         PL = "Czas:",            ZH = "",         JA = "",  DE = "Zeit:"}},
            {"GAME_OVER_EFFECTIVENESS" ,    new Translation(){ EN = "Accuracy:",         PL = "Celność:",            ZH = "",         JA = "",  DE = "Genauigkeit:"}},
            {"GAME_OVER_BEST" ,    new Translation(){ EN = "Best:",         PL = "Najlepszy:",            ZH = "",         JA = "",  DE = "Der Beste:"}},
            {"GAME_OVER_DIFFICULT" ,    new Translation(){ EN = "Difficult:",         PL = "Trudność:",            ZH = "",         JA = "",  DE = "Schwierigkeit:"}},
            {"GAME_SCORE" ,    new Translation(){ EN = "score",         PL = "wynik",            ZH = "",         JA = "",  DE = "Ergebniß"}},
            {"GAME_NEXT_WAVE" ,    new Translation(){ EN = "NEXT WAVE",         PL = "NASTĘPNA RUNDA",            ZH = "",         JA = "",  DE = "Nächste Runde"}},
            {"GAME_HITS" ,    new Translation(){ EN = "Hits:",         PL = "Trafień:",            ZH = "",         JA = "",  DE = "Treffsicherheit:"}},
            {"GAME_SHOTS" ,    new Translation(){ EN = "Shots:",         PL = "Wystrzałów:",            ZH = "",         JA = "",  DE = "Schuß:"}},
            {"MENU_SCREEN_SIZE" ,    new Translation(){ EN = "Screen size",         PL = "Rozmiar ekranu",            ZH = "",         JA = "",  DE = "Bildschirmgroeße"}},
            {"MENU_GAME_MODE" ,    new Translation(){ EN = "Select game mode",         PL = "Wybierz tryb gry",            ZH = "",         JA = "",  DE = "Spielmodus wählen"}},
            {"MENU_GAME_MODE_WAVES" ,    new Translation(){ EN = "Waves",         PL = "Rundy",            ZH = "",         JA = "",  DE = "Runden"}},
            {"MENU_GAME_MODE_BBIRDS_100" ,    new Translation(){ EN = "100 birds",         PL = "100 ptaków",            ZH = "",         JA = "",  DE = "100 Voegel "}},
            {"MENU_GAME_MODE_TIME_FOR_BIRDS" ,    new Translation(){ EN = "Time for birds",         PL = "Czas za ptaki",            ZH = "",         JA = "",  DE = "Zeit für die Voegel"}},
            {"MENU_GAME_MODE_PASSING_TIME" ,    new Translation(){ EN = "Passing time",         PL = "Mijający czas",            ZH = "",         JA = "",  DE = "Vergangene Zeit"}},
            {"GAME_BONUS_HIT_2" ,    new Translation(){ EN = "DOUBLE HIT",         PL = "PODWÓJNE TRAFIENIE",            ZH = "",         JA = "",  DE = "Doppelstoß"}},
            {"GAME_BONUS_HIT_3" ,    new Translation(){ EN = "TRIPLE HIT",         PL = "POTRÓJNE TRAFIENIE",            ZH = "",         JA = "",  DE = "Dreifachstoß"}},
            {"GAME_BONUS_HIT_MULTI" ,    new Translation(){ EN = "MULTI HIT",         PL = "MULTI TRAFIENIE",            ZH = "",         JA = "",  DE = "Multistoß"}},
            {"NICK_YOUR_NICK" ,    new Translation(){ EN = "Your nickname",         PL = "Twój nick",            ZH = "",         JA = "",  DE = "Dein Nickname"}},
            {"NICK_RANDOM" ,    new Translation(){ EN = "Random",         PL = "Losowy",            ZH = "",         JA = "",  DE = "Losung"}},
            {"SCORES_DIFFICULT" ,    new Translation(){ EN = "Difficult mode:",         PL = "Tryb trudności:",            ZH = "",         JA = "",  DE = "Schwierigkeitsgrad:"}},
            {"SCORES_LIST_MODE" ,    new Translation(){ EN = "List:",         PL = "Lista:",            ZH = "",         JA = "",  DE = "Liste:"}},
            {"SCORES_GAME_MODE" ,    new Translation(){ EN = "Game mode:",         PL = "Tryb gry:",            ZH = "",         JA = "ゲームのモード:",   DE = "Spielvorgang:"}},
            {"SCORES_ALL" ,    new Translation(){ EN = "All",         PL = "Wszystkie",            ZH = "",         JA = "",  DE = "Alle"}},
            {"SCORES_LIST_MY" ,    new Translation(){ EN = "My",         PL = "Moje",            ZH = "",         JA = "",  DE = "Meine"}},
            {"SCORES_LIST_7" ,    new Translation(){ EN = "Last 7 days",         PL = "Ostatnie 7 dni",            ZH = "",         JA = "",  DE = "Letzte 7 Tage"}},
            {"SCORES_LIST_30" ,    new Translation(){ EN = "Last 30 days",         PL = "Ostatnie 30 dni",            ZH = "",         JA = "",  DE = "Letzte 30 Tage"}},
            {"MENU_YOUR_NICKNAME" ,    new Translation(){ EN = "Your nickname:",         PL = "Twój nick:",            ZH = "",         JA = "",  DE = "Dein Nickname:"}},
            {"LOADING" ,    new Translation(){ EN = "LOADING",         PL = "ŁADOWANIE",            ZH = "",         JA = "",  DE = "Wird geladen"}},
            {"OFFLINE" ,    new Translation(){ EN = "offline",         PL = "lista niedostępna",            ZH = "",         JA = "",  DE = "Nicht zugängliche Liste"}},
            {"YOU_ARE_OFFLINE" ,    new Translation(){ EN = "You are offline!",         PL = "Jesteś odłączony od sieci!",            ZH = "",         JA = "",  DE = "kein Netzzugang"}},
            {"TEST5" ,    new Translation(){ EN = "",         PL = "",            ZH = "",         JA = "",  DE = ""}},
            {"TEST4" ,    new Translation(){ EN = "",         PL = "",            ZH = "",         JA = "",  DE = ""}},
            {"TEST3" ,    new Translation(){ EN = "",         PL = "",            ZH = "",         JA = "",  DE = ""}},
            {"TEST2" ,    new Translation(){ EN = "",         PL = "",            ZH = "",         JA = "",  DE = ""}},
            {"TEST1" ,    new Translation(){ EN = "",         PL = "",            ZH = "",         JA = "",  DE = ""}},
            {"TEST" ,    new Translation(){ EN = "",         PL = "",            ZH = "",         JA = "",  DE = ""}},
        };

    }

    /// <summary>
    /// Returns the text for key in the current language. The language is read from GamePrefs on
    /// every call rather than cached, so the result follows whatever GamePrefs reports at that
    /// moment. The string comes back exactly as stored: no trimming and no formatting, so
    /// placeholders are still present.
    /// </summary>
    public static string GetTranslationByKey(string key)
    {
        // Filled by TryGetValue and only read when the lookup succeeds.
        Translation t;
        // TryGetValue avoids the KeyNotFoundException that the indexer would throw for an unknown
        // key. A null key still throws ArgumentNullException from the dictionary.
        if (Tran.TryGetValue(key, out t))
        {
            // The switch compares codes exactly and case-sensitively. For key MENU_PLAY, "PL"
            // returns "Graj", "DE" returns "Spiel", and "de" or "FR" both reach the default case
            // and return "Play".
            switch (GamePrefs.GetLanguage())
            {
                case "PL": return t.PL;
                case "ZH": return t.ZH;
                case "JA": return t.JA;
                case "DE": return t.DE;
                // The explicit EN case and the default case return the same field, so English
                // reads identically whether it was chosen or fallen back to.
                case "EN": return t.EN;
                // Any other code, including null from GamePrefs, lands here and shows the English
                // text.
                default: return t.EN;
            }
        }
        else
        {
            // Logs the missing key to the Unity console but does not throw, so the UI keeps
            // running with placeholder text.
            Debug.LogError("Translation not fount! key = \"" + key + "\"");
            // Wraps the key in '#' so the gap is visible on screen; an unknown key "GAME_FOO"
            // displays as "#GAME_FOO#". Callers can tell this apart from a real translation only
            // by that pattern.
            return "#" + key + "#";
        }
    }
}
