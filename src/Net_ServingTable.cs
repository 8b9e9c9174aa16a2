/*
 * A serving table entity with at most one current guest, who stands at its GuestPos child. A guest
 * is set by SetGuest. GuestAcceptFood passes the food to that guest and clears the slot.
 */
using ty;
using UnityEngine;

/// <summary>
/// 服务桌子
/// </summary>
public class Net_ServingTable : BaseEntity
{
    /// <summary>
    /// 顾客站位置
    /// </summary>
    [HideInInspector]
    public Transform gusetPos;

    public Net_Guest CurGuest { get; private set; }
    [HideInInspector]
    public baseSyncObject syncobj;
    [ReadOnly]
    public bool Left = true;

    public override void InitEntity()
    {
        base.InitEntity();
        _EntityType = EntityType.Net_ServingTable;
        InitServingTable();
    }

    public void InitServingTable()
    {
        // Needs a child named "GuestPos"; without it gusetPos is null.
        gusetPos = transform.Find("GuestPos");
        syncobj = GetComponent<baseSyncObject>();

    }

    public void SetGuest(Net_Guest guest)
    {
        CurGuest = guest;
    }

    public void GuestAcceptFood(Net_ResultFood food)
    {

        Log.LogMsg("[服务台] 客人[" + GetObjId() + "]收下食物：" + food);
        // CurGuest must be set; Net_RespondServingTable checks this before calling.
        CurGuest.AcceptFood(food);
        CurGuest = null;
    }
}
