/*
 * Each test starts the game with Start(), drives frames through Run commands ("wait", "show",
 * "click") and then checks the active scene, the screen dump, GlobalData state and the save file
 * under DataPath. Any input the startup reads, such as a save JSON or a Version.txt in a copied
 * asset tree, is written before Start so that the first load sees it. The version test points
 * Host.AssetsPath at its copy only for its own run and restores it afterwards.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void FreshSaveReachesTheMenuWithAThousandGold()
    {
        Start();
        Assert.Equal("Login", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        // Startup sits in Login for a while, so 1.5 seconds of frames carry it to MainMenu; "show"
        // returns the screen text, where a fresh save's gold appears as "Text: 1000".
        string screen = Run("wait 1.5", "show");
        Assert.Equal("MainMenu", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Assert.Contains("Text: 1000", screen);
        Assert.Equal(1001, GlobalData.Instance.CurSkin);
        Assert.True(Host.FindActive("UI_MainMenu/Btn/main/TwoPlayHeZuoButton") != null);
    }

    [Fact]
    public void SavedGoldShowsAndFollowsChanges()
    {
        Directory.CreateDirectory(Path.Combine(DataPath, "本地数据"));
        // Written before Start, because the save is loaded at startup and a later write would not
        // be seen.
        File.WriteAllText(Path.Combine(DataPath, "本地数据", "ProGameData.json"),
            "{\"NickName\":\"x\",\"GoldCoins\":2345,\"CurSkin\":1002,\"OwnerSkins\":[1001,1002]}");
        Start();
        Assert.Contains("Text: 2345", Run("wait 1.5", "show"));
        // 2345 plus 5 gives 2350, which must appear both on screen and in the file, so the method
        // adds, refreshes the UI and saves.
        GlobalData.Instance.AddOrSetGoldCoin(5);
        Assert.Contains("Text: 2350", Run("show"));
        Assert.Contains("2350", File.ReadAllText(Path.Combine(DataPath, "本地数据", "ProGameData.json")));
    }

    [Theory]
    [InlineData(1, false)]
    [InlineData(2, true)]
    public void VersionDecidesTheCoopButton(int version, bool shown)
    {
        string assets = Host.AssetsPath;
        string copy = Path.Combine(DataPath, "Assets");
        try
        {
            // A copy keeps the overwritten Version.txt out of the shared asset tree that every
            // other test reads.
            CopyDirectory(assets, copy);
            File.WriteAllText(Path.Combine(copy, "StreamingAssets", "JsonData", "Version.txt"), "{\"version\": " + version + "}");
            Host.AssetsPath = copy;
            Start();
            Run("wait 1.5");
            // The version number becomes Mode: 1 leaves the coop button inactive, while 2 shows
            // it.
            Assert.Equal(version, GlobalData.Instance.Mode);
            Assert.Equal(shown, Host.FindActive("UI_MainMenu/Btn/main/TwoPlayHeZuoButton") != null);
            if (shown)
            {
                // Cleared so that the assertion below only sees sounds played by this click.
                SoundManager.played.Clear();
                Run("click UI_MainMenu/Btn/main/TwoPlayHeZuoButton");
                Assert.Equal(2001, GlobalData.Instance.CurLevelID);
                Assert.Contains(SoundManager.played, s => s.path == "Prefabs/Audio/ButtonAudio");
            }
        }
        finally
        {
            // Restored even when an assertion fails, so later tests read the original assets.
            Host.AssetsPath = assets;
        }
    }

    [Fact]
    public void UnknownIdGivesTheFirstRowAndATableWithoutAFileIsEmpty()
    {
        Start();
        Assert.Equal(1002, StaticDatar.Get.GetJson<SkinConfig>()[1002].id);
        // 9999 is not a skin id, and the lookup falls back to the first row, whose id is 1001.
        Assert.Equal(1001, StaticDatar.Get.GetJson<SkinConfig>()[9999].id);
        // ProGameData has no table file, so its table has zero rows rather than failing.
        Assert.Equal(0, StaticDatar.Get.GetJson<ProGameData>().Count);
    }

    [Fact]
    public void SaveRoundTripsThroughDataMgr()
    {
        Start();
        ProGameData data = new ProGameData { NickName = "煎饼", GoldCoins = 77, CurSkin = 1003 };
        data.OwnerSkins.Add(1003);
        DataMgr.getMe().SaveJson<ProGameData>("本地数据", data, "ProGameData.json");
        ProGameData loaded = DataMgr.getMe().LoadJson<ProGameData>("本地数据", "ProGameData.json");
        Assert.Equal("煎饼", loaded.NickName);
        Assert.Equal(77, loaded.GoldCoins);
        Assert.Equal(1003, loaded.CurSkin);
        // Only 1003 was added, yet 1001 comes back as well, so 1001 is already in the list by the
        // time it is saved or loaded.
        Assert.Equal(new[] { 1001, 1003 }, loaded.OwnerSkins);
    }

    /// <summary>
    /// Recreates the tree of from under to by swapping the path prefix, making each directory first
    /// and then copying each file.
    /// </summary>
    static void CopyDirectory(string from, string to)
    {
        foreach (string dir in Directory.GetDirectories(from, "*", SearchOption.AllDirectories))
        {
            Directory.CreateDirectory(dir.Replace(from, to));
        }
        // Needed when from has no subdirectories, since the loop above only creates directories
        // below the root.
        Directory.CreateDirectory(to);
        foreach (string file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
        {
            File.Copy(file, file.Replace(from, to));
        }
    }
}
