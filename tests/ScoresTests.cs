/*
 * Game over, the score list and the online user: the scores service stand-in started inside
 * the test, the game pointed at it by SCORES_URL.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// xUnit builds a new instance for each test, so every test gets its own score server on its own
/// port, and Dispose stops it afterwards.
/// </summary>
public class ScoresTests : IDisposable
{
    readonly ScoreServer server;
    readonly string url;

    public ScoresTests()
    {
        // Port 0 makes the OS choose a free loopback port. The listener is stopped at once so that
        // ScoreServer can bind that same port.
        var free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        int port = ((IPEndPoint)free.LocalEndpoint).Port;
        free.Stop();
        server = new ScoreServer(port);
        server.Start();
        // Each test passes this address to Game.Start as scoresUrl.
        url = "http://127.0.0.1:" + port + "/Services/Score.asmx/";
    }

    public void Dispose()
    {
        server.Stop();
    }

    /// <summary> A user made through SetNick, then the Scores scene </summary>
    void ToScores(string nick = "Ann")
    {
        // The waits give each scene a second to load before the next press.
        Game.Start(scoresUrl: url);
        Game.Run("tap 1 1", "wait 1", "type nickInput " + nick, "press _GM SaveNickAndBack", "wait 1", "press _GM OpenScoresScene", "wait 1");
    }

    /// <summary> Another player's scores, sent by the game's own WebServices </summary>
    void Other(string nick, params double[] scores)
    {
        // The current user's key is kept and then cleared, so CreateUser registers a second user
        // under the given nick. Restoring the key afterwards lets the test carry on as the
        // original user.
        var key = GamePrefs.GetUserKey();
        var ws = Game.Get<WebServices>("WebServices");
        GamePrefs.SetNickName(nick);
        GamePrefs.SetUserKey("");
        ws.CreateUser();
        Game.Run("wait 0.1");
        // Every score is sent as NORMAL and WAVES, so the lists for other difficulties and modes
        // stay empty.
        foreach (var s in scores) ws.AddScore(s, 50 - s, 1, "NORMAL", "WAVES");
        Game.Run("wait 0.1");
        GamePrefs.SetUserKey(key);
    }

    [Fact]
    public void TheFirstStartWithANicknameCreatesTheUserAndItsScoresReachTheList()
    {
        ToScores();
        // Once the user has been created, the stored key is 32 lowercase hex characters.
        Assert.Matches("^[0-9a-f]{32}$", GamePrefs.GetUserKey());
        // No noLab on screen means the list has no rows yet.
        Assert.DoesNotContain("noLab", Game.Show());
        Game.Run("press _GM BackToMenu", "wait 1", "press _GM PlayGameClick 0", "wait 11");
        Shooting.Kill(1);
        // Waiting 60 seconds lets the round end, so the one kill's score is sent before the list
        // is opened again.
        Game.Run("wait 60", "press _GM BackToMenu", "wait 1", "press _GM OpenScoresScene", "wait 1");
        var screen = Game.Show();
        Assert.Contains("ScoreRow(Clone)/noLab: \"1\"", screen);
        Assert.Contains("ScoreRow(Clone)/nickLab: \"Ann\"", screen);
        Assert.Contains("ScoreRow(Clone)/waveLab: \"1\"", screen);
        Assert.Contains("ScoreRow(Clone)/flagImg: image enFlag", screen);
        // The player's own row has its nick in green.
        Assert.Equal(new Color(0, 1, 0), Game.Get<Text>("nickLab").color);
    }

    [Fact]
    public void TheGameOverPanelShowsTheWeeksBestWithItsNickAndFlag()
    {
        ToScores();
        // 900 is the highest score sent this week, so it should be the one the game over panel
        // shows.
        Other("Best", 900, 400);
        Game.Run("press _GM BackToMenu", "wait 1", "press _GM PlayGameClick 0", "wait 75");
        var screen = Game.Show();
        Assert.Contains("GameOverHUD/bestVal: \"900\"", screen);
        Assert.Contains("GameOverHUD/bestUser: \"Best\"", screen);
        Assert.Contains("GameOverHUD/bestFlag: image enFlag", screen);
    }

    [Fact]
    public void ANickChangedInSetNickReachesTheService()
    {
        ToScores();
        // This score is sent under the old nick. The row still shows the new nick after the
        // rename, so the change reaches rows that already exist.
        Game.Get<WebServices>("WebServices").AddScore(10, 40, 1, "NORMAL", "WAVES");
        Game.Run("wait 0.1", "press _GM BackToMenu", "wait 1", "press _GM ChangeNickname", "wait 1",
            "type nickInput Zed", "press _GM SaveNickAndBack", "wait 1", "press _GM OpenScoresScene", "wait 1");
        Assert.Contains("ScoreRow(Clone)/nickLab: \"Zed\"", Game.Show());
    }

    [Fact]
    public void TheListSwitchesItsDifficultyModeAndPeriodAndOrdersTheScores()
    {
        ToScores();
        Other("Cy", 30, 70, 50);
        Game.Run("press _GM SwitchList", "wait 0.1");
        var screen = Game.Show();
        Assert.Contains("listLab: \"Last 30 days\"", screen);
        // The rows come in descending score order, whatever order the scores were sent in.
        Assert.Equal(new[] { "70", "50", "30" }, Regex.Matches(screen, "scoreLab: \"(\\d+)\"").Select(m => m.Groups[1].Value));
        Assert.Equal(Color.white.g, Game.Get<Text>("nickLab").color.g);
        // After three presses the same three scores are still listed. One more press selects Hard,
        // which has no scores.
        Game.Run("press _GM SwitchDifficult", "press _GM SwitchDifficult", "press _GM SwitchDifficult", "wait 0.1");
        Assert.Equal(new[] { "70", "50", "30" }, Regex.Matches(Game.Show(), "scoreLab: \"(\\d+)\"").Select(m => m.Groups[1].Value));
        Game.Run("press _GM SwitchDifficult", "wait 0.1");
        screen = Game.Show();
        Assert.Contains("difficultLab: \"Hard\"", screen);
        Assert.DoesNotContain("ScoreRow(Clone)", screen);
        // 100 birds has no rows because every score was sent in WAVES mode. offlineLab stays
        // hidden while the service answers.
        Game.Run("press _GM SwitchDifficult", "press _GM SwitchDifficult", "press _GM SwitchGameMode", "wait 0.1");
        screen = Game.Show();
        Assert.Contains("gameModeLab: \"100 birds\"", screen);
        Assert.DoesNotContain("ScoreRow(Clone)", screen);
        Assert.DoesNotContain("offlineLab", screen);
        Assert.Contains("scene Menu", Game.Say("press _GM BackToMenu", "wait 1", "show"));
    }

    [Fact]
    public void AFractionalTimeReachesTheServiceWhateverTheDevicesDecimalSeparator()
    {
        ToScores();
        // pl-PL writes decimals with a comma. The time must still reach the service as 12.5, which
        // shows as 0:12:50.
        CultureInfo.CurrentCulture = new CultureInfo("pl-PL");
        Game.Get<WebServices>("WebServices").AddScore(10, 12.5, 1, "NORMAL", "WAVES");
        Game.Run("wait 0.1", "press _GM SwitchList", "wait 0.1");
        Assert.Contains("timeLab: \"0:12:50\"", Game.Show());
    }

    [Fact]
    public void WithTheServiceDownScoresIsOfflineAndGameOverStillShows()
    {
        ToScores();
        // Stopping the server here is separate from Dispose, which calls Stop again.
        server.Stop();
        Game.Run("press _GM SwitchList", "wait 0.1");
        Assert.Contains("offlineLab: \"offline\"", Game.Show());
        // A restart with the server still down checks that the scores scene settles on offline and
        // does not stay on loading.
        Game.Start("Bob", scoresUrl: url);
        Game.Run("tap 1 1", "wait 1", "press _GM OpenScoresScene", "wait 1");
        var screen = Game.Show();
        Assert.Contains("offlineLab: \"offline\"", screen);
        Assert.DoesNotContain("loadingLab", screen);
        Game.Run("press _GM BackToMenu", "wait 1", "press _GM PlayGameClick 0", "wait 75");
        screen = Game.Show();
        Assert.Contains("GameOverHUD/scoreVal: \"0\"", screen);
        // With no service, the panel still shows the player's score of 0 but no week's best.
        Assert.DoesNotContain("bestVal", screen);
    }
}

public class MyListTests
{
    [Fact]
    public void TheListSwitchReachesThePlayersOwnListAndComesBack()
    {
        // No score server is started here, yet the My list still shows the player's own score.
        Game.Play(0);
        Shooting.Kill(1);
        Game.Run("wait 60");
        var score = Game.Get<BirdsManager>("BirdsManager").score;
        Game.Run("press _GM BackToMenu", "wait 1", "press _GM OpenScoresScene", "wait 1");
        // Three presses reach the My list. A fourth brings back Last 7 days.
        Game.Run("press _GM SwitchList", "wait 0.1", "press _GM SwitchList", "wait 0.1", "press _GM SwitchList", "wait 0.1");
        var screen = Game.Show();
        Assert.Contains("listLab: \"My\"", screen);
        Assert.DoesNotContain("loadingLab", screen);
        Assert.Contains("ScoreRow(Clone)/nickLab: \"Bob\"", screen);
        Assert.Contains("ScoreRow(Clone)/scoreLab: \"" + score + "\"", screen);
        Game.Run("press _GM SwitchList", "wait 0.1");
        Assert.Contains("listLab: \"Last 7 days\"", Game.Show());
    }
}
