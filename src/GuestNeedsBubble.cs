/*
 * Bubble listing the ingredients a guest wants, with one item per need using each ingredient's
 * normal image. A hidden Thanks text is revealed by ShowThanks, which also hides the items when
 * the order is done.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class GuestNeedsBubble : Bubble
{
	//客人需求气泡
	private Guest guest;

	private List<FoodMaterialType> needs = new List<FoodMaterialType>();
	public TextMeshPro Thanks;
	public override void InitBubble()
	{
		base.InitBubble();
		_BubbleType = BubbleType.GuestNeedsBubble;
		// InitBubble looks up the Thanks child, so the bubble prefab needs a child of that name.
		Thanks = transform.Find("Thanks").GetComponent<TextMeshPro>();
		Thanks.enabled = false;
    }

    public void SetGuest(Guest guest)
    {
        this.guest = guest;
    }

    public void SetNeeds(List<FoodMaterialType> needs)
    {
        // The caller's list is kept by reference, not copied.
        this.needs = needs;
        SetItems(needs);
    }
    //根据需求生成
    public void SetItems(List<FoodMaterialType> needs)
    {
        //生成需求精灵
        for(int i = 0; i < needs.Count; i++)
        {
            (AddItem((BubbleItemType)needs[i], BaseFoodMaterial.GetImgNameNormal(needs[i])) as GuestNeedsBubbleItem).SetItem(needs[i]);
        }
    }
    
   
    //完成订单
    public void ShowThanks()
    {
        Thanks.enabled = true;
        HideItem();
    }

}
