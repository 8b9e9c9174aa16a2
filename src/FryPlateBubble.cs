/*
 * Bubble shown over a fry plate, whose items each track one ingredient of the plate's food. A
 * child sprite named x is looked up first and switched off whenever the bubble hides or clears.
 */
using UnityEngine;
public class FryPlateBubble : Bubble
{
    public FryPlate fryPlate;
    public SpriteRenderer x;

    public override void InitEntity()
    {
        
        x = transform.Find("x").GetComponent<SpriteRenderer>();
        base.InitEntity();
    }

    public override void InitBubble()
    {
        base.InitBubble();
        _BubbleType = BubbleType.FryPlateBubble;
    }

    public void SetFryPlate(FryPlate fryPlate)
    {
        this.fryPlate = fryPlate;
    }

    public override BubbleItem AddItem(BubbleItemType type, string spritename)
    {
        FryPlateBubbleItem item = (base.AddItem(type, spritename) as FryPlateBubbleItem) ;
        item.SetBubble(this);
        // The item type is cast straight to the ingredient type, so both enums must share their
        // integer values.
        item.SetFoodMaterial(fryPlate.food.GetFoodMaterial((FoodMaterialType)type));
        return item;
    }

    public override void Hide()
    {
        this.x.enabled = false;
        base.Hide();
    }


    //清空气泡内容
    public override void Clear()
    {
        this.x.enabled = false;
        base.Clear();
    }

    public override void CloseAndClear()
    {
        this.x.enabled = false;
        base.CloseAndClear();
    }
}
