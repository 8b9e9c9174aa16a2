/*
 * Waste bin that plays a throw sound, shows a success tip and removes the dropped entity through
 * the entity manager.
 */
using UnityEngine;

public class Westbin : BaseEntity
{
    public override void InitEntity()
    {
        base.InitEntity();
        _EntityType = EntityType.Westbin;
    }

    public void DropLitter(BaseEntity entity)
    {
        Log.LogMsg("[垃圾桶] 丢进垃圾：" + entity.name, LogLevel.Development, LogColor.Gray);
        //播放声音音效
        AudioManager.Instance.Play("Prefabs/Audio/ThrowInWestbinAudio");
        //播放ui
        TipUIManager.Instance.Open<OperationTips>().SetTipsText("销毁成功！");
        //删除资源
        if (entity._EntityType == EntityType.ResultFood)
        {
            (entity as ResultFood).DestroyBubble();
        }

        // Removal goes by object id through the entity manager, after a result food's bubble has
        // been destroyed.
        EntityManager.Instance.RemoveEntity(entity.GetObjId());
    }
}
