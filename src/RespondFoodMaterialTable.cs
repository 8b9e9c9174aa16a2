/*
 * Lets an empty-handed player buy this table's food material when their coins cover the configured
 * cost, and shows a shortage tip otherwise.
 */
using UnityEngine;

/// <summary>
/// 食材桌子响应
/// </summary>
public class RespondFoodMaterialTable : BaseRespond
{
    private FoodMaterialTable foodMaterialTable;
    private void Awake()
    {
        // Cached once; Respond assumes a FoodMaterialTable component on the same object.
        foodMaterialTable = GetComponent<FoodMaterialTable>();
    }

    /// <summary>
    /// 空手且银币够食材价钱才能买；手上有东西不响应
    /// </summary>
    public override void Respond(int entityId)
    {
        BaseEntity entity = EntityManager.Instance.GetEntity(entityId);
        if (entity)
        {
            PlayerEntity playerEntity = entity as PlayerEntity;
            if (playerEntity && playerEntity.handsGoods == null)
            {
                // A balance equal to the cost passes, e.g. 5 coins buy a cost-5 material and leave
                // 0.
                if (playerEntity.silverCoin >= FoodMaterialManager.Instance.GetConfig(foodMaterialTable.foodMaterialType).cost)
                {
                    playerEntity.BuyFoodMaterial(foodMaterialTable.SaleFoodMaterial());
                }
                else
                {
                    TipUIManager.Instance.Open<OperationTips>().SetTipsText("银币不足！");
                }
            }
        }
    }
}
