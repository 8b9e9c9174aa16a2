/*
 * Holds one result food at a time. Putting food down moves it to the table's position, parents it
 * to the table and marks it finished at once. Picking it up hands it back and empties the slot.
 */
using UnityEngine;

public class MakeTable : BaseEntity
{
    public ResultFood goods;

    public override void InitEntity()
    {
        base.InitEntity();
        _EntityType = EntityType.MakeTable;
    }

    public void PutDownGoods(ResultFood entity)
    {
        Log.LogMsg("[空桌] 放下食物:" + entity.GetObjId(), LogLevel.Development, LogColor.Gray);
        goods = entity;
        goods.transform.position = transform.position;
        goods.transform.parent = transform;
        // Completion is instant here, and the MadeOver flag set below is what RespondServingTable
        // later requires before it will serve the food.
        StartMakeResultFood(goods);
    }

    public BaseEntity PickUpGoods()
    {
        // Expects goods to be set, because goods is read for the log before the slot is cleared.
        Log.LogMsg("[空桌] 拿走食物:" + goods._EntityType, LogLevel.Development, LogColor.Gray);
        ResultFood res = goods;
        goods = null;
        return res;
    }

    /// <summary>
    /// 开始做结果食物
    /// </summary>
    /// <param name="resultFood"></param>
    private void StartMakeResultFood(ResultFood resultFood)
    {
        if (resultFood != null)
        {
            resultFood.MadeOver = true;
            resultFood.ShowResultFoodHideOther();
        }
    }
}
