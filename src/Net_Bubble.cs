/*
 * Base bubble entity. It finds its background sprite and item root, starts hidden, and spawns item
 * prefabs under the root from a path chosen by its bubble type. Subclasses set the bubble type in
 * InitBubble after calling the base, so AddItem picks the matching prefab. Show and Hide switch
 * the background, the root and every spawned item together, while Clear destroys the items and
 * empties the list.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class Net_Bubble : BaseEntity
{
    public SpriteRenderer image;
    public Transform root;
    public List<Net_BubbleItem> itemList = new List<Net_BubbleItem>();
    public BubbleType _BubbleType;
    public RectTransform rectTransform;

    public override void InitEntity()
    {
        base.InitEntity();
        _EntityType = EntityType.Bubble;
        // BG is looked up before InitBubble because the Hide call at the end of InitBubble
        // disables this renderer.
        image = transform.Find("BG").GetComponent<SpriteRenderer>();
        InitBubble();
    }

    public virtual void InitBubble()
    {
        rectTransform = GetComponent<RectTransform>();
        root = transform.Find("root");
        Hide();
    }

    public virtual Net_BubbleItem AddItem(BubbleItemType type, string spritename)
    {
        string path = GetPath(_BubbleType);
        // The prefab is created under root and must carry a Net_BubbleItem component, and the new
        // item is tracked in itemList for Clear, Show and Hide.
        Net_BubbleItem bubbleItem = ProResourcesManager.Instance.Create(path, root, false).GetComponent<Net_BubbleItem>();
        bubbleItem.SetSprite(spritename);
        itemList.Add(bubbleItem);
        return bubbleItem;
    }

    public string GetPath(BubbleType type)
    {
        // Any bubble type not listed falls through and returns the empty path.
        string path = "";
        switch (type)
        {
            case BubbleType.FryPlateBubble:
                path = "Prefabs/TwoGame/Bubble/FryPlateBubbleItem";
                break;
            case BubbleType.ResultFoodBubble:
                path = "Prefabs/TwoGame/Bubble/ResultFoodBubbleItem";
                break;
            case BubbleType.GuestNeedsBubble:
                path = "Prefabs/TwoGame/Bubble/GuestNeedsBubbleItem";
                break;
        }
        return path;
    }


    public virtual void Clear()
    {
        // Destroy only takes effect at the end of the frame, so the list is emptied explicitly
        // rather than relying on the objects disappearing.
        for (int i = itemList.Count - 1; i >= 0; i--)
        {
            Destroy(itemList[i].gameObject);
        }
        itemList.Clear();
    }

    public virtual void CloseAndClear()
    {
        // Unlike Hide, this turns off only the background and leaves root's active state as it
        // was.
        image.enabled = false;
        Clear();
    }

    public virtual void Show()
    {
        image.enabled = true;
        root.gameObject.SetActive(true);
        for (int i = 0; i < itemList.Count; i++)
        {
            itemList[i].gameObject.SetActive(true);
        }
    }

    public virtual void Hide()
    {
        image.enabled = false;
        root.gameObject.SetActive(false);
        for (int i = 0; i < itemList.Count; i++)
        {
            itemList[i].gameObject.SetActive(false);
        }
    }

    public virtual void HideItem()
    {
        // Hides the item root but leaves the background visible, which lets ShowThanks keep the
        // bubble shell.
        root.gameObject.SetActive(false);
    }
}
