/*
 * Bubble showing what a guest wants, with one item per needed material type drawn using that
 * material's normal image. It also holds a Thanks text that starts hidden; ShowThanks reveals it
 * and hides the item root.
 */
using System.Collections.Generic;
using UnityEngine;

public class Net_GuestNeedsBubble : Net_Bubble
{
    private List<FoodMaterialType> needs = new List<FoodMaterialType>();
    private Net_Guest guest;

    public TMPro.TextMeshPro Thanks;

    public override void InitBubble()
    {
        base.InitBubble();
        _BubbleType = BubbleType.GuestNeedsBubble;
        Thanks = transform.Find("Thanks").GetComponent<TMPro.TextMeshPro>();
        Thanks.enabled = false;
    }

    public void SetGuest(Net_Guest guest)
    {
        this.guest = guest;
    }

    public void SetNeeds(List<FoodMaterialType> needs)
    {
        // Keeps the caller's list itself and adds items without clearing, so a second call without
        // Clear adds a second set of icons.
        this.needs = needs;
        SetItems(needs);
    }

    public void SetItems(List<FoodMaterialType> needs)
    {
        for (int i = 0; i < needs.Count; i++)
        {
            // The material type is cast to an item type, which relies on the two enums sharing
            // numeric values.
            Net_GuestNeedsBubbleItem bubbleItem = AddItem((BubbleItemType)needs[i], Net_BaseFoodMaterial.GetImgNameNormal(needs[i])) as Net_GuestNeedsBubbleItem;
            bubbleItem.SetItem(needs[i]);
        }
    }

    public void ShowThanks()
    {
        Thanks.enabled = true;
        HideItem();
    }
}
