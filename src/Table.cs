/*
 * Plain table that holds any one entity. Placed goods are parented under the child root and
 * snapped to its origin, and picking up returns them and empties the slot.
 */
using UnityEngine;

public class Table : BaseEntity
{
    public BaseEntity goods;
    public Transform root;
    public override void InitEntity()
    {
        base.InitEntity();
        _EntityType = EntityType.Table;

    }

    protected override void Start()
    {
        base.Start();
        // root is found only in Start, so a PutDownGoods before then parents the goods to null,
        // which is the scene root.
        InitTable();
    }

    private void InitTable()
    {
        root = transform.Find("root");
    }

    public void PutDownGoods(BaseEntity entity)
    {
        Log.LogMsg("[空桌] 放下东西:" + entity._EntityType, LogLevel.Development, LogColor.Gray);
        goods = entity;
        goods.transform.parent = root;
        // Zeroing localPosition after parenting puts the item exactly at root.
        goods.transform.localPosition = Vector3.zero;
    }

    public BaseEntity PickUpGoods()
    {
        Log.LogMsg("[空桌] 东西呗拿走:" + goods._EntityType, LogLevel.Development, LogColor.Gray);
        BaseEntity res = goods;
        goods = null;
        return res;
    }
}
