/// <summary>
/// Decides what a player's interaction does with a plain table. Empty hands take whatever is on the
/// table, if anything. A held item goes onto an empty table. If the table holds a result food, the
/// held item is combined into it when CanCombine accepts it: a food material through the material
/// overload and a result food through the result-food overload, either way leaving the player's
/// hands. A refused item stays in hand with a tip. When the table holds something other than a
/// result food, nothing happens.
/// </summary>
public class Net_RespondTable : Net_BaseRespond
{
    public Net_Table table;
    private void Awake()
    {
        table = GetComponent<Net_Table>();
    }

    public override void Respond(int entityId)
    {
        var entity = Singleton<EntityManager>.Instance.GetEntity(entityId);
        if(entity)
        {
            Net_PlayerEntity player = entity as Net_PlayerEntity;
            if(player)
            {
                // 玩家手上没有东西
                if (player.handsGoods == null)
                {
                    //桌子上有食物，拿走
                    if (table.goods != null)
                    {
                        player.PickUpGoods(table.PickUpGoods());
                    }
                }
                else
                {
                    //桌子上没有东西
                    if (table.goods == null)
                    {
                        BaseEntity e = player.PutDownGoods();
                        table.PutDownGoods(e);
                    }
                    else
                    {
                        if (table.goods._EntityType == EntityType.Net_ResultFood)
                        {
                            Net_ResultFood food = table.goods as Net_ResultFood;
                            if (food.CanCombine(player.handsGoods))
                            {
                                if (player.handsGoods._EntityType == EntityType.FoodMaterial)
                                {
                                    food.Combine(player.PutDownGoods() as Net_BaseFoodMaterial);
                                }
                                else if (player.handsGoods._EntityType == EntityType.Net_ResultFood)
                                {
                                    food.Combine(player.PutDownGoods() as Net_ResultFood);
                                }
                            }
                            else
                            {
                                player.Tips("不能放入！");
                            }
                        }
                    }
                }
            }
        }
    }
}
