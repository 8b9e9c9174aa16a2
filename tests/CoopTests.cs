using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using ty;
using UnityEngine;
using Xunit;

/// <summary>
/// The co-op round (scene TwoHeZuoFight, level 2001: 100 silver each, target 300). Through the relay (in
/// this process) this world is the owner and left player, an example process the client and right
/// player; the two worlds are stepped side by side. The players start at x 0 and 1.5, below the
/// FryPancake and BakeSausage tables and above FryPlate1 and FryPlate2; ingredient tables sit 1.5 apart
/// in FoodMaterialType order, Table1 at 3, the MakeTable at 6, the left guests at -4.5 and -3.
/// </summary>
public class CoopTests : GameTest
{
    const string Up = "key W", Down = "key S", Use = "key J";
    const string Coop = "click UI_MainMenu/Btn/main/TwoPlayHeZuoButton";

    Process _other;
    readonly StringBuilder _output = new StringBuilder();
    readonly string _otherData = Path.Combine(Path.GetTempPath(), "pancake-" + Guid.NewGuid().ToString("N"));

    static Net_CooperationFightManager Fight { get { return Singleton<Net_CooperationFightManager>.Instance; } }

    public override void Dispose()
    {
        tyInterface.getMe().outRoom();
        tyConfig.g_ty_playid = tyConfig.g_ownerid = 0;
        tyConfig.g_targetplayidmap.Clear();
        if (_other != null)
        {
            if (!_other.HasExited)
            {
                _other.Kill();
            }
            _other.WaitForExit();
            if (Directory.Exists(_otherData))
            {
                Directory.Delete(_otherData, true);
            }
        }
        base.Dispose();
    }

    void Send(string command)
    {
        _other.StandardInput.WriteLine(command);
        _other.StandardInput.Flush();
    }

    /// <summary>What the other printed from a position on.</summary>
    string Said(int from = 0)
    {
        lock (_output)
        {
            return _output.ToString(from, _output.Length - from);
        }
    }

    /// <summary>The other's screen (its lines arrive a little after it prints them).</summary>
    string OtherShow()
    {
        int mark = Said().Length;
        Send("show");
        Send("end");
        for (DateTime end = DateTime.Now.AddSeconds(30); !Said(mark).Contains("unknown command: end") && DateTime.Now < end;)
        {
            Thread.Sleep(20);
        }
        return Said(mark);
    }

