/*
 * Lets a player with empty hands buy the table's food material. With enough silver coins, the
 * table creates a result food and the player takes it through BuyFoodMaterial; otherwise a "not
 * enough silver" tip opens. A player already holding something gets nothing.
 */
using UnityEngine;

/// <summary>
/// 食材桌子响应
/// </summary>
public class Net_RespondFoodMaterialTable : Net_BaseRespond
{
    private Net_FoodMaterialTable foodMaterialTable;
    private void Awake()
    {
        foodMaterialTable = GetComponent<Net_FoodMaterialTable>();
    }

    public override void Respond(int entityId)
    {
        var entity = Singleton<EntityManager>.Instance.GetEntity(entityId);
        if (entity)
        {
            Net_PlayerEntity player = entity as Net_PlayerEntity;
            if (player)
            {
                if (player.handsGoods == null)
                {
                    // Equal is enough: with 5 coins and a cost of 5 the purchase goes ahead.
                    if (player.SilverCoins >= Singleton<Net_FoodMaterialManager>.Instance.GetConfig(foodMaterialTable.foodMaterialType).cost)
                    {
                        Net_ResultFood resultFood = foodMaterialTable.SaleFoodMaterial();
                        player.BuyFoodMaterial(resultFood);
                    }
                    else
                    {
                        Singleton<TipUIManager>.Instance.Open<OperationTips>().SetTipsText("银币不足！");
                    }
                }
            }
        }
    }
}
