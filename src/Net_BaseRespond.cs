/*
 * Net_BaseRespond is the base for interaction handlers, whose Respond receives the entity id of
 * whoever interacts. Net_RespondExplainTable opens the explanation window in two ways. A click on
 * its SpriteButton opens it locally. A Respond call from a player opens it locally for the host
 * player, and for the host's other player it sends msgServer_ExplainTable_OpenUI instead.
 */
using UnityEngine;

/// <summary>
/// 交互响应
/// </summary>
public abstract class Net_BaseRespond : MonoBehaviour
{
    /// <summary>
    /// 响应
    /// </summary>
    /// <param name="entityId"></param>
    public abstract void Respond(int entityId);
}



/// <summary>
/// 说明桌响应
/// </summary>
public class Net_RespondExplainTable : Net_BaseRespond
{
    public Net_ExplainTable explainTable;
    public SpriteButton SpriteButton;
    private void Awake()
    {
        explainTable = GetComponent<Net_ExplainTable>();
        SpriteButton = GetComponent<SpriteButton>();
        SpriteButton.OnClickUp.AddListener(OpenExplainUI);
    }

    /// <summary>
    /// The id is resolved through EntityManager, and nothing happens unless it is a
    /// Net_PlayerEntity.
    /// </summary>
    public override void Respond(int entityId)
    {
        var entity = Singleton<EntityManager>.Instance.GetEntity(entityId);
        if (entity)
        {
            Net_PlayerEntity player = entity as Net_PlayerEntity;
            if (player)
            {
                OpenExplainUI(player);
            }
        }
    }

    private void OpenExplainUI(Net_PlayerEntity player)
    {
        //房主玩家
        if (player.IsHostPlayer())
        {
            Log.LogMsg("[说明桌子] 打开说明窗口");
            UI_ShuoMing.ShowOrHide(true);


        }
        else if (player.IsHostOtherPlayer())//房客玩家
        {
            msgServer_ExplainTable_OpenUI.getMe().Send();
        }
    }
    /// <summary>
    /// 打开说明窗口
    /// </summary>
    private void OpenExplainUI()
    {
        Log.LogMsg("[说明桌子] 打开说明窗口");
        UI_ShuoMing.ShowOrHide(true);
    }
}
