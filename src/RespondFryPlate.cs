/*
 * Decides what a player's interaction with a fry plate means from whether the hands and the plate
 * are empty, and moves the item between them or shows a refusal tip.
 */
using UnityEngine;

/// <summary>
/// 煎板响应
/// </summary>
public class RespondFryPlate : BaseRespond
{
    public FryPlate fryPlate;

    private void Awake()
    {
        // Replaces any value assigned to the public field with the FryPlate on this object.
        fryPlate = GetComponent<FryPlate>();
    }

    /// <summary>
    /// 空手拿走煎板上的食物；手上有食物时，空煎板放上去煎，有食物的煎板试着合在一起
    /// </summary>
    public override void Respond(int entityId)
    {
        BaseEntity entity = EntityManager.Instance.GetEntity(entityId);
        if (entity)
        {
            PlayerEntity playerEntity = entity as PlayerEntity;
            if (playerEntity)
            {
                //玩家手上没有东西
                if (playerEntity.handsGoods == null)
                {
                    //煎盘上有食物，拿走
                    if (fryPlate.food != null)
                    {
                        // PickUpGoods then shows the bubble and any burnt or undercooked tip for
                        // the taken food.
                        playerEntity.PickUpGoods(fryPlate.OutOfPlate());
                    }
                }
                //玩家手上有东西
                else
                {
                    //烤盘上没有东西
                    if (fryPlate.food == null)
                    {
                        // 做好的煎饼不能回锅
                        if (playerEntity.handsGoods._EntityType == EntityType.ResultFood && ((ResultFood)playerEntity.handsGoods).MadeOver)
                        {
                            return;
                        }
                        // Items the plate does not accept as food are ignored with no tip and stay
                        // in hand.
                        if (fryPlate.IsFood(playerEntity.handsGoods))
                        {
                            // PutDownGoods empties the hand before the plate receives the item, so
                            // the player never holds it twice.
                            fryPlate.PutInFoodMaterial(playerEntity.PutDownGoods());
                        }
                    }
                    //烤盘上有东西
                    else
                    {
                        // Combining passes the held item to the plate; a refused item stays in
                        // hand and only a tip is shown.
                        if (fryPlate.CanCombine(playerEntity.handsGoods))
                        {
                            fryPlate.Combine(playerEntity.PutDownGoods());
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
