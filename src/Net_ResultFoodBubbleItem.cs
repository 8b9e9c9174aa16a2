/*
 * Result food icon that records which material it stands for.
 */
using TMPro;
using UnityEngine;

public class Net_ResultFoodBubbleItem : Net_BubbleItem
{
    private Net_BaseFoodMaterial foodMaterial;

    public void SetFoodMaterial(Net_BaseFoodMaterial foodMaterial)
    {
        this.foodMaterial = foodMaterial;
    }
}