    /// <summary>Runs both worlds in 0.1 s steps until done or the time is up.</summary>
    bool Step(float seconds, Func<bool> done = null)
    {
        for (float t = 0; t < seconds; t += 0.1f)
        {
            Send("wait 0.1");
            Run("wait 0.1");
            Thread.Sleep(15);
            if (done != null && done())
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>Both players from the menu into the round, this one first (the owner), through the countdown.</summary>
    void StartRound()
    {
        new NetworkTests(); // the relay for the run, started once by NetworkTests
        ProcessStartInfo info = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Example.dll"))
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            UseShellExecute = false,
        };
        info.Environment["PANCAKE_DATA"] = _otherData;
        _other = Process.Start(info);
        _other.OutputDataReceived += (s, e) => { lock (_output) { _output.AppendLine(e.Data); } };
        _other.BeginOutputReadLine();
        Send("wait 1.5");
        Start();
        Run("wait 1.5");
        Assert.Contains("UI_MainMenu", OtherShow());
        Run(Coop);
        Assert.True(Step(3, () => tyConfig.g_ty_playid != 0));
        Send(Coop);
        Assert.True(Step(10, () => CommonFightManager.Instance.FightState == FightState.Fighting));
        // and the client, whose own countdown ends a little later
        Assert.True(Step(10, () => Said().Contains("消息类型：e_basemsg_TwoGame_ChangeFightState")));
        Step(0.5f);
        Assert.True(tyConfig.isRoomOwer());
        Assert.True(Fight.IsLeftPlayer());
    }

    /// <summary>
    /// The client walks, turns and presses J once the owner's copy of its player is there, facing so (the
    /// copy plays the client's sync frames back, the facing comes with its animation key).
    /// </summary>
    void ClientUses(string walk, string turn, Vector2 facing, Func<float, bool> there)
    {
        if (walk != null)
        {
            Send(walk);
        }
        Send(turn);
        Assert.True(Step(10, () => there(Fight.rightPlayer.transform.position.x) && Fight.rightPlayer.GetComponent<Net_EnterKeyRequest>().orientation == facing));
        Step(0.1f);
        Send(Use);
    }

    /// <summary>The owner's player walks to x (about 3 a second).</summary>
    void Walk(float x)
    {
        float dx = x - Fight.leftPlayer.transform.position.x;
        Run((dx > 0 ? "key D " : "key A ") + (Math.Abs(dx) / 3).ToString(System.Globalization.CultureInfo.InvariantCulture));
    }

    [Fact]
    public void TheClientBuysAnIngredientAndBothSeeTheSameSilver()
    {
        StartRound();
        Assert.Contains("Name: 我方", Run("show"));
        Assert.Contains("Name1: 我方", OtherShow());

        ClientUses(null, Up, Vector2.up, x => true);
        Assert.True(Step(10, () => Fight.RightSilver == 90));
        Step(1);
        Net_ResultFood food = (Net_ResultFood)Fight.rightPlayer.handsGoods;
        Assert.Equal(FoodMaterialType.BakeSausage, food.AllFoodMaterials.Single()._FoodMaterialType);
        string mine = Run("show"), theirs = OtherShow();
        foreach (string text in new[] { "Silver: 100", "Silver1: 90", "Current: 当前:190", "Target: 目标:300" })
        {
            Assert.Contains(text, mine);
            Assert.Contains(text, theirs);
        }
        // the client holds the same food under its player
        Assert.Matches("Net_PlayerEntityRight\\s+showGoodsPos\\s+ResultFood", theirs);

        // thrown into the Westbin (four tables right, below): the tip is the client's, the silver stays
        ClientUses("key D 2", Down, Vector2.down, x => x > 7.2f);
        Assert.True(Step(10, () => Said().Contains("e_basemsg_PlayerTips")));
        Assert.Null(Fight.rightPlayer.handsGoods);
        Assert.Equal(90, Fight.RightSilver);
        Assert.Contains("Text: 销毁成功！", OtherShow());
        Assert.DoesNotContain("销毁成功！", Run("show"));

        // six tables left, facing down, where no table is: the owner refuses, and the tip is the client's
        int mark = Said().Length;
        ClientUses("key A 3", Down, Vector2.down, x => x < -1.2f);
        Assert.True(Step(10, () => Said(mark).Contains("e_basemsg_PlayerTips")));
        Assert.Contains("Text: 请正面走到桌子前！", OtherShow());
        Assert.DoesNotContain("请正面走到桌子前！", Run("show"));

        // the ExplainTable (above) opens help on the player that asked
        ClientUses(null, Up, Vector2.up, x => true);
        Assert.True(Step(10, () => Said().Contains("e_basemsg_ExplainTable_OpenUI")));
        Assert.Contains("UI_ShuoMing", OtherShow());
        Assert.Null(UI_ShuoMing.GetMe());

        // a made dish (a pancake through the MakeTable) binned by the owner leaves its hand on the client too
        const string Dish = "Net_PlayerEntityLeft\\s+showGoodsPos\\s+ResultFood\\(Clone\\): \\[ResultFood\\]";
        Run(Up, Use);
        Walk(6);
        Run(Down, Use, Use);
        Step(0.5f);
        Assert.Matches(Dish, OtherShow());
        Walk(7.5f);
        Run(Down, Use);
        Step(0.5f);
        Assert.DoesNotMatch(Dish, OtherShow());
    }

    [Fact]
    public void ADishServedCountsInTheTeamTotalOnBothAndTimeOutGivesBothTheSameResult()
    {
        StartRound();
        Assert.True(Step(2, () => Net_GuestManager.Instance.guestsLeft.Count > 0));
        Net_Guest guest = Net_GuestManager.Instance.guestsLeft.Values.First();
        // the pancake and the other ingredients combined on Table1, fried together, made, served
        Run(Up, Use);
        Walk(3);
        Run(Down, Use);
        foreach (FoodMaterialType type in guest.Needs.Where(t => t != FoodMaterialType.FryPancake))
        {
            Walk(1.5f * (int)type);
            Run(Up, Use);
            Walk(3);
            Run(Down, Use);
        }
        Run(Use);
        Walk(0);
        Run(Down, Use);
        Step(7);
        Assert.Contains("FryPlateBubbleItem", OtherShow());
        Run(Use);
        Walk(6);
        Run(Down, Use, Use);
        // the finished dish is refused by the fry plate
        Walk(0);
        Run(Down, Use);
        Assert.NotNull(Fight.leftPlayer.handsGoods);
        Walk(guest.transform.position.x);
        Run(Up, Use);
        Assert.Equal(GuestState.HasBought, guest.State);
        int left = Fight.LeftSilver;
        Assert.True(left > 100);
        Step(1.5f);
        string client = OtherShow();
        Assert.Contains("Current: 当前:" + (left + 100), client);
        // on the client too, the plate's bubble was emptied and the served guest is gone (the others keep their needs bubbles)
        Assert.DoesNotContain("FryPlateBubbleItem", client);
        string[] lines = client.Split('\n');
        Assert.Equal(lines.Count(l => l.StartsWith("GuestNeedsBubble(")), lines.Count(l => l.StartsWith("Guest(")));

        // time out: the owner's timer ends the round on both
        Fight.SetFightTime(1);
        Assert.True(Step(10, () => UI_ShengLiOrBaiShuang.GetMe() != null));
        Step(1);
        string mine = Run("show"), theirs = OtherShow();
        foreach (string text in new[] { "Dacheng: 未完成目标!", "MuBiao: 目标银币：300", "DangQian: 当前银币：" + (left + 100) })
        {
            Assert.Contains(text, mine);
            Assert.Contains(text, theirs);
        }
        Assert.Equal(FightState.GameOver, CommonFightManager.Instance.FightState);
        Assert.Equal(1000 + left, GlobalData.Instance.ProGameData.GoldCoins);

        // OK on the client: the menu and matching again; cancel here: the menu, out of the room
        Send("click UI_ShengLiOrBaiShuang/ok_btn");
        Run("click UI_ShengLiOrBaiShuang/cancel_btn", "wait 0.5");
        Step(1);
        Assert.Contains("UI_PiPei", OtherShow());
        Assert.Equal("MainMenu", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Assert.Equal(0, tyInterface.getMe().m_gameState);
    }

    /// <summary>
    /// This world alone in the co-op scene as the owner (play id 1, left) or the client (2, right); what
    /// the other would send is handed to the handlers as it would arrive.
    /// </summary>
    void Alone(bool owner)
    {
        Start();
        Run("wait 1.5");
        tyConfig.g_ownerid = 1;
        tyConfig.g_ty_playid = owner ? 1 : 2;
        tyConfig.g_targetplayidmap[3 - tyConfig.g_ty_playid] = 3 - tyConfig.g_ty_playid;
        Net_RoomData.Instance.Add(1, "左", 1001, true);
        Net_RoomData.Instance.Add(2, "右", 1001, false);
        GlobalData.Instance.SetFightLevel(2001);
        Host.LoadScene("TwoHeZuoFight");
        Run("wait 0.1");
    }

    static void Arrive(baseMsg handler, params object[] values)
    {
        NetOutgoingMessage msg = NetBuffMgr.getMe().CreateMessage();
        foreach (object v in values)
        {
            if (v is int i) msg.Write(i);
            else if (v is float f) msg.Write(f);
            else msg.Write((bool)v);
        }
        byte[] data = msg.Data;
        handler.handle_bit(new NetIncomingMessage(data, 0, data.Length));
    }

    [Fact]
    public void TheOwnerResolvesTheClientsKeyWithTheFacingAndPlaceTheClientSent()
    {
        Alone(true);
        UI_StartCountDown.getMe().start = true;
        Run("wait 3.1");
        int right = Fight.rightPlayer.syncobj.m_objectId;

        // the client's player, placed by its sync frame and turned by its key, above the tables: nothing
        // in front, so nothing bought, and the tip to face a table is the client's, not the owner's
        Arrive(msgRoomCreateObject.getMe(), right, true, false, false, 1.5f, 3f, 0f, 0f, (int)objType.e_otherplayer, true);
        Arrive(msgServerPlayerAnimControllerKey.getMe(), right, (int)KeyCode.None, 0f, 1f);
        Run("wait 0.1");
        Assert.Equal(new Vector3(1.5f, 3f, 0f), Fight.rightPlayer.transform.position);
        Arrive(msgServerPlayerEnterKey.getMe(), right);
        Assert.DoesNotContain("请正面走到桌子前！", Run("wait 0.1", "show"));
        Assert.Null(Fight.rightPlayer.handsGoods);
        Assert.Equal(100, Fight.RightSilver);
    }

    [Fact]
    public void OnTheClientSilverAndTimeFollowTheOwnersMessagesAndTheLastTimeEndsTheRound()
    {
        Alone(false);
        Arrive(msgRoom_TwoGame_ChangeFightState.getMe(), (int)FightState.Fighting);
        Run("wait 1");
        Assert.Equal(150, Fight.FightTime);

        // deltas are applied once, as they come; a set replaces
        Arrive(msgRoom_Player_ChangeSilverCoins.getMe(), Fight.rightPlayer.syncobj.m_objectId, -10);
        Arrive(msgRoom_Player_SetSilverCoins.getMe(), Fight.leftPlayer.syncobj.m_objectId, 120);
        Arrive(msgRoom_TwoGame_Cooperation_FightTime.getMe(), 42.4f);
        string screen = Run("wait 0.5", "show");
        foreach (string text in new[] { "Silver: 120", "Silver1: 90", "Current: 当前:210", "Time: 0:", "Time1: 42", "Text: -10" })
        {
            Assert.Contains(text, screen);
        }

        Arrive(msgRoom_TwoGame_Cooperation_FightTime.getMe(), 0f);
        screen = Run("wait 0.5", "show");
        Assert.Contains("Dacheng: 未完成目标!", screen);
        Assert.Contains("DangQian: 当前银币：210", screen);
        Assert.Equal(1090, GlobalData.Instance.ProGameData.GoldCoins);
    }
}
