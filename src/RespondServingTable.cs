/*
 * Handles a player using the serving table, and only a player holding a result food while a guest
 * is waiting can serve. The food must be finished, must have no badly cooked material and must
 * match the guest's needs. Each failed check shows a tip and leaves the food in hand. On success
 * the food is taken from the player first and then given to the guest, which clears the table's
 * guest.
 */
using UnityEngine;

public class RespondServingTable : BaseRespond
{
    public ServingTable servingTable;

    private void Awake()
    {
        servingTable = GetComponent<ServingTable>();
    }

    public override void Respond(int entityId)
    {
        BaseEntity entity = EntityManager.Instance.GetEntity(entityId);
        if (entity)
        {
            PlayerEntity playerEntity = entity as PlayerEntity;
            if (playerEntity && playerEntity.handsGoods != null && playerEntity.handsGoods._EntityType == EntityType.ResultFood)
            {
                // With no guest waiting the interaction is ignored and no tip is shown.
                if (servingTable.CurGuest == null)
                {
                    return;
                }

                ResultFood resultFood = playerEntity.handsGoods as ResultFood;
                // MadeOver is set when the food is placed on a make table.
                if (resultFood == null || resultFood.MadeOver == false)
                {
                    TipUIManager.Instance.Open<OperationTips>().SetTipsText("请给我制作完成的煎饼！");
                    return;
                }

                if (resultFood.HasCookBadFoodMaterial())
                {
                    TipUIManager.Instance.Open<OperationTips>().SetTipsText("不符合顾客要求！");
                    return;
                }

                if (servingTable.CurGuest.IsMeetNeeds(resultFood.GetResultFoodType()))
                {
                    //顺序不能有错
                    resultFood = playerEntity.SaleResultFood();
                    servingTable.GuestAcceptFood(resultFood);
                }
                else
                {
                    TipUIManager.Instance.Open<OperationTips>().SetTipsText("不符合顾客要求！");
                }
            }
        }
    }
}
