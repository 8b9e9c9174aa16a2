/*
 * Lets a player throw away whatever they hold: the item leaves the player's hands and is passed to
 * the waste bin.
 */
using UnityEngine;

public class RespondWestbin : BaseRespond
{
    public Westbin westbin;
    private void Awake()
    {
        westbin = GetComponent<Westbin>();
    }

    public override void Respond(int entityId)
    {
        BaseEntity entity = EntityManager.Instance.GetEntity(entityId);
        if (entity)
        {
            PlayerEntity playerEntity = entity as PlayerEntity;
            // handsGoods is tested as a Unity object, so a destroyed held object counts as empty
            // hands.
            if (playerEntity && playerEntity.handsGoods)
            {
                BaseEntity goods = playerEntity.PutDownGoods();
                westbin.DropLitter(goods);
            }
        }
    }
}
