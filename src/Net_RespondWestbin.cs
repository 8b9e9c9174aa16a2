/*
 * Lets a player throw whatever they hold into the trash bin: the item leaves their hands and
 * Net_Westbin.DropLitter handles removal and feedback.
 */
using UnityEngine;

/// <summary>
/// 垃圾桶响应
/// </summary>
public class Net_RespondWestbin : Net_BaseRespond
{
    public Net_Westbin westbin;
    private void Awake()
    {
        westbin = GetComponent<Net_Westbin>();
    }

    public override void Respond(int entityId)
    {
        var entity = Singleton<EntityManager>.Instance.GetEntity(entityId);
        if (entity)
        {
            Net_PlayerEntity player = entity as Net_PlayerEntity;
            //玩家手上有垃圾
            if (player && player.handsGoods)
            {
                BaseEntity baseEntity = player.PutDownGoods();
                westbin.DropLitter(player, baseEntity);
            }
        }
    }
}
