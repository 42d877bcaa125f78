/*
 * The start screen, the nickname, the menu's settings and navigation, the languages,
 * typed as a player would.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// Most tests reach the menu through Game.ToMenu, with the nickname Bob; scenes are checked after
/// short waits, because a new scene appears only some time after its button.
/// </summary>
public class MenuTests
{
    [Fact]
    public void TheStartScreenPlaysMenuMusicAndGoesToSetNickAfterTenSecondsOrATap()
    {
        // No nickname is set, so the start screen leads to SetNick.
        Game.Start();
        var tap = Game.Get<UnityEngine.UI.Image>("tapImg");
        var alpha = tap.color.a;
        Game.Run("wait 0.1");
        // The tap prompt's alpha changes within 0.1 seconds.
        Assert.NotEqual(alpha, tap.color.a);
        Assert.Contains("MusicManager/MENU: playing MENU", Game.Say("wait 1", "show"));
        // The start screen still shows at 10.1 seconds, and SetNick has taken over by 11.1.
        Assert.Contains("scene Start", Game.Say("wait 9", "show"));
        Assert.Contains("scene SetNick", Game.Say("wait 1", "show"));
        // A second start, with a new data folder, checks the tap path: SetNick half a second after
        // the tap.
        Game.Start();
        Assert.Contains("scene SetNick", Game.Say("tap 640 360", "wait 0.5", "show"));
    }

    [Fact]
    public void ANicknameIsRefusedBlankPickedAtRandomTypedSavedAndRemembered()
    {
        Game.Start();
        // The typed name is only spaces, and saving it must keep SetNick and play the lock sound.
        Game.Run("tap 1 1", "wait 1", "type nickInput   ", "press _GM SaveNickAndBack", "wait 1");
        var screen = Game.Show();
        Assert.Contains("scene SetNick", screen);
        Assert.Contains("_GM/sudLock: playing sudLock", screen);
        Game.Run("press _GM SetRandomNick");
        // A random nickname is one capital letter followed by lowercase letters.
        Assert.Matches("nickInput: input \"[A-Z][a-z]+\"", Game.Show());
        Game.Run("type nickInput Bird Lady", "press _GM SaveNickAndBack", "wait 1");
        Assert.Contains("nicknameLab: \"Bird Lady\"", Game.Show());

        // Passing the same data folder keeps the saved nick, so the tap leads straight to the
        // menu, and the nick screen shows the name again.
        Game.Start(data: Game.Data);
        Game.Run("tap 1 1", "wait 1");
        Assert.Contains("scene Menu", Game.Show());
        Game.Run("press _GM ChangeNickname", "wait 1");
        Assert.Contains("nickInput: input \"Bird Lady\"", Game.Show());
        Game.Run("press _GM BackToMenu", "wait 1");
        Assert.Contains("scene Menu", Game.Show());
    }

    [Fact]
    public void TheMenuSettingsChangeThePrefsAndTheIcons()
    {
        Game.ToMenu();
        var screen = Game.Show();
        Assert.DoesNotContain("soundNegative", screen);
        Assert.Contains("difficultNormal", screen);
        // One press each turns sound and vibration off, sets MEDIUM with its icon at scale 0.7,
        // and moves Normal to Hard.
        Game.Run("press _GM SoundSwitch", "press _GM VibrationSwitch", "press _GM ScreenSizeSwitch", "press _GM ScreenDifficultMode");
        screen = Game.Show();
        Assert.Contains("soundNegative", screen);
        Assert.Contains("vibrationNegative", screen);
        Assert.Contains("screenSizeIcon: image screenSizeIcon scale 0.7", screen);
        Assert.Contains("difficultHard", screen);
        Assert.False(GamePrefs.CanPlaySounds() || GamePrefs.CanRunVibrations());
        Assert.Equal(Dictionaries.ScreenSize.MEDIUM, GamePrefs.GetScreenSize());
        // Two more size presses bring the icon back with no scale, so the switch cycles through
        // three sizes; Hard goes on to Easy, and sound comes back on.
        Game.Run("press _GM ScreenSizeSwitch", "press _GM ScreenSizeSwitch", "press _GM ScreenDifficultMode", "press _GM SoundSwitch");
        screen = Game.Show();
        Assert.Contains("screenSizeIcon: image screenSizeIcon\n", screen);
        Assert.Contains("difficultEasy", screen);
        Assert.DoesNotContain("soundNegative", screen);
    }

    [Fact]
    public void MusicSwitchedOffFadesTheTrackOutAndOnPlaysItAgain()
    {
        Game.ToMenu();
        Game.Run("press _GM MusicSwitch");
        Assert.Contains("musicNegative", Game.Show());
        // Switched off, the track still plays a second later at a volume under 1, and is gone 5
        // seconds after that.
        Assert.Contains("MusicManager/MENU: playing MENU volume 0.", Game.Say("wait 1", "show"));
        Assert.DoesNotContain("MusicManager/MENU", Game.Say("wait 5", "show"));
        Game.Run("press _GM MusicSwitch", "wait 1");
        // Switched back on, it plays at 0.2 a second later.
        Assert.Contains("MusicManager/MENU: playing MENU volume 0.2", Game.Show());
        Assert.True(GamePrefs.CanPlayMusic());
    }

    [Theory]
    [InlineData("PlayGameClick 3", "Game")]
    [InlineData("OpenScoresScene", "Scores")]
    [InlineData("ChangeLang", "LangSwitch")]
    [InlineData("ChangeNickname", "SetNick")]
    [InlineData("OpenTestScene", "Test")]
    public void TheMenuOpensEachScene(string button, string scene)
    {
        Game.ToMenu();
        // At 0.1 seconds the menu is still shown; by 0.6 seconds the target scene is.
        Game.Run("press _GM " + button, "wait 0.1");
        Assert.Contains("scene Menu", Game.Show());
        Assert.Contains("scene " + scene, Game.Say("wait 0.5", "show"));
    }

    [Fact]
    public void PlayStoresTheModeAndTheMenuSoundsClickAndLock()
    {
        Game.ToMenu();
        Game.Run("press _GM PlayGameClick 2");
        // The mode is stored on the press, before the Game scene loads.
        Assert.Equal(Dictionaries.GameMode.TIME_FOR_BIRDS, GamePrefs.GetGameMode());
        var screen = Game.Say("press _GM ClickSud", "press _GM LockSud", "show");
        Assert.Contains("_GM/sudClick: playing sudClick", screen);
        Assert.Contains("_GM/sudLock: playing sudLock", screen);
    }

    [Fact]
    public void ExitMoreGamesAndShareReachTheAndroidSide()
    {
        Game.ToMenu();
        var said = Game.Say("press _GM Exit", "press _GM GoToRALNEZO", "press _GM GoToFB", "press _GM GoToGP");
        // The whole output, in order: one call per button, with the last two buttons making the
        // same call.
        Assert.Equal("android: com.hatred.regret.Ryze.oQuitDialog()\nandroid: com.hatred.regret.Ryze.oTopAppsTrending()\n"
            + "android: com.hatred.regret.Ryze.oShareSpread()\nandroid: com.hatred.regret.Ryze.oShareSpread()\n", said);
    }

    [Fact]
    public void TheFirstMenuVisitOfAStartPassesTheInterstitialGate()
    {
        // A fresh start with a nickname allows the menu interstitial only until the first menu
        // visit.
        Game.Start("Bob");
        Assert.True(GamePrefs.CanShowRalnezoAdInMenu());
        Game.Run("tap 1 1", "wait 1");
        Assert.False(GamePrefs.CanShowRalnezoAdInMenu());
        // The counter stays 0 through that visit and the next one.
        Assert.Equal(0, PlayerPrefs.GetFloat("UNITY_ADS_COUNT_PREFS"));
        Game.Run("press _GM ChangeLang", "wait 1", "press _GM BackToMenu", "wait 1");
        Assert.Equal(0, PlayerPrefs.GetFloat("UNITY_ADS_COUNT_PREFS"));
        PlayerPrefs.SetFloat("UNITY_ADS_COUNT_PREFS", 2);
        // Once set to 2 by hand, the counter comes through another visit unchanged.
        Game.Run("press _GM ChangeLang", "wait 1", "press _GM BackToMenu", "wait 1");
        Assert.Equal(2, PlayerPrefs.GetFloat("UNITY_ADS_COUNT_PREFS"));
    }

    [Theory]
    [InlineData("SetPolishLang", "Wybierz język", "Graj")]
    [InlineData("SetGermanLang", "Wähle die Sprache", "Spiel")]
    [InlineData("SetEnglishLang", "Select language", "Play")]
    [InlineData("SetJapanLang", "", "ゲームする")]
    [InlineData("SetChinaLang", "", "")]
    public void EachLanguageRetranslatesTheLabelsAndTheMenu(string button, string title, string play)
    {
        Game.ToMenu();
        Game.Run("press _GM ChangeLang", "wait 1", "press _GM " + button);
        // The language button retitles the LangSwitch screen at once, and the menu's play label
        // follows on going back.
        Assert.Contains("titleButton: \"" + title + "\"", Game.Show());
        Game.Run("press _GM BackToMenu", "wait 1");
        Assert.Contains("MENU_PLAY: \"" + play + "\"", Game.Show());
    }

    [Fact]
    public void APolishDeviceStartsInPolish()
    {
        // With no language stored, the Polish culture makes the menu Polish.
        Game.Start("Bob", culture: "pl-PL");
        Game.Run("tap 1 1", "wait 1");
        Assert.Contains("MENU_SCORES: \"Wyniki\"", Game.Show());
    }
}
