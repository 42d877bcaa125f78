/*
 * The rules that the game rests on, through the game's own scripts in the player's scenes.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// These tests call the game's classes directly after Game.Start, so each one reads a new data
/// folder.
/// </summary>
public class RulesTests
{
    [Fact]
    public void PrefsReadTheUsualCaseWhenNothingIsStoredAndKeepWhatIsSet()
    {
        Game.Start();
        // With nothing stored, music, sounds and vibrations are on, the screen size is SMALL and
        // the mode is WAVES.
        Assert.True(GamePrefs.CanPlayMusic() && GamePrefs.CanPlaySounds() && GamePrefs.CanRunVibrations());
        Assert.Equal(Dictionaries.ScreenSize.SMALL, GamePrefs.GetScreenSize());
        Assert.Equal(Dictionaries.GameMode.WAVES, GamePrefs.GetGameMode());
        GamePrefs.SetCanPlaySounds(false);
        // Turning sounds off stores -1, not 0.
        Assert.Equal(-1, PlayerPrefs.GetInt("SOUNDS_PREFS"));
        Assert.False(GamePrefs.CanPlaySounds());
        // An out-of-range difficulty of 7 reads back as EASY.
        PlayerPrefs.SetInt("DIFFICULT_MODE_PREFS", 7);
        Assert.Equal(Dictionaries.DifficultMode.EASY, GamePrefs.GetDifficult());
        GamePrefs.SetDifficult(Dictionaries.DifficultMode.HARD);
        Assert.Equal(Dictionaries.DifficultMode.HARD, GamePrefs.GetDifficult());
        GamePrefs.AddKills(3);
        GamePrefs.AddKills(2);
        GamePrefs.AddGameTime(1.5f);
        GamePrefs.AddGameTime(2f);
        // Kills and game time add up: 3 + 2 = 5, and 1.5 + 2 = 3.5, exact in float.
        Assert.Equal(5, GamePrefs.GetAllKills());
        Assert.Equal(3.5f, GamePrefs.GetAllGameTime());
    }

    [Theory]
    [InlineData("de-DE", "DE")]
    [InlineData("pl-PL", "PL")]
    [InlineData("ja-JP", "EN")]
    public void TheFirstLanguageComesFromTheDeviceAndStays(string culture, string language)
    {
        Game.Start(culture: culture);
        // German and Polish cultures give DE and PL, and ja-JP falls back to EN.
        Assert.Equal(language, GamePrefs.GetLanguage());
        // Once read, the language stays, even after a later change of culture.
        System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
        Assert.Equal(language, GamePrefs.GetLanguage());
    }

    [Fact]
    public void TranslationsFollowTheLanguageAndAnUnknownKeyShowsItself()
    {
        Game.Start();
        foreach (var (lang, text) in new[] { ("PL", "Graj"), ("DE", "Spiel"), ("EN", "Play"), ("JA", "ゲームする"), ("ZH", "") })
        {
            GamePrefs.SetLanguage(lang);
            Assert.Equal(text, Translations.GetTranslationByKey("MENU_PLAY"));
        }
        // An unknown key comes back between # signs, and an error naming it is printed.
        Assert.Equal("#NO_SUCH_KEY#", Translations.GetTranslationByKey("NO_SUCH_KEY"));
        Assert.Contains("error: Translation not fount! key = \"NO_SUCH_KEY\"", Game.Output.ToString());
    }

    [Fact]
    public void TheInterstitialGateOpensOnTheCountOrTheTimeAndClampsItsCounter()
    {
        Game.Start();
        var ads = Game.Get<AdMobManager>("AdMobManager");
        // On a new data folder the gate refuses 2 and accepts 1, and the accepting call leaves the
        // stored count at 0.
        Assert.False(ads.TryLoadInterstitialAd(2));
        Assert.True(ads.TryLoadInterstitialAd(1));
        Assert.Equal(0, PlayerPrefs.GetFloat("UNITY_ADS_COUNT_PREFS"));

        ads.AddAdsCount(2.5f);
        ads.AddAdsCount(1);
        // The counter is clamped to 0..3: 2.5 + 1 = 3.5 is stored as 3, and 3 − 5 = −2 as 0.
        Assert.Equal(3, PlayerPrefs.GetFloat("UNITY_ADS_COUNT_PREFS"));
        ads.AddAdsCount(-5);
        Assert.Equal(0, PlayerPrefs.GetFloat("UNITY_ADS_COUNT_PREFS"));

        // A last show 91 seconds ago opens the gate even at a count of 0, as does a stored value
        // that is not a time.
        PlayerPrefs.SetString("UNITY_ADS_LASTSHOW_PREFS", DateTime.Now.AddSeconds(-91).ToString());
        Assert.True(ads.TryLoadInterstitialAd(0));
        PlayerPrefs.SetString("UNITY_ADS_LASTSHOW_PREFS", "not a time");
        Assert.True(ads.TryLoadInterstitialAd(0));
    }

    [Fact]
    public void TheUnityAdGateWaitsForFiveAndShowsThroughAndroid()
    {
        Game.Start();
        var ads = Game.Get<AdsManager>("AdsManager");
        ads.AddAdsCount(3);
        // The first call returns false and makes no Android call; the same call again returns true
        // and asks Android for the ad.
        Assert.False(ads.TryShowUnityAd(1));
        Assert.DoesNotContain("oShowAd", Game.Output.ToString());
        Assert.True(ads.TryShowUnityAd(1));
        Assert.Contains("android: com.hatred.regret.Ryze.oShowAd(ShowUnityAd)", Game.Output.ToString());
    }

    [Theory]
    [InlineData("EN-US", "enUsFlag")]
    [InlineData("fr-ca", "caFlag")]
    [InlineData("de", "deFlag")]
    [InlineData("ja", "unknownFlag")]
    public void FlagsFollowTheCulture(string culture, string flag)
    {
        Game.Start();
        // The Flags object lives in the Scores scene, so a random nick is saved first to get
        // through SetNick and the menu.
        Game.Run("tap 1 1", "wait 1", "press _GM SetRandomNick", "press _GM SaveNickAndBack", "wait 1", "press _GM OpenScoresScene", "wait 1");
        // Case is ignored, and a region picks the flag when given, as fr-ca gives caFlag; ja has
        // no flag of its own and gives unknownFlag.
        Assert.Equal(flag, Game.Get<Flags>("Flags").GetFlagSprite(culture).name);
    }

    [Fact]
    public void TimesShowMinutesSecondsAndHundredths()
    {
        Game.Play(0);
        var gm = Game.Get<GM_Game>("_GM");
        // 90.5 seconds is 1 minute, 30 seconds and 50 hundredths; a negative time shows as all
        // zeros.
        Assert.Equal("1:30:50", gm.GetTimeFormat(90.5f));
        Assert.Equal("0:05:07", gm.GetTimeFormat(5.07f));
        Assert.Equal("0:00:00", gm.GetTimeFormat(-3));
    }

    [Fact]
    public void TheLocalListKeepsItsModeAndDifficultyAndSortsByScoreThenTimeThenWave()
    {
        Game.Play(1);
        var scores = Game.Get<ScoresManager>("ScoresManager");
        // Four scores are for BBIRDS_100 on Normal; the WAVES score and the Hard score must stay
        // out of the list.
        scores.AddScore(10, 50, 1, Dictionaries.GameMode.BBIRDS_100, Dictionaries.DifficultMode.NORMAL);
        scores.AddScore(20, 70, 1, Dictionaries.GameMode.BBIRDS_100, Dictionaries.DifficultMode.NORMAL);
        scores.AddScore(20, 60, 1, Dictionaries.GameMode.BBIRDS_100, Dictionaries.DifficultMode.NORMAL);
        scores.AddScore(20, 60, 2, Dictionaries.GameMode.BBIRDS_100, Dictionaries.DifficultMode.NORMAL);
        scores.AddScore(99, 1, 1, Dictionaries.GameMode.WAVES, Dictionaries.DifficultMode.NORMAL);
        scores.AddScore(99, 1, 1, Dictionaries.GameMode.BBIRDS_100, Dictionaries.DifficultMode.HARD);
        Game.Run("press _GM BackToMenu", "wait 1", "press _GM OpenScoresScene", "wait 1");
        // The scene change brings a new ScoresManager, so it is fetched again, set to the player's
        // own BBIRDS_100 scores and reloaded.
        scores = Game.Get<ScoresManager>("ScoresManager");
        scores.listType = Dictionaries.ScoreListType.MY;
        scores.gameMode = Dictionaries.GameMode.BBIRDS_100;
        scores.LoadScoreData();
        var rows = Game.Show();
        var times = System.Text.RegularExpressions.Regex.Matches(rows, "ScoreRow\\(Clone\\)/timeLab: \"([^\"]*)\"");
        // value2 shows as seconds, so 60 is 1:00:00; the three scores of 20 come first, with times
        // low first (60, 60, 70), then the score of 10 with 50.
        Assert.Equal(new[] { "1:00:00", "1:00:00", "1:10:00", "0:50:00" }, System.Linq.Enumerable.Select(times, m => m.Groups[1].Value));
        var waves = System.Text.RegularExpressions.Regex.Matches(rows, "ScoreRow\\(Clone\\)/noLab: \"([^\"]*)\"");
        Assert.Equal(4, waves.Count);
        // The two rows with 20 and 60 differ only by wave, which the times cannot show, so the
        // file is checked for wave 2.
        Assert.Contains("\"value3\":2", File.ReadAllText(Path.Combine(Game.Data, "Scores.json")));
    }

    [Fact]
    public void MusicCrossFadesBetweenTracks()
    {
        Game.ToMenu();
        var music = Game.Get<MusicManager>("MusicManager");
        var menu = music.musicList[0];
        var game = music.musicList[1];
        // Six seconds into the menu, its track is at full volume.
        Game.Run("wait 6");
        Assert.Equal(1, menu.volume);
        music.Play("game", 0.5f);
        Game.Run("wait 1");
        // One second into a fade to 0.5, the menu track has lost 0.2 and the game track has gained
        // 0.2.
        Assert.Equal(0.8f, menu.volume, 2);
        Assert.Equal(0.2f, game.volume, 2);
        Game.Run("wait 4.1");
        // By 5.1 seconds the menu track has stopped, and the game track holds at 0.5 rather than
        // going past it.
        Assert.False(menu.isPlaying);
        Assert.Equal(0.5f, game.volume, 2);
    }

    [Fact]
    public void TheLoadingPanelSlidesInBeforeTheSceneLoads()
    {
        Game.ToMenu();
        var panel = Game.Get<RectTransform>("LoadingScene");
        // At rest, the loading panel sits at y 1080, above the 720-high screen.
        Assert.Equal(1080, panel.position.y);
        Game.Run("press _GM ChangeLang", "wait 0.1");
        // At 0.1 seconds the panel is at 720 and the old scene still shows; 0.15 seconds later the
        // new scene is loaded, with its own panel at 360.
        Assert.Equal(720, panel.position.y, 0);
        Assert.Contains("scene Menu", Game.Show());
        Game.Run("wait 0.15");
        Assert.Contains("scene LangSwitch", Game.Show());
        Assert.Equal(360, Game.Get<RectTransform>("LoadingScene").position.y);
    }

    [Fact]
    public void APanelShowsFromItsHiddenLookAndHidesAway()
    {
        Game.Play(0);
        var panel = Game.Get<GM_Game>("_GM").pauseHud.GetComponent<HudPanel>();
        panel.Show();
        Assert.True(panel.gameObject.activeInHierarchy);
        // Show starts the panel at scale 2, which reaches 1.5 after 0.2 seconds and 1 after 0.5.
        Assert.Equal(2, panel.transform.localScale.x);
        Game.Run("wait 0.2");
        Assert.Equal(1.5f, panel.transform.localScale.x, 1);
        Game.Run("wait 0.3");
        Assert.Equal(1, panel.transform.localScale.x);
        panel.Hide();
        Game.Run("wait 0.3");
        // Hide keeps the panel active for at least 0.3 seconds and turns it off by 0.5.
        Assert.True(panel.gameObject.activeInHierarchy);
        Game.Run("wait 0.2");
        Assert.False(panel.gameObject.activeInHierarchy);
    }

    [Fact]
    public void TheDamageActorChangesSkinWithHealthAndGoesBelowZero()
    {
        Game.Play(0);
        var actor = Game.Get<DamageActor>("DamageActor");
        // The skin shows damage3 at first, damage2 after 5 hits and damage0 after 12, and the 13th
        // hit hides it.
        Assert.Equal("damage3", actor.skin.sprite.name);
        for (int i = 0; i < 5; i++) actor.Hit(new Vector3());
        Assert.Equal("damage2", actor.skin.sprite.name);
        for (int i = 0; i < 7; i++) actor.Hit(new Vector3());
        Assert.Equal("damage0", actor.skin.sprite.name);
        Assert.True(actor.skin.gameObject.activeInHierarchy);
        actor.Hit(new Vector3());
        Assert.False(actor.skin.gameObject.activeInHierarchy);
    }

    [Fact]
    public void TheOfflineAdFillsItsCloseIconWhileLocked()
    {
        Game.ToMenu();
        // After SetBlocked the close icon fills, a quarter full at 1.75 seconds and whole by 7.25,
        // and the dump prints the fill.
        Game.Run("press AdOffline SetBlocked", "wait 1.75");
        var icon = Game.Get<Image>("closeIcon");
        Assert.Equal(0.25f, icon.fillAmount, 2);
        Assert.Contains("closeIcon: image closeIcon fill 0.25", Game.Show());
        Game.Run("wait 5.5");
        Assert.Equal(1, icon.fillAmount);
    }
}
