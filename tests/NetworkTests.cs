using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Newtonsoft.Json.Linq;
using ty;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Matching through the real relay (stubs/Servers, started in this process) on loopback: this test's
/// world is one player, an example process the other. Game time runs only while a world runs frames,
/// so the two worlds are stepped side by side in small real-time steps.
/// </summary>
public class NetworkTests : GameTest
{
    static readonly object RelayLock = new object();
    static bool _relayStarted;

    const string Coop = "click UI_MainMenu/Btn/main/TwoPlayHeZuoButton";

    Other _other;

    public NetworkTests()
    {
        lock (RelayLock)
        {
            if (!_relayStarted)
            {
                JObject settings = JObject.Parse(File.ReadAllText(Path.Combine(Host.AssetsPath, "StreamingAssets", "ServerSettings.json")));
                new Relay().Start((string)settings["relayHost"], (int)settings["relayPort"]);
                _relayStarted = true;
            }
        }
    }

    public override void Dispose()
    {
        tyInterface.getMe().outRoom();
        if (_other != null)
        {
            _other.Dispose();
        }
        base.Dispose();
    }

    /// <summary>The other player: an example process with its own save, driven by commands.</summary>
    class Other : IDisposable
    {
        readonly Process _process;
        readonly StringBuilder _output = new StringBuilder();
        readonly string _data = Path.Combine(Path.GetTempPath(), "pancake-" + Guid.NewGuid().ToString("N"));

        public Other()
        {
            ProcessStartInfo info = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Example.dll"))
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                UseShellExecute = false,
            };
            info.Environment["PANCAKE_DATA"] = _data;
            _process = Process.Start(info);
            _process.OutputDataReceived += (s, e) => { lock (_output) { _output.AppendLine(e.Data); } };
            _process.BeginOutputReadLine();
        }

        public string Output
        {
            get { lock (_output) { return _output.ToString(); } }
        }

        /// <summary>
        /// The output from a position on, once it matches the pattern (its lines arrive a little after
        /// they are printed).
        /// </summary>
        public string WaitFor(string pattern, int from = 0)
        {
            DateTime end = DateTime.Now.AddSeconds(30);
            while (!Regex.IsMatch(Output.Substring(from), pattern) && DateTime.Now < end)
            {
                Thread.Sleep(50);
            }
            return Output.Substring(from);
        }

        public void Send(string command)
        {
            _process.StandardInput.WriteLine(command);
            _process.StandardInput.Flush();
        }

        public void Quit()
        {
            Send("quit");
            _process.WaitForExit();
        }

        public void Dispose()
        {
            if (!_process.HasExited)
            {
                _process.Kill();
            }
            _process.WaitForExit();
            if (Directory.Exists(_data))
            {
                Directory.Delete(_data, true);
            }
        }

