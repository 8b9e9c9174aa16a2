/*
 * Plain table that holds one entity under its "root" child. Putting something down places it at
 * that child's origin, and on the room owner it sends msgServer_Table_PutDownGoods so the other
 * side repeats the placement. Picking it up empties the slot and returns the item, which stays
 * parented to root until the caller moves it.
 */
using ty;
using UnityEngine;

/// <summary>
/// 空桌子，是食物摆放的功能基础桌子
/// </summary>
public class Net_Table : BaseEntity
{
    [ReadOnly]public BaseEntity goods;//桌上物品
    [HideInInspector] public baseSyncObject syncobj;
    public Transform root;

    public override void InitEntity()
    {
        base.InitEntity();
        _EntityType = EntityType.Net_Table;
        syncobj = GetComponent<baseSyncObject>();
        root = transform.Find("root");
    }

    public void PutDownGoods(BaseEntity entity)
    {
        Log.LogMsg("[空桌] 放下东西:" + entity._EntityType);
        goods = entity;
        goods.transform.parent = root;
        goods.transform.localPosition = Vector3.zero;
        // Only the room owner sends the message; the receiver calls this same method, and it sends
        // nothing back unless that side is also the room owner.
        if (tyConfig.isRoomOwer())
        {
            baseSyncObject goodssync = entity.GetComponent<baseSyncObject>();
            msgServer_Table_PutDownGoods.getMe().Send(syncobj.m_objectId, goodssync.m_objectId);
        }

    }

    public BaseEntity PickUpGoods()
    {
        // goods must be set before calling, because the log line dereferences it.
        Log.LogMsg("[空桌] 东西呗拿走:" + goods._EntityType);
        BaseEntity temp = goods;
        goods = null;
        return temp;
    }
}
