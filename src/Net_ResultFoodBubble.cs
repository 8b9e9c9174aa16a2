/*
 * Bubble attached to a result food. Each added item is linked to the food's material of the
 * matching type. Every frame the bubble moves to the food's bubbleRoot, so it follows the food.
 */
using UnityEngine;

public class Net_ResultFoodBubble : Net_Bubble
{
    private Net_ResultFood resultFood;

    public override void InitBubble()
    {
        base.InitBubble();
        _BubbleType = BubbleType.ResultFoodBubble;
    }

    public void SetResultFood(Net_ResultFood resultFood)
    {
        this.resultFood = resultFood;
    }

    public override Net_BubbleItem AddItem(BubbleItemType type, string spritename)
    {
        Net_ResultFoodBubbleItem bubbleItem = base.AddItem(type, spritename) as Net_ResultFoodBubbleItem;
        // resultFood must be set through SetResultFood before any item is added.
        bubbleItem.SetFoodMaterial(resultFood.GetFoodMaterial((FoodMaterialType)type));
        return bubbleItem;
    }

    private void Update()
    {
        if (resultFood != null)
        {
            transform.position = resultFood.bubbleRoot.position;
        }
    }
}
