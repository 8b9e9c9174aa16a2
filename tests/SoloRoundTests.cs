/*
 * Tests a solo round of level 1001 by driving the player with keys: W and S face the table above
 * or below, J uses that table, and A or D with a duration walk left or right. StartRound enters
 * the level from the menu, seeds Random and waits out the countdown. The tests check the printed
 * screen, the player's silver and hands, the state of the food, and the gold saved when the round
 * ends.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The solo round at the stall (scene OneFight, level 1001: 100 silver, 120 s, targets 100/200/300).
/// The player starts at the FryPancake table (above) and FryPlate1 (below); a walk of 0.5 s is one
/// table; the first guest sits at ServingTable1, three tables right of the Shortcake table.
/// </summary>
public class SoloRoundTests : GameTest
{
    const string Up = "key W", Down = "key S", Use = "key J";

    /// <summary>
    /// The player is read from the fight manager on each use, so it always refers to the current
    /// scene's instance.
    /// </summary>
    PlayerEntity Player { get { return OneFightManager.Instance.GetMyPlayer(); } }

    string Save()
    {
        return File.ReadAllText(Path.Combine(DataPath, "本地数据", "ProGameData.json"));
    }

    /// <summary>Level 1001 from the menu, through the 3 s countdown; with seed 0 the first guest wants pancake and sausage.</summary>
    void StartRound()
    {
        Start();
        Run("wait 1.5", "click UI_MainMenu/Btn/main/OnePlayerButton", "click UI_NanDu/Level1");
        // The seed is set after the level is clicked and before the countdown wait, so the first
        // guest's needs, which later tests check, come from seed 0.
        Random.InitState(0);
        Run("wait 3.1");
        Assert.Equal(FightState.Fighting, CommonFightManager.Instance.FightState);
    }

    [Fact]
    public void ARoundSellsAPancakeAndTimeOutAwardsTheStar()
    {
        StartRound();
        // Ingredients are bought from tables above and placed on the plate below. The 5.5 s wait
        // cooks them, since a pancake is cooked after 6 s on the plate, and the last Use picks up
        // the result.
        Run(Up, Use, Down, Use, "key D 0.5", Up, Use, "key A 0.5", Down, Use, "wait 5.5", Use);
        Assert.Equal(new[] { FoodMaterialType.BakeSausage, FoodMaterialType.FryPancake },
            GuestManager.Instance.guests.Values.First(g => g.index == 0).Needs().OrderBy(t => t));
        string screen = Run("key D 2", Down, Use, Use, "key D 1", Up, Use, "show");
        // The sale adds 30 silver to the starting 100 (100 + 30 = 130).
        Assert.Contains("Silver: 当前：130", screen);
        Assert.Contains("Thanks: 谢谢！", screen);
        Assert.Null(Player.handsGoods);
        // About a second after being served, the guest has left.
        Run("wait 1.1");
        Assert.DoesNotContain(GuestManager.Instance.guests.Values, g => g.index == 0);

        // Waiting 120 s runs the 120 s round to its end.
        screen = Run("wait 120", "show");
        Assert.Contains("Dacheng: 目标达成!", screen);
        Assert.Contains("DangQian: 当前银币：130", screen);
        // 130 silver reaches the 100 target and shows +100, so the award is the target reached,
        // not the takings. The saved gold is 1000 + 100 = 1100.
        Assert.Contains("Text: +100!", screen);
        Assert.Contains("\"GoldCoins\":1100", Save());
        Assert.Contains("UI_NanDu", Run("click UI_ShengLiOrBai/ok_btn", "wait 0.5", "show"));
    }

    [Fact]
    public void FoodCooksByTimeAndBurnsAfterItsOverdoneTime()
    {
        StartRound();
        // On the plate, food is undercooked at 4 s and cooked at 6 s.
        Run(Up, Use, Down, Use, "wait 4");
        BaseFoodMaterial pancake = Object.FindObjectOfType<BaseFoodMaterial>();
        FryPlateBubbleItem item = Object.FindObjectOfType<FryPlateBubbleItem>();
        Assert.Equal(FoodMaterialCookState.Undercooked, pancake.GetCookState());
        Run("wait 2");
        Assert.Equal(FoodMaterialCookState.Cooked, pancake.GetCookState());
        Assert.Equal("BubbleFryPancake_1", item.image.sprite.name);
        // A further 6.5 s, making 12.5 s in all, passes the overdone time, and the burnt sound
        // plays.
        Assert.Contains("糟糕！烤焦了！", Run("wait 6.5", "show"));
        Assert.Equal(FoodMaterialCookState.Overdown, pancake.GetCookState());
        Assert.Contains(SoundManager.played, s => s.path == ProConst.Audio_FoodBurntAudio);
        Assert.Contains("烧焦了，请扔到垃圾桶吧！", Run(Use, "show"));
        // The table five tables to the right (2.5 s of walking) destroys the burnt food and
        // empties the player's hands.
        Assert.Contains("销毁成功！", Run("key D 2.5", Down, Use, "show"));
        Assert.Null(Player.handsGoods);
    }

    [Fact]
    public void TheGuestRefusesUnfinishedRawOrWrongFood()
    {
        StartRound();
        Run(Up, Use, Down, Use, Up, Use);
        Assert.Contains("请给我制作完成的煎饼！", Run("key D 3", Up, Use, "show"));
        Assert.Contains("不符合顾客要求！", Run("key A 1", Down, Use, Use, "key D 1", Up, Use, "show"));
        Assert.Contains("销毁成功！", Run("key A 0.5", Down, Use, "show"));
        Run("key A 2.5", Down, Use, "key D 2", Down, Use, Use);
        Assert.True(((ResultFood)Player.handsGoods).MadeOver);
        // Finished food that does not match the order is refused and stays in hand.
        Assert.Contains("不符合顾客要求！", Run("key D 1", Up, Use, "show"));
        Assert.NotNull(Player.handsGoods);
        // No sale took place, so the 80 silver is the starting 100 minus only what was spent on
        // ingredients.
        Assert.Equal(80, Player.silverCoin);
    }

    [Fact]
    public void BuyingNeedsTheIngredientsCost()
    {
        StartRound();
        // 9 silver cannot pay for a pancake.
        Player.silverCoin = 9;
        Assert.Contains("银币不足！", Run(Up, Use, "show"));
        Assert.Null(Player.handsGoods);
        // Lettuce, four tables right, costs 5 (9 − 5 = 4).
        Assert.Contains("Silver: 当前：4", Run("key D 2", Up, Use, "show"));
        Assert.Equal(FoodMaterialType.Lettuce, ((ResultFood)Player.handsGoods).AllFoodMaterials[0]._FoodMaterialType);
    }

    /// <summary>
    /// Each case sets silver exactly at a target, and the award shown equals that silver.
    /// </summary>
    [Theory]
    [InlineData(200, 2)]
    [InlineData(300, 3)]
    public void TakingsAtATargetWinItsStarsAndAward(int silver, int stars)
    {
        StartRound();
        Player.silverCoin = silver;
        Assert.Contains("Text: +" + silver + "!", Run("wait 120", "show"));
        // Stars are counted as images whose sprite is named "star".
        Assert.Equal(stars, Object.FindObjectsOfType<UnityEngine.UI.Image>().Count(i => i.sprite.name == "star"));
        Assert.Contains("\"GoldCoins\":" + (1000 + silver), Save());
    }

    [Fact]
    public void MissingTheTargetBanksTheSilverAsGold()
    {
        StartRound();
        // 99 is one below the first target, so the round fails, yet the 99 silver is still banked
        // as gold (1000 + 99 = 1099).
        Player.silverCoin = 99;
        string screen = Run("wait 120", "show");
        Assert.Contains("Dacheng: 未完成目标!", screen);
        Assert.Contains("DangQian: 当前银币：99", screen);
        Assert.Contains("\"GoldCoins\":1099", Save());
        // After a failed round, cancel returns to MainMenu, not to level select.
        Assert.DoesNotContain("UI_NanDu", Run("click UI_ShengLiOrBai/cancel_btn", "wait 0.5", "show"));
        Assert.Equal("MainMenu", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void FacingNothingTipsTheHelpTableOpensHelpAndEscapePauses()
    {
        StartRound();
        // Facing no table after moving left gives the tip to face a table.
        Assert.Contains("请正面走到桌子前！", Run("key A 0.5", Down, Use, "show"));
        Assert.Contains("UI_ShuoMing", Run(Up, Use, "show"));
        Assert.DoesNotContain("UI_ShuoMing", Run("key Escape", "show"));

        // The first Escape only closed help, so this second Escape pauses the fight.
        Run("key Escape");
        Assert.Equal(FightState.Pause, CommonFightManager.Instance.FightState);
        float time = OneFightManager.Instance.FightTime;
        Assert.Contains("UI_Quit", Run("wait 2", "show"));
        // While paused, FightTime does not change. It counts down, since it is lower after the
        // fight resumes.
        Assert.Equal(time, OneFightManager.Instance.FightTime);
        Run("key Escape", "wait 1");
        Assert.Equal(FightState.Fighting, CommonFightManager.Instance.FightState);
        Assert.True(OneFightManager.Instance.FightTime < time);
    }
}
