/*
 * Resolves a player's use of a plain table from two slots, the player's hands and the table's
 * goods. Empty hands take whatever is on the table, and full hands place onto an empty table. When
 * both are full and the table holds a result food, the held item is merged into it if CanCombine
 * allows; otherwise a tip is shown. Unknown ids and non-player entities do nothing.
 */
using UnityEngine;

public class RespondTable : BaseRespond
{
    public Table table;
    private void Awake()
    {
        table = GetComponent<Table>();
    }

    public override void Respond(int entityId)
    {
        BaseEntity entity = EntityManager.Instance.GetEntity(entityId);
        if (entity)
        {
            PlayerEntity playerEntity = entity as PlayerEntity;

            if (playerEntity)
            {
                // If both the hands and the table are empty, nothing happens.
                if (playerEntity.handsGoods == null)
                {
                    if (table.goods != null)
                    {
                        BaseEntity goods = table.PickUpGoods();
                        playerEntity.PickUpGoods(goods);
                    }
                }
                else
                {
                    if (table.goods == null)
                    {
                        BaseEntity goods = playerEntity.PutDownGoods();
                        table.PutDownGoods(goods);
                    }
                    else
                    {
                        // If the table holds something other than a result food while the hands
                        // are full, nothing happens and no tip is shown.
                        if (table.goods._EntityType == EntityType.ResultFood)
                        {
                            ResultFood resultFood = table.goods as ResultFood;

                            // CanCombine is checked before PutDownGoods, so a rejected item stays
                            // in the player's hands.
                            if (resultFood.CanCombine(playerEntity.handsGoods))
                            {
                                // Only materials and result foods are merged; if CanCombine
                                // accepts any other type, neither branch runs and the item stays
                                // in hand.
                                if (playerEntity.handsGoods._EntityType == EntityType.FoodMaterial)
                                {
                                    resultFood.Combine(playerEntity.PutDownGoods() as BaseFoodMaterial);
                                }
                                else if (playerEntity.handsGoods._EntityType == EntityType.ResultFood)
                                {
                                    resultFood.Combine(playerEntity.PutDownGoods() as ResultFood);
                                }
                            }
                            else
                            {
                                TipUIManager.Instance.Open<OperationTips>().SetTipsText("不能放入！");
                            }
                        }
                    }
                }
            }
        }
    }
}
