/*
 * Stand-in for the game's scores web service (an ASMX service that cannot be had here): a console
 * program on 127.0.0.1 with the port from its arguments, keeping users and scores in memory. It
 * takes the form POSTs of WebServices (CreateUser, ChangeUserNick, AddScore, GetScoresList) and
 * answers each with a string, as an ASMX service does.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Web;
using System.Xml.Linq;

public class ScoreServer
{
    class User
    {
        public string nick;
        public string language;
    }

    class Score
    {
        public double[] values;
        public string difficult, gameMode, group1, group2, group3, userKey;
        public DateTime created;
    }

    readonly HttpListener listener = new HttpListener();
    readonly Dictionary<string, User> users = new Dictionary<string, User>();
    readonly List<Score> scores = new List<Score>();

    public static void Main(string[] args)
    {
        var port = args.Length > 0 ? int.Parse(args[0]) : 5080;
        new ScoreServer(port).Start();
        Console.WriteLine("scores service on http://127.0.0.1:" + port + "/Services/Score.asmx/");
        Thread.Sleep(Timeout.Infinite);
    }

    public ScoreServer(int port)
    {
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
    }

    public void Start()
    {
        listener.Start();
        new Thread(Serve) { IsBackground = true }.Start();
    }

    public void Stop()
    {
        listener.Close();
    }

    void Serve()
    {
        while (listener.IsListening)
        {
            HttpListenerContext context;
            try
            {
                context = listener.GetContext();
            }
            catch (Exception)
            {
                return;
            }
            string body;
            using (var reader = new StreamReader(context.Request.InputStream))
            {
                body = reader.ReadToEnd();
            }
            var form = HttpUtility.ParseQueryString(body);
            string answer;
            lock (users)
            {
                answer = Answer(context.Request.Url.Segments.Last(), form);
            }
            context.Response.StatusCode = answer == null ? 404 : 200;
            var xml = answer == null ? "" : "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n"
                + new XElement(XName.Get("string", "http://tempuri.org/"), answer);
            var bytes = Encoding.UTF8.GetBytes(xml);
            context.Response.ContentType = "text/xml; charset=utf-8";
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }
    }

    string Answer(string method, NameValueCollection form)
    {
        switch (method)
        {
            case "CreateUser":
                var key = Guid.NewGuid().ToString("N");
                users[key] = new User { nick = form["nick"], language = form["language"] };
                return key;
            case "ChangeUserNick":
                if (!users.ContainsKey(form["userKey"] ?? "")) return "false";
                users[form["userKey"]].nick = form["nick"];
                return "true";
            case "AddScore":
                if (!users.ContainsKey(form["userKey"] ?? "")) return "false";
                scores.Add(new Score
                {
                    values = new[] { Number(form["value1"]), Number(form["value2"]), Number(form["value3"]) },
                    difficult = form["difficult"], gameMode = form["gameMode"], userKey = form["userKey"],
                    group1 = form["group1"], group2 = form["group2"], group3 = form["group3"], created = DateTime.Now
                });
                return "true";
            case "GetScoresList":
                return List(form);
        }
        return null;
    }

    /// <summary> Numbers come with a decimal point </summary>
    static double Number(string s)
    {
        return double.Parse(s ?? "0", CultureInfo.InvariantCulture);
    }

    string List(NameValueCollection form)
    {
        int lastDays = int.Parse(form["lastDays"] ?? "0");
        IEnumerable<Score> list = scores.Where(s =>
            (string.IsNullOrEmpty(form["difficult"]) || s.difficult == form["difficult"])
            && (string.IsNullOrEmpty(form["gameMode"]) || s.gameMode == form["gameMode"])
            && (lastDays <= 0 || s.created > DateTime.Now.AddDays(-lastDays)));
        // value1 and value3 count high first, value2 (the time) low first; -1 names no value
        IOrderedEnumerable<Score> ordered = list.OrderBy(s => 0);
        foreach (var sortVal in new[] { form["sortVal1"], form["sortVal2"], form["sortVal3"] })
        {
            int k = int.Parse(sortVal ?? "-1");
            if (k < 1 || k > 3) continue;
            ordered = k == 2 ? ordered.ThenBy(s => s.values[1]) : ordered.ThenByDescending(s => s.values[k - 1]);
        }
        var top = ordered.Take(int.Parse(form["top"] ?? "100")).Select(s => new Dictionary<string, object>
        {
            { "createdDate", s.created.Ticks }, { "language", users[s.userKey].language },
            { "value1", s.values[0] }, { "value2", s.values[1] }, { "value3", s.values[2] },
            { "difficult", s.difficult }, { "gameMode", s.gameMode },
            { "group1", s.group1 }, { "group2", s.group2 }, { "group3", s.group3 },
            { "userNick", users[s.userKey].nick }, { "myScore", s.userKey == form["userKey"] }
        });
        return JsonSerializer.Serialize(new { scores = top });
    }
}
