/// <summary>
/// 传递桌子响应
/// </summary>
public class Net_RespondServingTable : Net_BaseRespond
{
    public Net_ServingTable servingTable;
    private void Awake()
    {
        servingTable = GetComponent<Net_ServingTable>();
    }

    /// <summary>
    /// Serves the held food to the table's current guest when it meets the guest's needs.
    /// </summary>
    public override void Respond(int entityId)
    {
        var entity = Singleton<EntityManager>.Instance.GetEntity(entityId);
        if (entity)
        {
            Net_PlayerEntity player = entity as Net_PlayerEntity;
            // 玩家手上有食物时
            if (player && player.handsGoods != null && player.handsGoods._EntityType == EntityType.Net_ResultFood)
            {
                Net_ResultFood food = player.handsGoods as Net_ResultFood;
                // With no current guest, nothing happens and no tip is shown.
                if (servingTable.CurGuest != null)
                {
                    // Food with badly cooked material is refused before the guest's needs are
                    // checked, with the same tip.
                    if (food.HasCookBadFoodMaterial())
                    {
                        player.Tips("不符合顾客要求！");
                        return;
                    }
                    if (servingTable.CurGuest.IsMeetNeeds(food.GetResultFoodType()))
                    {
                        // SaleResultFood takes the food out of the player's hands, and
                        // GuestAcceptFood then clears CurGuest, so the next serve needs a new
                        // guest.
                        food = player.SaleResultFood();
                        servingTable.GuestAcceptFood(food);
                    }
                    else
                    {
                        player.Tips("不符合顾客要求！");
                    }
                }
            }
        }
    }
}
