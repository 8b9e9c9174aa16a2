/*
 * Bubble over a fry plate. Each added item is linked to this bubble and to the plate food's
 * material of the same type. An extra x marker sprite is toggled and, on the room owner, synced
 * using the plate's object id. Hide, Clear and CloseAndClear each turn the marker off before
 * running the base behaviour.
 */
using UnityEngine;

public class Net_FryPlateBubble : Net_Bubble
{
    public Net_FryPlate fryPlate;
    public SpriteRenderer x;


    public override void InitEntity()
    {
        // x must be found before base.InitEntity, because that call ends in Hide, and the override
        // here touches x.
        x = transform.Find("x").GetComponent<SpriteRenderer>();
        base.InitEntity();
    }

    public override void InitBubble()
    {
        base.InitBubble();
        _BubbleType = BubbleType.FryPlateBubble;
    }

    public void SetFryPlate(Net_FryPlate fryPlate)
    {
        this.fryPlate = fryPlate;
    }

    public override Net_BubbleItem AddItem(BubbleItemType type, string spritename)
    {
        // fryPlate must be set first, and the spawned prefab must be a Net_FryPlateBubbleItem for
        // the cast to yield an item.
        Net_FryPlateBubbleItem bubbleItem = base.AddItem(type, spritename) as Net_FryPlateBubbleItem;
        bubbleItem.SetBubble(this);
        // The item type is cast straight to a material type, which relies on the two enums sharing
        // numeric values.
        bubbleItem.SetFoodMaterial(fryPlate.food.GetFoodMaterial((FoodMaterialType)type));
        return bubbleItem;
    }

    public override void Hide()
    {
        ShowXSprite(false);
        base.Hide();
    }

    public override void Clear()
    {
        ShowXSprite(false);
        base.Clear();
    }

    public void ShowXSprite(bool show = true)
    {
        // Only a real change is applied and sent, so repeated calls with the same value send
        // nothing.
        if (x.enabled != show)
        {
            x.enabled = show;
            if (ty.tyConfig.isRoomOwer() && fryPlate)
            {
                msgServerFryPlateBubbleSetX.getMe().Send(fryPlate.syncobj.m_objectId, show);
            }
        }
    }

    public override void CloseAndClear()
    {
        ShowXSprite(false);
        base.CloseAndClear();
    }
}
