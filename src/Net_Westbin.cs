/*
 * Removes a thrown-away entity from EntityManager and gives feedback. Result food first gets its
 * bubble destroyed and its food hidden.
 */
using ty;

/// <summary>
/// 垃圾桶
/// </summary>
public class Net_Westbin : BaseEntity
{
    public override void InitEntity()
    {
        base.InitEntity();
        _EntityType = EntityType.Net_Westbin;
    }


    /// <summary>
    /// 丢垃圾
    /// </summary>
    /// <param name="player"></param>
    /// <param name="entity"></param>
    public void DropLitter(Net_PlayerEntity player,BaseEntity entity)
    {
        Log.LogMsg("[垃圾桶] 丢进垃圾："+entity.name);
        if(entity._EntityType == EntityType.Net_ResultFood)
        {
            ((Net_ResultFood)entity).DestroyBubble();
            ((Net_ResultFood)entity).HideFood();//客机上也不再显示
        }

        Singleton<EntityManager>.Instance.RemoveEntity(entity.GetObjId());
        // The host player hears the sound and sees the tip locally. For the host's other player
        // both are sent as messages, with the tip addressed by PlayerID.
        if (player.IsHostPlayer())
        {
            Singleton<AudioManager>.Instance.Play("Prefabs/Audio/ThrowInWestbinAudio", false, AudioExtend.PoolID.effect);
            Singleton<TipUIManager>.Instance.Open<OperationTips>().SetTipsText("销毁成功！");
        }
        else if (player.IsHostOtherPlayer())
        {
            msgServerAudio.getMe().Send("Prefabs/Audio/ThrowInWestbinAudio",true,false, AudioExtend.PoolID.effect);
            msgServerPlayerTips.getMe().Send(player.PlayerID, "销毁成功！");
        }
    }
}
