/*
 * Tests the main menu by driving it with host commands and checking the printed screen, the static
 * game state and the save file written under DataPath. Each test calls Start, which begins at
 * scene Login, then waits 1.5 s to reach the menu. StartWithSave writes a save file before Start,
 * so that state is loaded in place of a fresh one. Together with the solo round tests, the results
 * show that a fresh save holds 1000 gold.
 */
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// The main menu's jobs: skin shop, level select, quit dialog, back door.
/// </summary>
public class MenuTests : GameTest
{
    /// <summary>
    /// The back door opens only on five taps close together: a 0.2 s gap after the first tap still
    /// counts, but a 0.3 s gap before the fifth tap does not.
    /// </summary>
    const string Door = "click UI_MainMenu/BG/BackDoor";

    /// <summary>
    /// Some tests compare this text exactly, so field order and spacing in the saved JSON matter as
    /// much as the values.
    /// </summary>
    string Save()
    {
        return File.ReadAllText(Path.Combine(DataPath, "本地数据", "ProGameData.json"));
    }

    /// <summary>
    /// The file must exist before Start for the program to load it. The 1.5 s wait moves past Login
    /// so that menu clicks can follow straight away.
    /// </summary>
    void StartWithSave(string json)
    {
        Directory.CreateDirectory(Path.Combine(DataPath, "本地数据"));
        File.WriteAllText(Path.Combine(DataPath, "本地数据", "ProGameData.json"), json);
        Start();
        Run("wait 1.5");
    }

    [Fact]
    public void BuyingASkinTakesTheGoldAndWearingTheOldOneOutlastsARestart()
    {
        Start();
        // The skin shop lists four skins, and an unowned skin offers purchase.
        string screen = Run("wait 1.5", "click UI_MainMenu/Btn/main/BuyButton", "click UI_PiFu/Skins/大厨", "show");
        Assert.Equal(4, Object.FindObjectsOfType<SkinItem>().Length);
        Assert.Contains("Text: 点击购买", screen);
        screen = Run("click UI_PiFu/OKBtn", "show");
        Assert.Contains("Text: 购买成功", screen);
        // A fresh save holds 1000 gold and 800 remains, so this skin costs 200 (1000 − 200 = 800),
        // and the new balance is shown on screen.
        Assert.Contains("Text: 800", screen);
        Assert.Contains("gold: 800", screen);
        // Buying also puts the skin on, with no separate wear step.
        Assert.Equal(1002, GlobalData.Instance.CurSkin);
        Assert.Contains("Text: 穿戴成功!", Run("click UI_PiFu/Skins/小摊主", "click UI_PiFu/OKBtn", "show"));
        Assert.Equal(1001, GlobalData.Instance.CurSkin);

        // Starting again with the same DataPath reloads the saved state, so gold, ownership and
        // the worn skin must all survive the restart.
        Start();
        Assert.Contains("Text: 800", Run("wait 1.5", "show"));
        Assert.True(GlobalData.Instance.HasSkin(1002));
        Assert.Equal(1001, GlobalData.Instance.CurSkin);
    }

    [Fact]
    public void BuyingWithoutEnoughGoldChangesNothing()
    {
        // 1499 gold is too little for skin 1004, so its price is above 1499.
        StartWithSave("{\"GoldCoins\":1499,\"CurSkin\":1001,\"OwnerSkins\":[1001]}");
        string screen = Run("click UI_MainMenu/Btn/main/BuyButton", "click UI_PiFu/Skins/金牌摊主", "click UI_PiFu/OKBtn", "show");
        Assert.Contains("Text: 金币不足！", screen);
        Assert.Contains("gold: 1499", screen);
        Assert.Contains("Text: 点击购买", screen);
        Assert.False(GlobalData.Instance.HasSkin(1004));
        Assert.Equal(1001, GlobalData.Instance.CurSkin);
        // A failed purchase leaves the save file unchanged, character for character.
        Assert.Equal("{\"GoldCoins\":1499,\"CurSkin\":1001,\"OwnerSkins\":[1001]}", Save());
    }

