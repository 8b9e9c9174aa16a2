/*
 * Serving spot that holds at most one current guest and a standing position for guests. Accepting
 * food passes it to that guest and frees the slot for the next.
 */
using UnityEngine;

public class ServingTable : BaseEntity
{
    public Guest CurGuest { get; private set; }
    public Transform gusetPos;

    public override void InitEntity()
    {
        base.InitEntity();
        _EntityType = EntityType.ServingTable;
        InitServingTable();
    }

    public void InitServingTable()
    {
        gusetPos = transform.Find("GuestPos");
    }

    public void SetGuest(Guest guest)
    {
        CurGuest = guest;
    }

    public void GuestAcceptFood(ResultFood food)
    {
        Log.LogMsg("[服务台] 客人[" + GetObjId() + "]收下食物：" + food,LogLevel.Development,LogColor.Gray);
        // CurGuest must be set, and RespondServingTable checks this before calling.
        CurGuest.AcceptFood(food);
        CurGuest = null;
    }
}
