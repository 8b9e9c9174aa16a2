/*
 * Numbers the messages that travel through the relay, and the template types of synced objects.
 * Both enums are written to the wire as plain ints, so a value's meaning is its place in the list,
 * and both ends must be built from the same list. Adding or removing a member anywhere but the end
 * renumbers every member after it.
 */
namespace ty
{
    /// <summary>
    /// 消息id：每个id有一个msgRoom*（客户端）和一个msgServer*（房主）处理类；两端使用同一份编号
    /// </summary>
    public enum e_baseMsg_user
    {
        // 框架消息
        e_basemsg_none = 0,
        /// <summary>
        /// Counting from e_basemsg_none = 0, name is 1, createObject is 8 and PlayerSyncObject is
        /// 11.
        /// </summary>
        e_basemsg_name,
        e_basemsg_data,
        e_basemsg_key,
        e_basemsg_playout,
        e_basemsg_isdeleteObj,
        e_basemsg_SnycAllObj,
        e_basemsg_SyncObject_ctoc,
        e_basemsg_createObject,
        e_basemsg_SyncObject,
        e_basemsg_PhysicSyncObj,
        e_basemsg_PlayerSyncObject,

        // 游戏消息
        e_basemsg_PiPeiData,
        e_basemsg_EnterSceneSuccess,
        e_basemsg_Audio,
        e_basemsg_ExplainTable_OpenUI,
        e_basemsg_FoodMaterial_Hide,
        e_basemsg_FoodMaterial_SetParent,
        e_basemsg_FoodMaterial_SetParentAndPos,
        e_basemsg_FoodMaterial_SetSprite,
        e_basemsg_FryPlate_ShowHasFood,
        e_basemsg_FryPlate_ShowNoFood,
        e_basemsg_FryPlateBubble_CloseAndClear,
        e_basemsg_FryPlateBubble_SetX,
        e_basemsg_FryPlateBubble_ShowOrHide,
        e_basemsg_FryPlateBubbleItem_Create,
        e_basemsg_FryPlateBubbleItem_MaskFillAmount,
        e_basemsg_FryPlateBubbleItem_OverDown,
        e_basemsg_FryPlateBubbleItem_SetSprite,
        e_basemsg_FryPlateBubbleItem_TimeText,
        e_basemsg_FryPlateBubbleItem_TimeTextColor,
        e_basemsg_NPC_Guest_Create,
        e_basemsg_NPC_Guest_Emoji,
        e_basemsg_NPC_Guest_Init,
        e_basemsg_NPC_Guest_State,
        e_basemsg_NPC_Guest_Thanks,
        e_basemsg_PlayerAnimControllerKey,
        e_basemsg_PlayerEnterKey,
        e_basemsg_PlayerSetHandGoods,
        e_basemsg_PlayerTips,
        e_basemsg_Player_ChangeSilverCoins,
        e_basemsg_Player_SetSilverCoins,
        e_basemsg_ResultFood_Create,
        e_basemsg_ResultFood_SetParent,
        e_basemsg_ResultFood_SetSprite,
        e_basemsg_ResultFood_ShowOrHide,
        e_basemsg_Table_PutDownGoods,
        e_basemsg_TwoGame_ChangeFightState,
        e_basemsg_TwoGame_Cooperation_FighTime,
        e_basemsg_TwoGame_VS_FighTime,
    }

    /// <summary>
    /// 同步对象的模板类型（随创建、同步消息发送）
    /// </summary>
    public enum objType
    {
        /// <summary>
        /// Written as (int)type at the end of every transform sync frame: e_scenebox 0, e_player 1,
        /// e_otherplayer 2.
        /// </summary>
        e_scenebox = 0,
        e_player,
        e_otherplayer,
    }
}
