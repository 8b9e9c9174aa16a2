/*
 * A bubble entity with a BG background sprite and item sprites under a "root" child. InitEntity
 * tags it as EntityType.Bubble, takes both children and starts hidden. AddItem picks the item
 * prefab from _BubbleType, spawns it under root, sets its sprite and keeps it in itemList. Show
 * and Hide switch the background, root and every listed item together, and Clear destroys the
 * items.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 单机气泡基类：条目按气泡类型从预制体生成在 root 下，初始化后隐藏
/// </summary>
public class Bubble : BaseEntity
{
    public SpriteRenderer image;
    public Transform root;
    public List<BubbleItem> itemList = new List<BubbleItem>();
    public BubbleType _BubbleType;

    public override void InitEntity()
    {
        base.InitEntity();
        _EntityType = EntityType.Bubble;
        // The prefab must have a child named BG with a SpriteRenderer, and a child named root;
        // otherwise initialisation throws.
        image = transform.Find("BG").GetComponent<SpriteRenderer>();
        InitBubble();
    }

    public virtual void InitBubble()
    {
        root = transform.Find("root");
        // Because the bubble starts hidden, items added later sit under an inactive root until
        // Show is called.
        Hide();
    }

    public virtual BubbleItem AddItem(BubbleItemType type, string spritename)
    {
        // _BubbleType must be set before AddItem, since it selects which item prefab is spawned.
        string path = GetPath(_BubbleType);
        BubbleItem bubbleItem = ProResourcesManager.Instance.Create(path, root, false).GetComponent<BubbleItem>();
        bubbleItem.SetSprite(spritename);
        itemList.Add(bubbleItem);
        return bubbleItem;
    }

    public string GetPath(BubbleType type)
    {
        // Any bubble type not listed here leaves the path empty.
        string path = "";
        switch (type)
        {
            case BubbleType.FryPlateBubble:
                path = ProConst.Prefab_FryPlateBubbleItem;
                break;
            case BubbleType.ResultFoodBubble:
                path = ProConst.Prefab_ResultFoodBubbleItem;
                break;
            case BubbleType.GuestNeedsBubble:
                path = ProConst.Prefab_GuestNeedsBubbleItem;
                break;
        }
        return path;
    }

    //清空气泡内容
    public virtual void Clear()
    {
        for (int i = itemList.Count - 1; i >= 0; i--)
        {
            // Unity's Destroy takes effect at the end of the frame, so the items still exist until
            // then even though the list is emptied next.
            Destroy(itemList[i].gameObject);
        }
        itemList.Clear();
    }

    public virtual void CloseAndClear()
    {
        // This hides only the background; root keeps its current active state.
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

    /// <summary>
    /// 只隐藏条目，背景留着（顾客气泡用来显示感谢）
    /// </summary>
    public virtual void HideItem()
    {
        // Only root is hidden here. The background stays enabled, and each item keeps its own
        // active flag.
        root.gameObject.SetActive(false);
    }
}
