/*
 * Lets an empty-handed player take food off the make table, or place an unfinished ResultFood that
 * contains a fry pancake onto an empty table.
 */
using UnityEngine;

/// <summary>
/// 制作桌子响应
/// </summary>
public class RespondMakeTable : BaseRespond
{
    public MakeTable table;
    private void Awake()
    {
        // Replaces any value assigned to the public field with the MakeTable on this object.
        table = GetComponent<MakeTable>();
    }

    /// <summary>
    /// 空手拿走桌上的食物；否则只有含面饼、还没做好的食物能放上去做
    /// </summary>
    public override void Respond(int entityId)
    {
        BaseEntity entity = EntityManager.Instance.GetEntity(entityId);
        if (entity)
        {
            PlayerEntity playerEntity = entity as PlayerEntity;
            if (playerEntity)
            {
                // 玩家手上没有东西
                if (playerEntity.handsGoods == null)
                {
                    //桌上有食物，拿走
                    if (table.goods != null)
                    {
                        playerEntity.PickUpGoods(table.PickUpGoods());
                    }
                }
                else
                {
                    //玩家手上有食物
                    if (playerEntity.handsGoods._EntityType != EntityType.ResultFood)
                    {
                        TipUIManager.Instance.Open<OperationTips>().SetTipsText("不是煎过的食物！");
                        return;
                    }

                    ResultFood food = playerEntity.handsGoods as ResultFood;
                    //不包含面饼
                    if (!food.ContainsFoodMaterial(FoodMaterialType.FryPancake))
                    {
                        TipUIManager.Instance.Open<OperationTips>().SetTipsText("面饼是必需品！");
                        return;
                    }
                    //已经完成
                    if (food.MadeOver)
                    {
                        TipUIManager.Instance.Open<OperationTips>().SetTipsText("不能重复制作！");
                        return;
                    }

                    //放置
                    if (table.goods == null)
                    {
                        // The earlier entity type check means the cast yields the held ResultFood.
                        table.PutDownGoods(playerEntity.PutDownGoods() as ResultFood);
                    }
                }
            }
        }
    }
}
