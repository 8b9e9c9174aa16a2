/*
 * Handles a customer standing at a serving table. On the room owner it enters Waiting, draws a
 * random food-material combination bounded by the level's minFoodM and maxFoodM, shows that
 * combination in a needs bubble, and sends it once its sync id exists. IsMeetNeeds checks
 * delivered materials against the wanted ones. AcceptFood hides the food, shows thanks, and after
 * short delays removes the food, the bubble and the guest.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Net_Guest : BaseEntity
{
    
    private Net_GuestNeedsBubble bubble;
    public int index;
    public Transform bubbleRoot;
    public ty.baseSyncObject syncobj;
    public GuestState State;
    public Net_GuestEmojiEvent emoji;
    private List<FoodMaterialType> needs = new List<FoodMaterialType>();
    /// <summary>
    /// The setter swaps in a new list without updating the bubble.
    /// </summary>
    public List<FoodMaterialType> Needs { get => needs; set => needs = value; }

    #region Cycle Method

    public override void InitEntity()
    {
        base.InitEntity();

        _EntityType = EntityType.Net_Guest;

        bubbleRoot = transform.Find("root");
        syncobj = GetComponent<ty.baseSyncObject>();
        // The bubble lives under the "root" child and is removed separately in ShowThanks.
        bubble = Singleton<Net_BubbleManager>.Instance.Create("Prefabs/TwoGame/Bubble/GuestNeedsBubble", bubbleRoot) as Net_GuestNeedsBubble;
        emoji = GetComponent<Net_GuestEmojiEvent>();
        
    }
    protected override void Start()
    {
        InitGuest();
    }
    #endregion

    public void InitGuest()
    {
        // Only the room owner draws needs; other clients fill theirs from the init message.
        if (ty.tyConfig.isRoomOwer() == true)
        {
            SetState(GuestState.Waiting);
            int lowerLimitWeight = GlobalData.Instance.CurLevelConfig.minFoodM;
            int upperLimitWeight = GlobalData.Instance.CurLevelConfig.maxFoodM;
            needs = Singleton<Net_FoodMaterialManager>.Instance.RandomCreateCombination(lowerLimitWeight, upperLimitWeight);
            InitBubble(needs);
        }
    }
    public IEnumerator Send()
    {
        while (syncobj.m_objectId == 0)
        {
            yield return 1;
        }
        // Sends the guest's id with its needs, so clients show the same combination.
        msgServerNPC_Guest_Init.getMe().Send(syncobj.m_objectId, needs);
    }
    public void InitBubble(List<FoodMaterialType> needs)
    {
        bubble.SetNeeds(needs);
        bubble.SetGuest(this);
        ShowBubble();
        if (ty.tyConfig.isRoomOwer() == true) StartCoroutine(Send());
    }

    public void SetState(GuestState state)
    {
        // An unchanged state is skipped, so no duplicate state message is sent.
        if (State != state)
        {
            State = state;
            if (ty.tyConfig.isRoomOwer() == true)
            {
                msgServerNPC_Guest_State.getMe().Send(syncobj.m_objectId, state);
            }
        }
    }

    /// <summary>
    /// 是否符合需求
    /// </summary>
    /// <param name="foodMaterials"></param>
    /// <returns></returns>
    public bool IsMeetNeeds(List<FoodMaterialType> foodMaterials)
    {
        // Equal count plus every need being contained; duplicates are not counted, so needs [A, A]
        // against [A, B] passes, because A is found both times.
        if (foodMaterials.Count != needs.Count)
        {
            return false;
        }
        for (int i = 0; i < needs.Count; i++)
        {
            if (foodMaterials.Contains(needs[i]) == false)
            {
                return false;
            }
        }
        return true;
    }
    /// <summary>
    /// 客人收下食物后，食物会被删除，客人显示感谢
    /// </summary>
    public void AcceptFood(Net_ResultFood food)
    {
        Log.LogMsg($"[客人] ID:{GetObjId()} 收下食物 {food}");
        SetState(GuestState.HasBought);

        // The food is reparented onto the guest and hidden now, and removed from EntityManager
        // after 0.5 s.
        food.transform.parent = transform;
        food.transform.localPosition = Vector3.zero;
        food.HideFood();

        ShowThanks();

        DG.Tweening.DOVirtual.DelayedCall(0.5f, () =>
        {
            // 食物消失
            Singleton<EntityManager>.Instance.RemoveEntity(food.GetObjId());
        });
    }
    /// <summary>
    /// 客人显示道谢 bubble
    /// </summary>
    public void ShowThanks()
    {
        bubble.ShowThanks();
        // After 1 s the bubble goes, then the guest; RemoveGuest already removes the entity if the
        // guest is in a side list.
        DG.Tweening.DOVirtual.DelayedCall(1f, () => 
        {
            // 气泡消失，客人从 Net_GuestManager 中移除
            Singleton<EntityManager>.Instance.RemoveEntity(bubble.GetObjId());
            Singleton<Net_GuestManager>.Instance.RemoveGuest(GetObjId());
            Singleton<EntityManager>.Instance.RemoveEntity(GetObjId());//客机的客人不在管理器的列表里

        });
        // The thanks message is sent at once, not after the delay.
        if (ty.tyConfig.isRoomOwer() == true)
        {
            msgServerNPC_Guest_Thanks.getMe().Send(syncobj.m_objectId);
        }
    }
    // 气泡管理
    public void ShowBubble()
    {
        bubble.Show();
    }
    public void HideBubble()
    {
        bubble.Hide();
    }
}
