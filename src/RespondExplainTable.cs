/*
 * When the interacting entity id resolves to a player, opens the explanation window; unknown ids
 * and non-player entities are ignored.
 */
using UnityEngine;

/// <summary>
/// 说明桌响应
/// </summary>
public class RespondExplainTable : BaseRespond
{
    public override void Respond(int entityId)
    {
        BaseEntity entity = EntityManager.Instance.GetEntity(entityId);
        if (entity)
        {
            PlayerEntity playerEntity = entity as PlayerEntity;
            if (playerEntity)
            {
                Log.LogMsg("[说明桌子] 打开说明窗口");
                UI_ShuoMing.ShowOrHide(true);
            }
        }
    }
}
