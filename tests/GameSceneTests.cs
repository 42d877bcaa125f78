/*
 * The Game scene's modes, pause, end of wave, game over, share and scenery,
 * typed as a player would.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Every test begins through Game.Start, which points GAME_DATA at a new temporary folder;
/// Game.Play(mode) ends 11.5 seconds (1 + 10.5) after the mode button, past the dog's intro.
/// </summary>
public class GameSceneTests
{
    [Fact]
    public void WavesStartWithTheDogsIntroAndATapKillsABird()
    {
        Game.ToMenu();
        // The mode button is pressed by hand so the intro can be seen: 6 seconds in, the dog shows
        // and no bird flies; 5.5 seconds later, at the same 11.5 seconds Game.Play waits, wave 1
        // is announced.
        Game.Run("press _GM PlayGameClick 0", "wait 1", "wait 5");
        Assert.Contains("Dog: sprite Dog", Game.Show());
        Assert.Empty(Game.Birds());
        Game.Run("wait 5.5");
        Assert.Contains("waveLab: \"Wave 1\"", Game.Show());
        Assert.Contains("anim atack", Game.Show());
        Shooting.Kill(1);
        var screen = Game.Show();
        // One kill out of wave 1's four birds; the score is only pinned to one of five values,
        // from 100 to 300 in steps of 50.
        Assert.Contains("rightLab: \"1 / 4\"", screen);
        Assert.Matches("center1Lab: \"(100|150|200|250|300)\"", screen);
        Assert.Contains("anim Hit", screen);
        Assert.Contains("pistolShotEfect(Clone)", screen);
    }

    [Fact]
    public void BirdsInOneTapGiveTheBonus()
    {
        // Mode 2 stores TIME_FOR_BIRDS, as the menu test shows for the same button.
        Game.Play(2);
        var bm = Game.Get<BirdsManager>("BirdsManager");
        foreach (var n in new[] { 2, 3 })
        {
            Game.Run("wait 2");
            var birds = Engine.Objects.Select(o => o.GetComponent<Bird>()).Where(b => b != null && !b.isHit).ToList();
            Assert.True(birds.Count >= n);
            // IndexOf gives each bird's place in the list, so the first n go to the origin, where
            // the centre tap at 640 360 is expected to hit, and the rest go to x 6, out of reach.
            foreach (var b in birds) b.transform.position = new Vector3(birds.IndexOf(b) < n ? 0 : 6, 0, 0);
            Game.Run("tap 640 360");
        }
        // One double and one triple: 2 + 3 birds make the 5 kills.
        Assert.Equal(1, bm.bonus2);
        Assert.Equal(1, bm.bonus3);
        Assert.Contains("bonusHit3(Clone): \"TRIPLE HIT\"", Game.Show());
        Assert.Equal(5, bm.killedBirds);
    }

    [Fact]
    public void ADoubleHitAtTheWavesEndStartsNoBirdBeyondItsCount()
    {
        Game.Play(0);
        var bm = Game.Get<BirdsManager>("BirdsManager");
        // Steps of 0.1 seconds, at most 600 (60 seconds), until all but one of the wave's birds
        // have started.
        for (int i = 0; i < 600 && bm.birdStarted < bm.birdCount - 1; i++) Game.Run("wait 0.1");
        foreach (var b in Engine.Objects.Select(o => o.GetComponent<Bird>()).Where(b => b != null && !b.isHit)) b.transform.position = new Vector3(0, 0, 0);
        // Every flying bird sits under this tap, so it kills two at once when only one start is
        // left; the left label must then read 10 / 10.
        Game.Run("tap 640 360", "wait 0.1");
        Assert.Equal(2, bm.killedBirds);
        Assert.Contains("leftLab: \"10 / 10\"", Game.Show());
    }

    [Fact]
    public void AWonWaveShowsItsCountsAndTheNextWavePansOnWithMoreFasterBirds()
    {
        Game.Play(0);
        var bm = Game.Get<BirdsManager>("BirdsManager");
        // Four kills win wave 1, and the 40 seconds let the end-of-wave panel come up.
        Shooting.Kill(4);
        Game.Run("wait 40");
        var screen = Game.Show();
        Assert.Contains("EndWaveHUD/hitsVal: \"" + bm.killedBirds + "\"", screen);
        Assert.Contains("EndWaveHUD/shotsVal: \"" + bm.shotsManager.shots + "\"", screen);
        // Integer division, as with 4 kills in 6 shots: 400 / 6 = 66, shown as "66%".
        Assert.Contains("EndWaveHUD/effectivenessVal: \"" + bm.killedBirds * 100 / bm.shotsManager.shots + "%\"", screen);
        Assert.Contains("anim bird", screen);
        // Taken before the next wave so the dog's move can be measured.
        var dogX = Game.Get<Dog>("Dog").transform.position.x;

        Assert.Contains("android: com.hatred.regret.Ryze.oNextLevel()", Game.Say("press _GM NextWave"));
        Game.Run("wait 2.1");
        // x may read 4, or 4.0 with one more digit, so a small float error still matches.
        Assert.Matches("camera 4(\\.0\\d)?,0 size 5", Game.Show());
        // Precision 1 rounds both values to one decimal, so the dog must have moved 3 units right.
        Assert.Equal(dogX + 3, Game.Get<Dog>("Dog").transform.position.x, 1);
        Assert.Contains("waveLab: \"Wave 2\"", Game.Show());
        Game.Run("wait 1");
        // Wave 2 has 12 birds, and a second in, 3 of them are flying.
        Assert.Contains("leftLab: \"3 / 12\"", Game.Show());
        Assert.Equal(3, Game.Birds().Length);
        // 1 + 0.6 × (2 + 2.5) = 1 + 2.7 = 3.7.
        Assert.Equal(1f + 0.6f * (2 + 2.5f), Engine.Objects.Select(o => o.GetComponent<Bird>()).First(b => b != null).speed);
    }

    [Fact]
    public void AFailedWaveMakesTheDogLaughThenTheGameIsOver()
    {
        Game.Play(0);
        // With no kill, 60 seconds are enough for wave 1 to fail and the game-over screen to
        // follow.
        Game.Run("wait 60");
        var screen = Game.Show();
        Assert.Contains("anim atack,haha", screen);
        Assert.Contains("GameOverHUD/GameOverHUDTitle: \"GAME OVER\"", screen);
        Assert.Contains("SoundsManager/sc", screen);
        Assert.Contains("playing dogLaughter", screen);
    }

    [Fact]
    public void HundredBirdsEndsWhenAllAreShotAndShowsTheTime()
    {
        // Shooting.Kill gets 600 seconds of game time to reach all 100 kills.
        Game.Play(1);
        Assert.Contains("rightLab: \"0 / 100\"", Game.Show());
        Shooting.Kill(100, 600);
        Game.Run("wait 5");
        var screen = Game.Show();
        Assert.Contains("GameOverHUD/timeLab: \"Time:\"", screen);
        // This is the form GM_Game.GetTimeFormat gives: minutes, seconds and hundredths.
        Assert.Matches("GameOverHUD/scoreVal: \"\\d+:\\d\\d:\\d\\d\"", screen);
        Assert.DoesNotContain("GameOverHUD/waveLab", screen);
    }

    [Fact]
    public void TimeForBirdsCountsDownFromThirtyAndAHitAddsHalfASecond()
    {
        Game.Play(2);
        var bm = Game.Get<BirdsManager>("BirdsManager");
        Game.Run("wait 10");
        // Rounded to one decimal, timer must equal 30 minus timer2, and must lie between 18 and 20
        // after these 10 seconds.
        Assert.Equal(30 - bm.timer2, bm.timer, 1);
        Assert.InRange(bm.timer, 18, 20);
        Shooting.Kill(2);
        Game.Run("wait 0.5");
        Assert.Contains("rightLab: \"2\"", Game.Show());
        // Two hits at half a second each add 1 second to the countdown.
        Assert.Equal(30 - bm.timer2 + 1, bm.timer, 1);
        Game.Run("wait 30");
        Assert.Contains("GameOverHUD/scoreLab: \"Score:\"", Game.Show());
    }

    [Fact]
    public void PassingTimeRunsTwoMinutes()
    {
        Game.Play(3);
        // Under two minutes but at least 1:50 remains once Game.Play is done.
        Assert.Matches("center2Lab: \"1:5\\d:\\d\\d\"", Game.Show());
        // The waits bracket the end: the game is not over after 119 more seconds, but is over
        // after 124.
        Game.Run("wait 119");
        Assert.DoesNotContain("GAME OVER", Game.Show());
        Game.Run("wait 5");
        Assert.Contains("GAME OVER", Game.Show());
    }

    [Theory]
    [InlineData("key Escape")]
    [InlineData("press _GM SetPause true")]
    [InlineData("background")]
    public void PauseFreezesTheGameAndResumingGoesOn(string pause)
    {
        // Each case pauses a different way: the Escape key, SetPause, or the app going to the
        // background; all must call the Android pause hook.
        Game.Play(2);
        Game.Run("wait 1");
        Assert.Contains("android: com.hatred.regret.Ryze.oPause()", Game.Say(pause));
        var frozen = Game.Say("wait 0.5", "show");
        Assert.Contains("PauseHUD/PauseHUDTitle: \"PAUSE\"", frozen);
        // The whole dump taken 2 seconds later must match to the character.
        Assert.Equal(frozen, Game.Say("wait 2", "show"));
        // Escape resumes; two dumps half a second apart must then differ.
        Game.Run("key Escape", "wait 0.5");
        var screen = Game.Show();
        Assert.DoesNotContain("PauseHUD", screen);
        Assert.NotEqual(screen, Game.Say("wait 0.5", "show"));
    }

    [Fact]
    public void GameOverSumsUpSavesTheScoreAndOffersAgainAndMenu()
    {
        Game.Play(0);
        Shooting.Kill(1);
        // Wave 1 needs four kills, so one kill and 60 seconds end the game at wave 1.
        Game.Run("wait 60");
        var screen = Game.Show();
        var bm = Game.Get<BirdsManager>("BirdsManager");
        Assert.Contains("waveVal: \"1\"", screen);
        Assert.Contains("scoreVal: \"" + bm.score + "\"", screen);
        // One kill in integer percent: in 3 shots it gives 100 / 3 = 33%.
        Assert.Contains("effectivenessVal: \"" + 100 / bm.shotsManager.allShots + "%\"", screen);
        Assert.Contains("difficultVal: \"Normal\"", screen);
        Assert.DoesNotContain("bonus2Val", screen);
        // The score is saved as value1 in Scores.json, in the folder Game.Start made.
        Assert.Contains("\"value1\":" + bm.score + ",", File.ReadAllText(Path.Combine(Game.Data, "Scores.json")));
        // The stored total play time for this one game must fall between 40 and 70 seconds.
        Assert.InRange(GamePrefs.GetAllGameTime(), 40, 70);

        Assert.Contains("android: com.hatred.regret.Ryze.oPlayAgain()", Game.Say("press _GM PlayAgain"));
        Game.Run("wait 1");
        Assert.Contains("rightLab: \"0 / 4\"", Game.Show());
        Assert.Contains("android: com.hatred.regret.Ryze.oHomeScreen()", Game.Say("press _GM BackToMenu"));
        Assert.Contains("scene Menu", Game.Say("wait 1", "show"));
    }

    [Fact]
    public void ShareWritesAScreenshotCallsAndroidAndBringsThePausePanelBack()
    {
        Game.Play(3);
        Game.Run("key Escape", "wait 1");
        // The pause panel is gone right after Share is pressed and is back 0.1 seconds later, when
        // exactly one IMD-*.png is in the data folder.
        var said = Game.Say("press _GM Share");
        Assert.DoesNotContain("PauseHUD", Game.Show());
        said += Game.Say("wait 0.1");
        Assert.Single(Directory.GetFiles(Game.Data, "IMD-*.png"));
        Assert.Contains("android: android.content.Intent.ACTION_SEND()", said);
        Assert.Matches("android: android.net.Uri.parse\\(file://.*IMD-.*\\.png\\)", said);
        Assert.Contains("android: android.content.Intent.setType(image/png)", said);
        Assert.Contains("android: com.unity3d.player.UnityPlayer.currentActivity.startActivity(android.content.Intent)", said);
        Assert.Contains("PauseHUD/PauseHUDTitle", Game.Show());
    }

    [Theory]
    [InlineData(1, "camera 0,1 size 6")]
    [InlineData(2, "camera 0,2 size 7")]
    public void TheScreenSizeSetsTheCamerasSizeAndHeight(int clicks, string camera)
    {
        Game.ToMenu();
        // Each press is expected to add one to the camera's y and to its size, counting from the
        // size 5 seen in wave 2 above.
        for (int i = 0; i < clicks; i++) Game.Run("press _GM ScreenSizeSwitch");
        Game.Run("press _GM PlayGameClick 0", "wait 1");
        Assert.Contains(camera, Game.Show());
    }

    [Fact]
    public void TheSceneryMovesWithTheGame()
    {
        Game.Play(0);
        var screen = Game.Show();
        Assert.Contains("Trees/tree", screen);
        Assert.Contains("(Clone)/leaf", screen);
        Assert.DoesNotContain("ActorLayer/Duck", screen);
        Assert.Contains("DamageActor/skin: sprite damage3", screen);
        // The actor's screen position is taken from the dump so the taps land on it.
        var at = System.Text.RegularExpressions.Regex.Match(screen, "DamageActor: sprite DamageActor at (\\d+ \\d+)").Groups[1].Value;
        Game.Run("tap " + at, "tap " + at, "tap " + at);
        // Three taps take the skin from damage3 to damage2; the hit effect is gone within a
        // second, and no pistol shot effect shows.
        Assert.Contains("DamageActor/skin: sprite damage2", Game.Show());
        Assert.Contains("hitEfect(Clone)", Game.Show());
        Assert.DoesNotContain("hitEfect(Clone)", Game.Say("wait 1", "show"));
        Assert.DoesNotContain("pistolShotEfect(Clone)", Game.Show());

        var cloud = Game.Get<Cloud>("cloud0").transform;
        var x = cloud.position.x;
        Game.Run("wait 1");
        // Clouds drift left, and one moved to x -20 reappears beyond x 8 within 0.1 seconds.
        Assert.True(cloud.position.x < x);
        cloud.position = new Vector3(-20, cloud.position.y, 0);
        Game.Run("wait 0.1");
        Assert.True(cloud.position.x > 8);

        var camera = Camera.main.transform;
        var parallax = Game.Get<Transform>("Parallax");
        // Thirty one-unit steps move the camera 30 units, and the parallax is expected at 15, half
        // of that.
        for (int i = 0; i < 30; i++)
        {
            camera.position += new Vector3(1, 0, 0);
            Game.Run("wait 0.1");
        }
        Assert.Equal(15, parallax.position.x, 1);
        var tiles = Engine.Objects.Where(o => o.name == "tile(Clone)").Select(o => o.transform.position.x).ToList();
        // The tiles must reach past 38.9 and none may lie below 14, that is 8.9 ahead of and 16
        // behind the 30 the camera travelled.
        Assert.True(tiles.Max() > 30 + 8.9f);
        Assert.True(tiles.Min() > 30 - 16);
    }

    [Fact]
    public void TheDuckFliesUpAndAway()
    {
        Game.ToMenu();
        // Only half a second in, since the duck leaves during the intro: it must rise over 1 unit
        // in a second and be gone 8 seconds later.
        Game.Run("press _GM PlayGameClick 0", "wait 0.5");
        var duck = Game.Get<Duck>("Duck").transform;
        var y = duck.position.y;
        Game.Run("wait 1");
        Assert.True(duck.position.y > y + 1);
        Assert.DoesNotContain("ActorLayer/Duck", Game.Say("wait 8", "show"));
    }
}
