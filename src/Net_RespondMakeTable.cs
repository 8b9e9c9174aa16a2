/*
 * Decides what a player's interaction does with the make table: empty hands take its food, and
 * held food may be placed there to be finished.
 */
using UnityEngine;

public class Net_RespondMakeTable : Net_BaseRespond
{
    public Net_MakeTable table;
    private void Awake()
    {
        table = GetComponent<Net_MakeTable>();
    }

    public override void Respond(int entityId)
    {
        var entity = Singleton<EntityManager>.Instance.GetEntity(entityId);
        if (entity)
        {
            Net_PlayerEntity player = entity as Net_PlayerEntity;
            if (player)
            {
                // 玩家手上没有东西
                if (player.handsGoods == null)
                {
                    //条盘上有食物，拿走
                    if (table.goods != null)
                    {
                        player.PickUpGoods(table.PickUpGoods());
                    }
                }
                else
                {
                    //玩家手上有食物
                    if (player.handsGoods._EntityType != EntityType.Net_ResultFood)
                    {
                        player.Tips("不是煎过的食物！");
                        return;
                    }


                    Net_ResultFood food = player.handsGoods as Net_ResultFood;
                    //不包含面饼
                    if (!food.ContainsFoodMaterial(FoodMaterialType.FryPancake))
                    {
                        player.Tips("面饼是必需品！");
                        return;
                    }
                    //已经完成
                    if (food.MadeOver)
                    {
                        player.Tips("不能重复制作！");
                        return;
                    }

                    //放置
                    if (table.goods == null)
                    {
                        table.PutDownGoods(player.PutDownGoods() as Net_ResultFood);
                    }
                }
            }
        }
    }
}
