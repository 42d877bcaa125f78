/*
 * Runs the game the way a player does: a fresh data folder, the player's scenes and its typed
 * commands. The engine is static, so the tests run one at a time.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Game
{
    public static StringWriter Output;
    public static string Data;

    /// <summary> Starts at scene Start; a nickname skips SetNick. Without a scores service the game
    /// is pointed at a loopback port where none listens, never at the address the code names </summary>
    public static void Start(string nick = null, string data = null, string culture = "en-US", string scoresUrl = null)
    {
        Environment.SetEnvironmentVariable("SCORES_URL", scoresUrl ?? "http://127.0.0.1:9/Services/Score.asmx/");
        Data = data ?? Directory.CreateTempSubdirectory("game").FullName;
        Environment.SetEnvironmentVariable("GAME_DATA", Data);
        Environment.SetEnvironmentVariable("GAME_SEED", "3");
        CultureInfo.CurrentCulture = new CultureInfo(culture);
        Output = new StringWriter();
        Engine.Out = Output;
        Player.Start();
        if (nick != null) GamePrefs.SetNickName(nick);
    }

    /// <summary> Starts with a nickname and goes on to Menu </summary>
    public static void ToMenu(string nick = "Bob")
    {
        Start(nick);
        Run("tap 10 10", "wait 1");
    }

    /// <summary> From the menu into a game of mode N, past the dog's intro </summary>
    public static void Play(int mode)
    {
        ToMenu();
        Run("press _GM PlayGameClick " + mode, "wait 1", "wait 10.5");
    }

    public static void Run(params string[] commands)
    {
        foreach (var c in commands) Player.Command(c);
    }

    /// <summary> What the commands printed </summary>
    public static string Say(params string[] commands)
    {
        Output.GetStringBuilder().Clear();
        Run(commands);
        return Output.ToString();
    }

    public static string Show()
    {
        return Say("show");
    }

    public static T Get<T>(string name)
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    /// <summary> The screen positions that show gives the birds still flying </summary>
    public static string[] Birds()
    {
        return Show().Split('\n').Where(l => l.Contains("/bird") && !l.Contains("anim Hit"))
            .Select(l => l.Substring(l.IndexOf(" at ") + 4).Split(' ')).Where(p => p.Length >= 2)
            .Select(p => p[0] + " " + p[1].Trim()).ToArray();
    }
}

static class Shooting
{
    /// <summary> Taps the birds on screen until the HUD's kills reach the count or time runs out </summary>
    public static void Kill(int count, float seconds = 120)
    {
        var bm = Game.Get<BirdsManager>("BirdsManager");
        for (float t = 0; t < seconds && bm.allKilledBirds < count; t += 0.1f)
        {
            foreach (var at in Game.Birds())
            {
                var xy = Array.ConvertAll(at.Split(' '), float.Parse);
                if (xy[0] > 0 && xy[0] < 1280 && xy[1] > 0 && xy[1] < 720 && bm.allKilledBirds < count)
                {
                    Game.Run("tap " + at);
                }
            }
            Game.Run("wait 0.1");
        }
    }
}