        public bool HasExited
        {
            get { return _process.HasExited; }
        }
    }

    /// <summary>
    /// Runs this world (and the other's, when it is still running) in 0.1 s steps until done or the game
    /// time is up.
    /// </summary>
    bool Step(float seconds, Func<bool> done)
    {
        for (float t = 0; t < seconds; t += 0.1f)
        {
            if (_other != null && !_other.HasExited)
            {
                _other.Send("wait 0.1");
            }
            Run("wait 0.1");
            Thread.Sleep(20);
            if (done())
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>Both players at the menu.</summary>
    void BothAtTheMenu()
    {
        _other = new Other();
        _other.Send("wait 1.5");
        Start();
        Run("wait 1.5");
        Assert.Contains("{\"version\": 2}", _other.WaitFor("\\{\"version\": 2\\}"));
    }

    static string Scene()
    {
        return SceneManager.GetActiveScene().name;
    }

    /// <summary>Both press co-op and play until both have reached TwoHeZuoFight.</summary>
    void MatchBoth()
    {
        BothAtTheMenu();
        _other.Send(Coop);
        Run(Coop);
        Assert.True(Step(8, () => Scene() == "TwoHeZuoFight"));
        Step(0.5f, () => false);
    }

    [Fact]
    public void TwoPlayersMatchAndReachTheCoopSceneWithOneRosterAndOneOwner()
    {
        MatchBoth();

        // the other's view: its room, play id and owner, its roster, and its scene
        MatchCollection all = Regex.Matches(_other.WaitFor("房主"), @"进入房间 (\d+) playid (\d+) 房主 (\d+)");
        Assert.NotEmpty(all);
        Match joined = all[all.Count - 1];
        int room = int.Parse(joined.Groups[1].Value);
        int otherId = int.Parse(joined.Groups[2].Value);
        int owner = int.Parse(joined.Groups[3].Value);
        int me = tyConfig.getMeId();

        Assert.Equal(tyConfig.g_roomid, room);
        Assert.Equal(otherId, tyConfig.getOtherPlayid());
        Assert.NotEqual(me, otherId);
        Assert.Equal(tyConfig.g_ownerid, owner);
        Assert.True(owner == me || owner == otherId);
        Assert.Equal(owner == me, tyConfig.isRoomOwer());
        Assert.Equal(2, roomPlayerMgr.getMe().getPlayerCount());
        Assert.Equal(2, tyInterface.getMe().m_gameState);

        // the roster: both players, the owner on the left, the same on both sides
        Assert.True(Net_RoomData.Instance.SetDataSuccess);
        Assert.Equal(2, Net_RoomData.Instance.datas.Count);
        Assert.True(Net_RoomData.Instance.datas.ContainsKey(me));
        Assert.True(Net_RoomData.Instance.datas.ContainsKey(otherId));
        Assert.Equal(owner, Net_RoomData.Instance.GetLeft().playerid);
        string shown = _other.WaitFor("e_basemsg_PiPeiData[^【]*playerid:[^【]*playerid:");
        shown = shown.Substring(shown.LastIndexOf("e_basemsg_PiPeiData"));
        foreach (Net_RoomData.Data data in Net_RoomData.Instance.datas.Values)
        {
            Assert.Contains(data.ToString().Trim(), shown);
        }

        // the other has left the menu for the co-op scene too
        Assert.True(UI_PiPei.getMe() == null);
        int mark = _other.Output.Length;
        _other.Send("show");
        string screen = _other.WaitFor("Net_RoomData", mark);
        Assert.Contains("Net_RoomData", screen);
        Assert.DoesNotContain("UI_MainMenu", screen);
        Assert.DoesNotContain("UI_PiPei", screen);
    }

    [Fact]
    public void WhenTheOtherPlayerLeavesTheCoopRoundEndsWithATipWhoseOkGoesToTheMenu()
    {
        MatchBoth();
        _other.Quit();
        Assert.True(Step(5, () => roomPlayerMgr.getMe().getPlayerCount() == 1));
        Assert.Equal(FightState.PlayerOut, CommonFightManager.Instance.FightState);
        Assert.Contains("Text: 对方退出游戏，点确定回游戏首页!", Run("wait 0.6", "show"));

        Run("click UI_NetTips/OkBtn", "wait 0.1");
        Assert.Equal("MainMenu", Scene());
        Assert.Equal(0, tyInterface.getMe().m_gameState);
        Assert.Equal(0, tyConfig.g_ty_playid);
    }

    [Fact]
    public void AloneTheSearchRestartsAndQuitLeavesTheRoomSoTheNextPlayerIsNotMatched()
    {
        BothAtTheMenu();
        Run(Coop);
        Assert.True(Step(1, () => tyConfig.g_ty_playid != 0));
        int room = tyConfig.g_roomid;
        Assert.True(tyConfig.isRoomOwer());
        Assert.Equal(1, tyInterface.getMe().m_gameState);
        Assert.Null(Host.FindActive("UI_PiPei/ok_btn"));

        // no match in 8 s: a new search in a new room
        Assert.True(Step(9, () => tyConfig.g_roomid != room && tyConfig.g_ty_playid != 0));
        Assert.NotNull(Host.FindActive("UI_PiPei/ok_btn"));

        // quit before a match: out of the room, so the next player waits alone
        Run("click UI_PiPei/ok_btn");
        Assert.Null(Host.FindActive("UI_PiPei"));
        Assert.Equal(0, tyInterface.getMe().m_gameState);
        Assert.Equal(0, tyConfig.g_ty_playid);
        _other.Send(Coop);
        Assert.False(Step(3, () => _other.Output.Contains("玩家进入房间")));
        Assert.Contains("进入房间", _other.WaitFor("进入房间"));
        Assert.Equal("MainMenu", Scene());
        Assert.Equal(0, tyConfig.g_ty_playid);
    }

    [Fact]
    public void BitMessagesReadBackWhatWasWrittenInOrder()
    {
        NetOutgoingMessage msg = NetBuffMgr.getMe().CreateMessage();
        msg.Write(2001);
        msg.Write("小摊主");
        msg.Write(-7);
        msg.Write(true);
        msg.Write(1.5f);
        msg.Write("");
        msg.Write(false);
        byte[] data = msg.Data;

        NetIncomingMessage read = new NetIncomingMessage(data, 0, data.Length);
        Assert.Equal(2001, read.ReadInt32());
        Assert.Equal("小摊主", read.ReadString());
        Assert.Equal(-7, read.ReadInt32());
        Assert.True(read.ReadBoolean());
        Assert.Equal(1.5f, read.ReadFloat());
        Assert.Equal("", read.ReadString());
        Assert.False(read.ReadBoolean());
    }

    [Fact]
    public void OutOfARoomThereIsNoOwnerAndOutRoomDoesNothing()
    {
        Start();
        Run("wait 1.5");
        tyInterface.getMe().outRoom();
        Assert.Equal(0, tyInterface.getMe().m_gameState);
        Assert.False(tyConfig.isRoomOwer());
        Assert.False(tyConfig.RoomIsCry());
        Assert.Equal(0, roomPlayerMgr.getMe().getPlayerCount());
    }
}
