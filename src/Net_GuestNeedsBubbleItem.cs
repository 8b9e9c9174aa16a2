/*
 * Icon for one guest need; its visible sprite comes from the base class.
 */
using UnityEngine;

public class Net_GuestNeedsBubbleItem : Net_BubbleItem
{
    public void SetItem(FoodMaterialType type)
    {
    }
}
