/*
 * Plays level 1001 to its result screen through text commands with EndRound, then presses the
 * result screen's Ads button under different TGSDK switches and checks the printed screen and the
 * gold in the save file. Gold reads GoldCoins from ProGameData.json under DataPath, so each check
 * covers what was written to disk. The tests flip TGSDK.ShowFails, CloseWithAward and AdReady
 * between presses, so the order of Run calls and the waits between them decide which ad outcome
 * each press meets.
 */
using System.IO;
using Together;
using Xunit;

/// <summary>
/// The result screen's Ads button: a rewarded ad watched to the end gives the screen's award once more
/// (level 1001 from 1000 gold: a 1-star win banks 100, a loss banks its silver).
/// </summary>
public class AdTests : GameTest
{
    const string Ads = "click UI_ShengLiOrBai/Ads";

    string Gold()
    {
        string save = File.ReadAllText(Path.Combine(DataPath, "本地数据", "ProGameData.json"));
        // Cuts the save text from the first "GoldCoins": key up to the next comma, e.g.
        // "GoldCoins":1100 with its quotes, which the assertions compare whole; if the key is
        // missing, IndexOf gives -1 and Substring throws.
        return save.Substring(save.IndexOf("\"GoldCoins\":")).Split(',')[0];
    }

    /// <summary>Level 1001 played out with the given silver, to the result screen.</summary>
    void EndRound(int silver)
    {
        Start();
        Run("wait 1.5", "click UI_MainMenu/Btn/main/OnePlayerButton", "click UI_NanDu/Level1", "wait 3.1");
        // Silver is set after the 3.1 s wait, once the round's player exists, and the 120 s wait
        // then plays the round out to the result screen with that silver.
        OneFightManager.Instance.GetMyPlayer().silverCoin = silver;
        Run("wait 120");
    }

    [Fact]
    public void AWatchedAdGivesTheWinsAwardAgainOnce()
    {
        EndRound(100);
        // From 1000 gold the win banks 100, giving 1100; one finished ad adds 100 more, giving
        // 1200; a second press a second later shows no award tips and leaves 1200.
        Assert.Equal("\"GoldCoins\":1100", Gold());
        Assert.Contains("DoubleAwardTips(Clone)\n    Text: + 100", Run(Ads, "wait 0.1", "show").Replace("\r", ""));
        Assert.Equal("\"GoldCoins\":1200", Gold());
        Assert.DoesNotContain("DoubleAwardTips", Run("wait 1", Ads, "wait 0.1", "show"));
        Assert.Equal("\"GoldCoins\":1200", Gold());
    }

    [Fact]
    public void AFailedOrUnfinishedAdGivesNothingAndTheLossGetsItsSilverLater()
    {
        EndRound(99);
        TGSDK.ShowFails = true;
        string screen = Run(Ads, "wait 0.1", "show");
        Assert.Contains("播放失败！", screen);
        Assert.DoesNotContain("UI_Loading", screen);

        TGSDK.ShowFails = false;
        // An ad closed without the award shows no tips and leaves 1099, which is 1000 plus the
        // loss's 99 silver; with CloseWithAward back on, the next press pays 99, giving 1198.
        TGSDK.CloseWithAward = false;
        Assert.DoesNotContain("DoubleAwardTips", Run(Ads, "wait 0.1", "show"));
        Assert.Equal("\"GoldCoins\":1099", Gold());

        TGSDK.CloseWithAward = true;
        Assert.Contains("Text: + 99", Run(Ads, "wait 0.1", "show"));
        Assert.Equal("\"GoldCoins\":1198", Gold());
    }

    [Fact]
    public void AnAdNotReadyIsRetriedEvery2Point5SecondsAndGivenUpAfter15()
    {
        EndRound(100);
        TGSDK.AdReady = false;
        // With AdReady off, the loading panel is still up at 14.8 s and has given way to the
        // failure message by 15.1 s, so the give-up falls between those times.
        Assert.Contains("UI_Loading\n    Text: 广告加载中", Run(Ads, "wait 14.8", "show").Replace("\r", ""));
        string screen = Run("wait 0.3", "show");
        Assert.Contains("广告加载失败!", screen);
        Assert.DoesNotContain("UI_Loading", screen);

        // After a fresh press the ad becomes ready at 2 s; the panel is still up at 2.4 s and the
        // award has arrived by 2.6 s, which fits a retry 2.5 s after the press.
        Run(Ads, "wait 2");
        TGSDK.AdReady = true;
        Assert.Contains("UI_Loading", Run("wait 0.4", "show"));
        Assert.Contains("Text: + 100", Run("wait 0.2", "show"));
        Assert.Equal("\"GoldCoins\":1200", Gold());
    }
}
