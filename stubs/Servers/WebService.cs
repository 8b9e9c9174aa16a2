// Stand-in for the game's web service (CommonService/*.ashx, called by src/HttpMgr's clients, Http*.cs and
// ProHttp*.cs): answers a signed GET with {"Description": …, "result": n} in GB2312. result 0 is done,
// 1 is a wrong sign, 2 Scores that are not JSON. It keeps the nicknames, game data and scores in memory
// and works the rank and top lists out from them. Each name's sign is the MD5 of its fields in the order
// that name's caller signs them, then the private key.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Threading;
using System.Web;

public class WebService : IDisposable
{
    static readonly Dictionary<string, string[]> Signed = new Dictionary<string, string[]>
    {
        ["GetUserNickNames"] = new[] { "BossID", "Count", "GameID" },
        ["SetUserNickName"] = new[] { "Account", "BossID", "GameID", "NickName" },
        ["LoadGameData"] = new[] { "Account", "BossID", "GameID" },
        ["SaveGameData"] = new[] { "Account", "BossID", "GameData", "GameID", "NickName" },
        ["SaveScore"] = new[] { "BossID", "GameID", "NickName", "Score", "Type", "Scores" },
        ["SaveScores"] = new[] { "Account", "BossID", "GameID", "NickName", "Score", "Scores", "Type" },
        ["GetRank"] = new[] { "Account", "BossID", "GameID", "Type" },
        ["GetToplistByTypes"] = new[] { "BossID", "GameID", "Num", "Type" },
    };

    static readonly string[] Firsts = { "快乐的", "勇敢的", "聪明的", "安静的", "可爱的", "忙碌的" };
    static readonly string[] Lasts = { "煎饼", "油条", "香肠", "生菜", "里脊", "蛋糕" };

    class Entry
    {
        public string Account { get; set; }
        public string NickName { get; set; }
        public int Score { get; set; }
    }

    /// <summary>Account → nickname.</summary>
    public readonly Dictionary<string, string> Names = new Dictionary<string, string>();
    /// <summary>Account → saved game data.</summary>
    public readonly Dictionary<string, string> GameData = new Dictionary<string, string>();
    /// <summary>Score type → account → its entry.</summary>
    readonly Dictionary<string, Dictionary<string, Entry>> _scores = new Dictionary<string, Dictionary<string, Entry>>();

    readonly string _key;
    readonly HttpListener _listener = new HttpListener();
    readonly Random _random = new Random();
    readonly JsonSerializerOptions _json = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

    /// <summary>Serves url + "CommonService/" (url ends in '/') until disposed.</summary>
    public WebService(string url, string privateKey)
    {
        Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        _key = privateKey;
        _listener.Prefixes.Add(url + "CommonService/");
        _listener.Start();
        new Thread(Serve) { IsBackground = true }.Start();
        Console.WriteLine("web service: listening on " + url + "CommonService/");
    }

    public void Dispose()
    {
        _listener.Close();
    }

    void Serve()
    {
        while (true)
        {
            HttpListenerContext context;
            try
            {
                context = _listener.GetContext();
            }
            catch (Exception)
            {
                return;
            }
            string name = context.Request.Url.Segments.Last().Replace(".ashx", "");
            if (!Signed.ContainsKey(name))
            {
                context.Response.StatusCode = 404;
                context.Response.Close();
                continue;
            }
            NameValueCollection q = HttpUtility.ParseQueryString(context.Request.Url.Query);
            object description;
            int result = 0;
            lock (this)
            {
                if (Sign(string.Concat(Signed[name].Select(f => q[f])) + _key) != q["sign"])
                {
                    description = "sign error";
                    result = 1;
                }
                else
                {
                    try
                    {
                        description = Answer(name, q);
                    }
                    catch (JsonException)
                    {
                        description = "Scores error";
                        result = 2;
                    }
                }
            }
            string text = description as string ?? JsonSerializer.Serialize(description, _json);
            byte[] body = Encoding.GetEncoding("GB2312").GetBytes(
                JsonSerializer.Serialize(new { Description = text, result }, _json));
            try
            {
                context.Response.ContentType = "text/plain; charset=gb2312";
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
            catch (Exception)
            {
                // the client hung up before its answer; the service goes on
            }
        }
    }

    object Answer(string name, NameValueCollection q)
    {
        string account = q["Account"];
        switch (name)
        {
            case "GetUserNickNames":
                List<string> free = new List<string>();
                while (free.Count < int.Parse(q["Count"]))
                {
                    string nick = Firsts[_random.Next(Firsts.Length)] + Lasts[_random.Next(Lasts.Length)] + _random.Next(1000);
                    if (!free.Contains(nick) && !Names.ContainsValue(nick))
                    {
                        free.Add(nick);
                    }
                }
                return free;
            case "SetUserNickName":
                Names[account] = q["NickName"];
                return q["NickName"];
            case "LoadGameData":
                return GameData.TryGetValue(account, out string data) ? data : "";
            case "SaveGameData":
                GameData[account] = q["GameData"];
                return new[] { q["NickName"], q["GameData"] };
            case "SaveScore":
            case "SaveScores":
                JsonDocument.Parse(q["Scores"]).Dispose(); // Scores is JSON; anything else is refused
                foreach (string type in q["Type"].Split('|'))
                {
                    if (!_scores.ContainsKey(type))
                    {
                        _scores[type] = new Dictionary<string, Entry>();
                    }
                    _scores[type][account] = new Entry { Account = account, NickName = q["NickName"], Score = int.Parse(q["Score"]) };
                }
                return new[] { q["NickName"], q["Score"] };
            case "GetRank":
                Dictionary<string, Entry> ofType = _scores.GetValueOrDefault(q["Type"]);
                if (ofType == null || !ofType.ContainsKey(account))
                {
                    return "0";
                }
                return (1 + ofType.Values.Count(e => e.Score > ofType[account].Score)).ToString();
            default: // GetToplistByTypes
                return q["Type"].Split('|').ToDictionary(type => type,
                    type => _scores.GetValueOrDefault(type, new Dictionary<string, Entry>()).Values
                        .OrderByDescending(e => e.Score).Take(int.Parse(q["Num"])).ToList());
        }
    }

    static string Sign(string text)
    {
        return Convert.ToHexStringLower(MD5.HashData(Encoding.UTF8.GetBytes(text)));
    }
}
