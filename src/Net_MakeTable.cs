/*
 * A table that holds one result food. Putting food down parents it to the table's sync object and
 * finishes it at once by showing the result food and setting MadeOver. Picking it up empties the
 * slot and hands back the food.
 */
using ty;
using UnityEngine;

/// <summary>
/// 制作桌子
/// </summary>
public class Net_MakeTable : BaseEntity
{
    [ReadOnly]
    public Net_ResultFood goods;//桌上物品
    [HideInInspector]
    public baseSyncObject syncobj;

    public override void InitEntity()
    {
        // 初始化实体
        base.InitEntity();
        _EntityType = EntityType.MakeTable;
        syncobj = GetComponent<baseSyncObject>();

    }

    public void PutDownGoods(Net_ResultFood entity)
    {
        // entity must not be null, because the log line already dereferences it.
        Log.LogMsg("[空桌] 放下食物:" + entity.GetObjId());
        goods = entity;
        goods.SetParent(syncobj);
        StartMakeResultFood(goods);
    }

    public BaseEntity PickUpGoods()
    {
        // goods must be set before calling; Net_RespondMakeTable checks this first.
        Log.LogMsg("[空桌] 拿走食物:" + goods._EntityType);
        Net_ResultFood resultFood = goods;
        goods = null;
        return resultFood;
    }

    /// <summary>
    /// 制作食物
    /// </summary>
    /// <param name="resultFood"></param>
    private void StartMakeResultFood(Net_ResultFood resultFood)
    {
        if (resultFood != null)
        {
            resultFood.ShowResultFoodHideOther();
            // MadeOver is what Net_RespondMakeTable and Net_RespondFryPlate check to refuse
            // finished food.
            resultFood.MadeOver = true;
        }
    }
}
