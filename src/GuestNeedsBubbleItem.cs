/*
 * Bubble item for one guest need; SetItem receives the ingredient type.
 */
using TMPro;
using UnityEngine;
public class GuestNeedsBubbleItem : BubbleItem
{
    //状态图标

	public void SetItem(FoodMaterialType type)
	{

    }
}