    [Fact]
    public void OwnedSkinIsWornNotBoughtAndTheWornOneDoesNothing()
    {
        StartWithSave("{\"GoldCoins\":100,\"CurSkin\":1001,\"OwnerSkins\":[1001,1003]}");
        // Skin 1003 is already owned, so the shop offers to wear it instead of buying it.
        Assert.Contains("Text: 点击穿戴", Run("click UI_MainMenu/Btn/main/BuyButton", "click UI_PiFu/Skins/围裙", "show"));
        string screen = Run("click UI_PiFu/OKBtn", "show");
        // Wearing a skin does not spend gold.
        Assert.Contains("gold: 100", screen);
        Assert.Equal(1003, GlobalData.Instance.CurSkin);
        // Waiting 2 s lets the earlier tip disappear, so the null check shows that clicking OK on
        // the skin already worn raises no new tip.
        Run("wait 2", "click UI_PiFu/OKBtn");
        Assert.Null(Host.FindActive("OperationTips(Clone)"));
        // Ownership is not duplicated by wearing.
        Assert.Equal(new[] { 1001, 1003 }, GlobalData.Instance.ProGameData.OwnerSkins);
        Assert.Contains("\"CurSkin\":1003", Save());
    }

    [Fact]
    public void LevelSelectSetsTheLevelAndLoadsTheFight()
    {
        Start();
        // The back button and Escape both close level select.
        Run("wait 1.5", "click UI_MainMenu/Btn/main/OnePlayerButton", "click UI_NanDu/BackBtn");
        Assert.Null(Host.FindActive("UI_NanDu"));
        Run("click UI_MainMenu/Btn/main/OnePlayerButton", "key Escape");
        Assert.Null(Host.FindActive("UI_NanDu"));
        Run("click UI_MainMenu/Btn/main/OnePlayerButton");
        LevelSelectItem item = Host.FindActive("UI_NanDu/Level3").GetComponent<LevelSelectItem>();
        // Level3 carries a first award condition of 300 and a 180 s round.
        Assert.Equal((300, 180f), (item.awardCondition1, item.fightTime));
        Run("click UI_NanDu/Level3", "wait 0.1");
        // The level ID follows 1000 + the level number: Level3 gives 1003, and Level1 in the solo
        // tests gives 1001.
        Assert.Equal(1003, GlobalData.Instance.CurLevelID);
        Assert.Equal("OneFight", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void QuitDialogCancelsOrEndsTheProgramInTheMenu()
    {
        Start();
        // Escape in the menu opens the quit dialog, and cancel closes it.
        Run("wait 1.5", "key Escape", "click UI_Quit/cancelbtn");
        Assert.Null(Host.FindActive("UI_Quit"));
        Run("click UI_MainMenu/Btn/QuitPlayerButton", "key Escape");
        Assert.Null(Host.FindActive("UI_Quit"));
        Assert.False(Host.QuitRequested);
        // OK in the menu asks the host to quit.
        Run("click UI_MainMenu/Btn/QuitPlayerButton", "click UI_Quit/okbtn");
        Assert.True(Host.QuitRequested);
    }

    [Fact]
    public void QuitDialogInAFightStopsTheSoundsAndGoesToTheMenu()
    {
        Start();
        // The 4 s wait covers the 3 s countdown, after which the fight music is playing.
        Run("wait 1.5", "click UI_MainMenu/Btn/main/OnePlayerButton", "click UI_NanDu/Level1", "wait 4");
        Assert.Contains(SoundManager.playing, s => s.path == ProConst.Audio_GameFightBGAudio);
        // In a fight, OK leaves for MainMenu instead of quitting and stops the fight music.
        Run("key Escape", "click UI_Quit/okbtn", "wait 0.1");
        Assert.False(Host.QuitRequested);
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        Assert.DoesNotContain(SoundManager.playing, s => s.path == ProConst.Audio_GameFightBGAudio);
    }

    [Fact]
    public void FiveQuickTapsOpenTheBackDoorWhichAddsTypedNumbers()
    {
        Start();
        Run("wait 1.5", Door, "wait 0.2", Door, Door, Door, Door);
        // Text that is not a number adds nothing, so the balance stays at 1000. Adding 250 then
        // shows 1250, and that total is saved.
        string screen = Run("type UI_BackDoor/Input 12x", "click UI_BackDoor/OkBtn", "show");
        Assert.Contains("Text: 1000", screen);
        screen = Run("type UI_BackDoor/Input 250", "click UI_BackDoor/OkBtn", "show");
        Assert.Contains("Text: 1250", screen);
        Assert.Contains("\"GoldCoins\":1250", Save());
        Run("click UI_BackDoor/CloseBtn");
        Assert.Null(Host.FindActive("UI_BackDoor"));
    }

    [Fact]
    public void SlowTapsDoNotOpenTheBackDoor()
    {
        Start();
        Run("wait 1.5", Door, Door, Door, Door, "wait 0.3", Door);
        Assert.Null(Host.FindActive("UI_BackDoor"));
    }
}
