/*
 * Sells the table's kind of food material by creating the material and a result food at the
 * table's transform, then putting the material into that food. On the room owner it also announces
 * the new food once its sync object has an id.
 */
using System.Collections;
using ty;

/// <summary>
/// 食材桌子
/// </summary>
public class Net_FoodMaterialTable : BaseEntity
{
    public FoodMaterialType foodMaterialType;

    public override void InitEntity()
    {
        base.InitEntity();
        _EntityType = EntityType.Net_FoodMaterialTable;
    }

    public Net_ResultFood SaleFoodMaterial()
    {

        Log.LogMsg("[食材桌子] 卖出食材：" + foodMaterialType);
        Net_BaseFoodMaterial foodMaterial = Singleton<Net_FoodMaterialManager>.Instance.CreateFoodMaterial(foodMaterialType);
        Net_ResultFood resultFood = Singleton<Net_ResultFoodManager>.Instance.CreateFood(transform);
        // Only the room owner sends the create message.
        if (tyConfig.isRoomOwer())
        {
            StartCoroutine(Send(resultFood.syncobj));
        }
        resultFood.BuyFoodMaterial(foodMaterial);
        return resultFood;
    }
    /// <summary>
    /// Coroutine that waits one frame at a time until the sync object gets a nonzero m_objectId,
    /// then sends the creation message with that id and 0.
    /// </summary>
    public IEnumerator Send(baseSyncObject resultfood)
    {
        while(resultfood.m_objectId == 0)
        {
            yield return 1;
        }
        msgServerResultFoodCreate.getMe().Send(resultfood.m_objectId,0);
    }
}
