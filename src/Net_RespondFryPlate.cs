/*
 * Decides what a player's interaction does with the frying plate, based on whether the hands and
 * the plate each hold something. Empty hands take the plate's food, if there is any.
 */
using UnityEngine;

public class Net_RespondFryPlate : Net_BaseRespond
{
    public Net_FryPlate fryPlate;

    private void Awake()
    {
        fryPlate = GetComponent<Net_FryPlate>();
    }

    public override void Respond(int entityId)
    {

        var entity = Singleton<EntityManager>.Instance.GetEntity(entityId);
        if (entity)
        {
            Net_PlayerEntity player = entity as Net_PlayerEntity;
            if (player)
            {
                //玩家手上没有东西
                if (player.handsGoods == null)
                {
                    //煎盘上有食物，拿走
                    if (fryPlate.food != null)
                    {
                        player.PickUpGoods(fryPlate.OutOfPlate());
                    }
                }
                //玩家手上有东西
                else
                {
                    //烤盘上没有东西
                    if (fryPlate.food == null)
                    {
                        // Finished result food cannot go back on the plate, and it is refused
                        // without a tip.
                        if (player.handsGoods._EntityType == EntityType.Net_ResultFood && ((Net_ResultFood)player.handsGoods).MadeOver)
                        {
                            return;
                        }
                        if (fryPlate.IsFood(player.handsGoods))
                        {
                            // Nothing can be added while the plate holds overdone material; the
                            // player sees a tip.
                            if (fryPlate.HasOverdoneFoodMaterial())
                            {
                                player.Tips("已烧焦，无法添加！");
                                return;
                            }
                            // PutDownGoods empties the hands only after every check has passed, so
                            // a refused item stays held.
                            fryPlate.PutInFoodMaterial(player, player.PutDownGoods());

                        }
                    }
                    //烤盘上有东西
                    else
                    {
                        // When the plate is occupied, the held item goes in only if the plate's
                        // CanCombine accepts it.
                        if (fryPlate.CanCombine(player.handsGoods))
                        {
                            fryPlate.Combine(player.PutDownGoods());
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
