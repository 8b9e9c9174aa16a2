using UnityEngine;
/// <summary>
/// 常量类
/// </summary>
public class ProConst
{
    #region Info
    #region Tag
    /// <summary>
    /// 玩家的出生点
    /// </summary>
    public const string Tag_PlayerSpawnPoint = "Tag_PlayerSpawnPoint";
    /// <summary>
    /// 玩家左的出生点
    /// </summary>
    public const string Tag_PlayerSpawnPointLeft = "Tag_PlayerSpawnPointLeft";
    /// <summary>
    /// 玩家右的出生点
    /// </summary>
    public const string Tag_PlayerSpawnPointRight = "Tag_PlayerSpawnPointRight";
    #endregion
    #region Tips


    /// <summary>
    /// 银币不足！
    /// </summary>
    public const string Tips_NotEnoughSilverCoin = "银币不足！";
    /// <summary>
    /// 不符合顾客要求！
    /// </summary>
    public const string Tips_ResultUnqualified = "不符合顾客要求！";
    /// <summary>
    /// 食物制作时间到啦！
    /// </summary>
    public const string Tips_FoodTimeOut = "糟糕！烤焦了！";
    /// <summary>
    /// 面饼可不能烧焦！
    /// </summary>
    public const string Tips_PickUpBurntFood = "烧焦了，请扔到垃圾桶吧！";
    /// <summary>
    /// 有食材未成熟！
    /// </summary>
    public const string Tips_PickUpUndercookedFood = "有食材未成熟！";
    /// <summary>
    /// 成功把食物扔到垃圾桶！
    /// </summary>
    public const string Tips_FoodDropToWestbin = "销毁成功！";
    /// <summary>
    /// 含有烧焦食材，无法添加食材！
    /// </summary>
    public const string Tips_HasTimeOutFoodOnAddFood = "已烧焦，无法添加！";
    #region VSMode
    /// <summary>
    /// 你的金币不够扣除！
    /// </summary>
    public const string Tips_VS_Enter_BeShortOfGoldCoins = "金币不足{0}！";
    #endregion
    /// <summary>
    /// 给我做成品煎饼！
    /// </summary>
    public const string Tips_NotMadeOverResultFood = "请给我制作完成的煎饼！";
    /// <summary>
    /// 食材已经存在！
    /// </summary>
    public const string Tips_CantCombine = "不能放入！";
    /// <summary>
    /// 无法烹饪非成品食物！
    /// </summary>
    public const string Tips_NotResultFood = "不是煎过的食物！";
    /// <summary>
    /// 面饼是必需品！
    /// </summary>
    public const string Tips_NoFryPancake = "面饼是必需品！";
    /// <summary>
    /// 不能重复制作
    /// </summary>
    public const string Tips_CantReoperation = "不能重复制作！";

    /// <summary>
    /// 请正面走到桌子前
    /// </summary>
    public const string Tips_PleaseMoveToTableForward = "请正面走到桌子前！";
    #endregion
    #region Scene

    /// <summary>
    /// 登录场景
    /// </summary>
    public const string Scene_Login = "Login";
    /// <summary>
    /// 主菜单场景
    /// </summary>
    public const string Scene_MainMenu = "MainMenu";
    /// <summary>
    /// 单机游戏
    /// </summary>
    public const string Scene_OneFight = "OneFight";
    /// <summary>
    /// 对抗
    /// </summary>
    public const string Scene_TwoDuiKangFigth = "TwoDuiKangFigth";
    /// <summary>
    ///合作 
    /// </summary>
    public const string Scene_TwoHeZuoFight = "TwoHeZuoFight";

    #endregion
    #region Audio
    /// <summary>
    /// 结算界面背景音乐
    /// </summary>
    public const string Audio_SettlmentBGAudio = "Prefabs/Audio/SettlmentBGAudio";
    /// <summary>
    /// 结算失败音效
    /// </summary>
    public const string Audio_SettlmentFailedAudio = "Prefabs/Audio/SettlmentFailedAudio";
    /// <summary>
    /// 结算成功音效
    /// </summary>
    public const string Audio_SettlmentSucessAudio = "Prefabs/Audio/SettlmentSucessAudio";
    /// <summary>
    /// 主菜单背景音乐
    /// </summary>
    public const string Audio_MainMenuAudio = "Prefabs/Audio/MainMenuAudio";
    /// <summary>
    /// 销毁和拿起食材音效
    /// </summary>
    public const string Audio_PickUpDownFoodAudio = "Prefabs/Audio/PickUpDownFoodAudio";
    /// <summary>
    /// 点击按钮音效（换取切换）
    /// </summary>
    public const string Audio_ButtonChangeAudio = "Prefabs/Audio/ButtonChangeAudio";
    /// <summary>
    /// 普通按钮音效（单击）
    /// </summary>
    public const string Audio_ButtonAudio = "Prefabs/Audio/ButtonAudio";
    /// <summary>
    /// 操作失败音效
    /// </summary>
    public const string Audio_OperationFailedAudio = "Prefabs/Audio/OperationFailedAudio";
    /// <summary>
    /// 操作成功音效
    /// </summary>
    public const string Audio_OperationSucessAudio = "Prefabs/Audio/OperationSucessAudio";
    /// <summary>
    /// 游戏背景音效
    /// </summary>
    public const string Audio_GameFightBGAudio = "Prefabs/Audio/GameFightBGAudio";
    /// <summary>
    /// 增加银币
    /// </summary>
    public const string Audio_AddSilverCoinAudio = "Prefabs/Audio/AddSilverCoinAudio";
    /// <summary>
    /// 扣除银币
    /// </summary>
    public const string Audio_ReduceSilverCoinAudio = "Prefabs/Audio/ReduceSilverCoinAudio";
    /// <summary>
    /// 食材放入煎板
    /// </summary>
    public const string Audio_PutFoodOnFryPlateAudio = "Prefabs/Audio/PutFoodOnFryPlateAudio";

