/*
 * Each test starts an in-process WebService from ServerSettings.json and redirects the console
 * into a StringWriter. It then starts the game and polls frames until the log, the saved
 * ProGameData or the service's records show the expected reply. Replies arrive on network threads
 * and wait in HttpMgr.m_threadqueue until a frame handles them, which is why frames alternate with
 * real sleeps. Dispose stops the service and gives back the console.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Threading;
using UnityEngine;
using Xunit;

/// <summary>
/// The web services against the CommonService stand-in, run in-process at the address ServerSettings.json names.
/// </summary>
public class WebTests : GameTest
{
    WebService service;
    readonly StringWriter log = new StringWriter();
    /// <summary>
    /// Kept so Dispose can undo the redirection.
    /// </summary>
    readonly TextWriter console = Console.Out;

    void Serve(string key = null)
    {
        JsonElement settings = JsonDocument.Parse(File.ReadAllText(Path.Combine(Host.AssetsPath, "StreamingAssets", "ServerSettings.json"))).RootElement;
        service = new WebService(settings.GetProperty("syralin_url").GetString(), key ?? settings.GetProperty("privateKey").GetString());
        // Everything the game writes to the console then lands in log, where the tests look for
        // replies.
        Console.SetOut(log);
    }

    /// <summary>Runs frames until done holds: replies come in the network's time, not the frames'.</summary>
    void RunUntil(Func<bool> done)
    {
        // At most 500 rounds, each a 0.02 s frame and a 10 ms real sleep, so at least five seconds
        // of real time before the assertion fails.
        for (int i = 0; i < 500 && !done(); i++)
        {
            Run("wait 0.02");
            Thread.Sleep(10);
        }
        Assert.True(done());
    }

    ProGameData Saved()
    {
        // Read from disk on every call, so polling sees the save as soon as the game writes it.
        return DataMgr.getMe().LoadJson<ProGameData>("本地数据", "ProGameData.json");
    }

    [Fact]
    public void LoginWithoutANameSavesOneTheServiceGave()
    {
        Serve();
        Start();
        RunUntil(() => Saved().NickName != null);
        // With no saved name, login asks the service, which records the name it gave under the
        // account "player".
        Assert.Equal(service.Names["player"], Saved().NickName);
        Assert.Equal(Saved().NickName, GlobalData.Instance.ProGameData.NickName);
    }

    [Fact]
    public void LoginWithASavedNameAsksForNone()
    {
        Directory.CreateDirectory(Path.Combine(DataPath, "本地数据"));
        File.WriteAllText(Path.Combine(DataPath, "本地数据", "ProGameData.json"), "{\"NickName\":\"x\"}");
        Serve();
        Start();
        Run("wait 1.5");
        // The sleep gives any request time to reach the service, and the next frame handles
        // replies; an empty Names shows none was sent.
        Thread.Sleep(200);
        Run("wait 0.1");
        Assert.Empty(service.Names);
        Assert.Equal("x", Saved().NickName);
    }

    [Fact]
    public void AWrongSignIsRefusedAndHandledOnTheMainThreadAsAnError()
    {
        Serve("another-key");
        Start();
        HttpMgr http = Singleton<HttpMgr>.getMe();
        // Locked because network threads fill the queue while this test reads it.
        Func<bool> refused = () => { lock (http.m_threadqueue) { return http.m_threadqueue.Any(d => d.str.Contains("sign error")); } };
        Assert.True(SpinWait.SpinUntil(refused, 5000)); // the refusal waits in the queue for a frame
        // A refusal sits in the queue until a frame runs, so nothing is logged yet.
        Assert.DoesNotContain("获取名字错误", log.ToString());
        Run("wait 0.1");
        Assert.Contains("[Error] 获取名字错误：{\"Description\":\"sign error\",\"result\":1}", log.ToString());
        Assert.True(SpinWait.SpinUntil(refused, 5000)); // the retry, refused again
        // three retries, then no more
        Func<int> errors = () => log.ToString().Split("获取名字错误").Length - 1;
        RunUntil(() => errors() == 4);
        Thread.Sleep(300);
        Run("wait 0.5");
        // After more time and frames the count is still 4, so no fifth request was made.
        Assert.Equal(4, errors());
        Assert.Null(GlobalData.Instance.ProGameData.NickName);
    }

    [Fact]
    public void ASavedScoreIsWhatTheRankAndTheTopListShow()
    {
        Serve();
        Start();
        Run("wait 1.5");
        RunUntil(() => Saved().NickName != null);
        IapMgr.getMe().userId = "other";
        // userId picks the account, so the scores go in as "other" with 50 and then "player" with
        // 30.
        HttpSetScores.getMe().SetScores("油条", 50);
        RunUntil(() => log.ToString().Contains("[\"油条\",\"50\"]"));
        IapMgr.getMe().userId = "player";
        HttpSetScores.getMe().SetScores("煎饼", 30);
        RunUntil(() => log.ToString().Contains("[\"煎饼\",\"30\"]"));
        HttpSetScore.getMe().SetScore("煎饼", 40); // its Scores are JSON
        RunUntil(() => log.ToString().Contains("[\"煎饼\",\"40\"]"));
        HttpGetRank.getMe().GetRank();
        // The player ranks 2 because 30 is below 50.
        RunUntil(() => log.ToString().Split(Environment.NewLine).Contains("2"));
        HttpGetScoreList.getMe().GetTopList(2);
        string other = "{\"Account\":\"other\",\"NickName\":\"油条\",\"Score\":50}";
        string player = "{\"Account\":\"player\",\"NickName\":\"煎饼\",\"Score\":30}";
        // The top list still shows the player at 30, so the SetScore of 40 did not change the
        // stored score; both lists are ordered 50 then 30.
        RunUntil(() => log.ToString().Contains("\"Count\":[" + other + "," + player + "],\"Winper\":[" + other + "," + player + "]"));
    }

    public override void Dispose()
    {
        service?.Dispose();
        Console.SetOut(console);
        base.Dispose();
    }
}
