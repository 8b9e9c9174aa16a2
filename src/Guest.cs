/*
 * Models a customer who, on Start, is set to Waiting, gets a random list of wanted food material
 * types bounded by the current level's minFoodM and maxFoodM, and shows them in a
 * GuestNeedsBubble. Served food is checked with IsMeetNeeds, and AcceptFood takes it, shows thanks
 * and removes the guest a second later.
 */
using System.Collections.Generic;
using UnityEngine;

public class Guest : BaseEntity
{

    private GuestNeedsBubble bubble;
    //when create guest
    private List<FoodMaterialType> needs = new List<FoodMaterialType>();
    public int index;
    public Transform bubbleRoot;
    public GuestState State;

    public override void InitEntity()
    {
        base.InitEntity();
        _EntityType = EntityType.Guest;
    }
    protected override void Start()
    {
        InitGuest();
    }
    public void InitGuest()
    {
        State = GuestState.Waiting;
        bubbleRoot = transform.Find("root");
        bubble = BubbleManager.Instance.Create("Prefabs/OneGame/Bubble/GuestNeedsBubble", bubbleRoot) as GuestNeedsBubble;
        int min = GlobalData.Instance.CurLevelConfig.minFoodM;
        int max = GlobalData.Instance.CurLevelConfig.maxFoodM;
        needs = FoodMaterialManager.Instance.RandomCreateCombination(min, max);
        bubble.SetNeeds(needs);
        bubble.SetGuest(this);
        ShowBubble();
    }

    public List<FoodMaterialType> Needs()
    {
        return needs;
    }

    /// <summary>
    /// Sizes must match, then each needed type must appear in the offered list; for example needs
    /// {A, B} against offered {B, A} passes, while offered {A, C} fails on B.
    /// </summary>
    public bool IsMeetNeeds(List<FoodMaterialType> foodMaterials)
    {
        if (foodMaterials.Count != needs.Count) return false;
        bool result = true;
        for (int i = 0; i < needs.Count; i++)
        {
            if (!foodMaterials.Contains(needs[i]))
            {
                result = false;
                break;
            }
        }
        return result;
    }

    public void AcceptFood(ResultFood food)
    {
        Log.LogMsg($"[客人] ID:{GetObjId()} 收下食物 {food}", LogLevel.Development);
        State = GuestState.HasBought;
        food.transform.parent = transform;
        food.transform.localPosition = Vector3.zero;
        food.HideFood();
        bubble.ShowThanks();
        // After a one-second delay the food and bubble entities are removed, then GuestManager
        // drops this guest, which also removes its entity.
        DG.Tweening.DOVirtual.DelayedCall(1f, () =>
        {
            // 优先使用 EntityManager 移除汽泡实体
            EntityManager.Instance.RemoveEntity(food.GetObjId());
            EntityManager.Instance.RemoveEntity(bubble.GetObjId());

            // 从 GuestManager 移除客人
            GuestManager.Instance.RemoveGuest(GetObjId());
        });
    }

    /// <summary>
    /// 显示气泡
    /// </summary>
    public void ShowBubble()
    {
        bubble.Show();
    }
    /// <summary>
    /// 隐藏气泡
    /// </summary>
    public void HideBubble()
    {
        bubble.Hide();
    }
}