    /// <summary>
    /// 烧焦
    /// </summary>
    public const string Audio_FoodBurntAudio = "Prefabs/Audio/FoodBurntAudio";
    /// <summary>
    /// 丢到垃圾桶
    /// </summary>
    public const string Audio_ThrowInWestbinAudio = "Prefabs/Audio/ThrowInWestbinAudio";
    #endregion
    #region Prefab
    #region OneFight
    /// <summary>
    /// 玩家预制体
    /// </summary>
    public const string Prefab_PlayerEntity = "Prefabs/OneGame/Player/PlayerEntity";
    /// <summary>
    /// 成品
    /// </summary>
    public const string Prefab_ResultFood = "Prefabs/OneGame/FoodMaterial/ResultFood";
    /// <summary>
    /// 成品食物气泡
    /// </summary>
    public const string Prefab_ResultFoodBubble = "Prefabs/OneGame/Bubble/ResultFoodBubble";
    /// <summary>
    /// 成品食物气泡条目
    /// </summary>
    public const string Prefab_ResultFoodBubbleItem = "Prefabs/OneGame/Bubble/ResultFoodBubbleItem";
    /// <summary>
    /// 煎饼气泡条目
    /// </summary>
    public const string Prefab_FryPlateBubbleItem = "Prefabs/OneGame/Bubble/FryPlateBubbleItem";
    /// <summary>
    /// 煎饼气泡
    /// </summary>
    public const string Prefab_FryPlateBubble = "Prefabs/OneGame/Bubble/FryPlateBubble";
    /// <summary>
    /// 顾客需求气泡
    /// </summary>
    public const string Prefab_GuestNeedsBubble = "Prefabs/OneGame/Bubble/GuestNeedsBubble";
    /// <summary>
    /// 顾客需求气泡条目
    /// </summary>
    public const string Prefab_GuestNeedsBubbleItem = "Prefabs/OneGame/Bubble/GuestNeedsBubbleItem";
    /// <summary>
    /// 顾客
    /// </summary>
    public const string Prefab_Guest = "Prefabs/OneGame/NPC/Guest";
    #endregion
    #region TwoFight_Cooperation
    /// <summary>
    /// 玩家预制体
    /// </summary>
    public const string Prefab_Net_PlayerEntityLeft = "Prefabs/TwoGame/Player/Net_PlayerEntityLeft";
    /// <summary>
    /// 玩家预制体(右)
    /// </summary>
    public const string Prefab_Net_PlayerEntityRight = "Prefabs/TwoGame/Player/Net_PlayerEntityRight";
    /// <summary>
    /// 成品
    /// </summary>
    public const string Prefab_Net_ResultFood = "Prefabs/TwoGame/FoodMaterial/ResultFood";
    /// <summary>
    /// 成品食物气泡
    /// </summary>
    public const string Prefab_Net_ResultFoodBubble = "Prefabs/TwoGame/Bubble/ResultFoodBubble";
    /// <summary>
    /// 成品食物气泡条目
    /// </summary>
    public const string Prefab_Net_ResultFoodBubbleItem = "Prefabs/TwoGame/Bubble/ResultFoodBubbleItem";
    /// <summary>
    /// 煎饼气泡条目
    /// </summary>
    public const string Prefab_Net_FryPlateBubbleItem = "Prefabs/TwoGame/Bubble/FryPlateBubbleItem";
    /// <summary>
    /// 煎饼气泡
    /// </summary>
    public const string Prefab_Net_FryPlateBubble = "Prefabs/TwoGame/Bubble/FryPlateBubble";
    /// <summary>
    /// 顾客需求气泡
    /// </summary>
    public const string Prefab_Net_GuestNeedsBubble = "Prefabs/TwoGame/Bubble/GuestNeedsBubble";
    /// <summary>
    /// 顾客需求气泡条目
    /// </summary>
    public const string Prefab_Net_GuestNeedsBubbleItem = "Prefabs/TwoGame/Bubble/GuestNeedsBubbleItem";

    /// <summary>
    /// 顾客
    /// </summary>
    public const string Prefab_Net_Guest = "Prefabs/TwoGame/NPC/Guest";
    #endregion
    #region Emoji表情
    /// <summary>
    /// Emoji表情
    /// </summary>
    public const string Emoji_Path_Folder = "Prefabs/Emoji/";
    #endregion

    #endregion
    #endregion
}
