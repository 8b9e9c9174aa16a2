/*
 * Models one cookable ingredient. At initialization it copies cost, price and timing values from
 * the config row chosen by _FoodMaterialType. While foodMaterialState is Cooking, UpdateCooking
 * adds frame time to cookingTime and moves foodMaterialCookState from Undercooked to Cooked to
 * Overdown as each threshold is crossed, swapping the sprite each time. On the room owner, sprite,
 * hide and reparent actions are also sent as messages keyed by the baseSyncObject id, some only
 * once that id is non-zero. The owning Net_ResultFood, held in food, supplies the plate and player
 * used for burnt feedback, so food must be set before an item can burn.
 */
using System.Collections;
using UnityEngine;
using ty;

/// <summary>
/// 原材料基类
/// </summary>
public class Net_BaseFoodMaterial : BaseEntity
{
    /// <summary>
    /// Row index into the FoodMaterialConfig table, copied in GetConfig; GetImgNameNormal and both
    /// state image lookups read the table row at this value.
    /// </summary>
    public int id;
    /// <summary>
    /// 成本
    /// </summary>
    public int cost;
    /// <summary>
    /// 售价
    /// </summary>
    public int sellingPrice;
    /// <summary>
    /// 成熟时间
    /// </summary>
    public float cookedTime;
    /// <summary>
    /// 过熟时间
    /// </summary>
    public float overdoneTime;

    /// <summary>
    /// 烹饪的时间
    /// </summary>
    public float cookingTime;

    /// <summary>
    /// 剩余时间
    /// </summary>
    public float leftTime
    {
        get
        {
            // Counts down to the next threshold. With cookedTime 5, overdoneTime 8 and cookingTime
            // 3, an Undercooked or NoCook item reports 2. At cookingTime 6 a Cooked item also
            // reports 2, while Overdown or any other state reports 0.
            float t = 0;
            if (foodMaterialCookState == FoodMaterialCookState.Undercooked || foodMaterialCookState == FoodMaterialCookState.NoCook)
            {
                t = cookedTime - cookingTime;
            }
            else if (foodMaterialCookState == FoodMaterialCookState.Cooked)
            {
                t = overdoneTime - cookingTime;
            }

            return t;
        }
    }

    public FoodMaterialCookState NextCookState
    {
        get
        {
            // Returns the enum value one above the current state; Overdown and any value above it
            // return themselves, so stepping stops there.
            if (foodMaterialCookState >= FoodMaterialCookState.Overdown)
            {
                return foodMaterialCookState;
            }
            else
            {
                return foodMaterialCookState+1;
            }
        }
    }

    public string NextStateShowName
    {
        get
        {
            string name = "";
            // Names the state the item moves to next: Undercooked maps to the cooked name, Cooked
            // to the overdone name and Overdown to an already-overdone text. NoCook and any other
            // value give an empty string.
            switch (foodMaterialCookState)
            {
                case FoodMaterialCookState.Undercooked:
                    name = "成熟";
                    break;
                case FoodMaterialCookState.Cooked:
                    name = "过熟";
                    break;
                case FoodMaterialCookState.Overdown:
                    name = "已过熟";
                    break;
                case FoodMaterialCookState.NoCook:
                    break;
                default:
                    break;
            }
            return name;
        }
    }

    /// <summary>
    /// Cooking phase: UpdateCooking advances only while this is Cooking; StartCooking and
    /// ResumeCooking set it, and EndCook switches it to Cooked so the timer freezes.
    /// </summary>
    FoodMaterialState foodMaterialState;
    /// <summary>
    /// Doneness read by GetCookState and the image lookups; only StartCooking, ResumeCooking,
    /// ChangeFoodMaterialCookState and UpdateCooking change it.
    /// </summary>
    FoodMaterialCookState foodMaterialCookState;

    /// <summary>
    /// Set by each subclass's InitFoodMaterial override before base.InitFoodMaterial runs, because
    /// GetConfig picks the config row from it.
    /// </summary>
    public FoodMaterialType _FoodMaterialType;

    public SpriteRenderer foodSprite;
    public Net_ResultFood food;
    public Net_PlayerEntity player
    {
        // Reads and writes the owner of the plate in food, so food must be assigned first;
        // Net_ResultFood does that when the item is bought or added.
        get
        {
            return food.owner;
        }
        set
        {
            food.owner = value;
        }
    }
    public baseSyncObject syncobj;


    public override void InitEntity()
    {
        // Base initialization runs first, then the entity is tagged as FoodMaterial, then
        // components and config are loaded.
        base.InitEntity();
        _EntityType = EntityType.FoodMaterial;
        InitFoodMaterial();
    }

    public virtual void InitFoodMaterial()
    {
        // Caches the renderer and sync component that SetSprite, HideSprite and the reparent
        // methods use.
        foodSprite = GetComponent<SpriteRenderer>();
        syncobj  = GetComponent<baseSyncObject>();
        GetConfig();
    }

    void GetConfig()
    {
        // Copies price and timing values once; cookingTime is not touched here, so it keeps its
        // serialized or default value.
        FoodMaterialConfig config = Singleton<FoodMaterialManager>.Instance.GetConfig(_FoodMaterialType);
        id = config.id;
        cost= config.cost;
        sellingPrice= config.sellingPrice;
        cookedTime= config.cookedTime;
        overdoneTime= config.overdoneTime;
    }

    public FoodMaterialCookState GetCookState()
    {
        return foodMaterialCookState;
    }

    /// <summary>
    /// 是否烤熟了
    /// </summary>
    /// <returns></returns>
    public bool IsCooked()
    {
        // Only Cooked counts; Undercooked, NoCook and Overdown all return false, and the plate's
        // HasCookBadFoodMaterial relies on that.
        return foodMaterialCookState == FoodMaterialCookState.Cooked;
    }

    /// <summary>
    /// 改变状态
    /// </summary>
    /// <param name="state">改变后的状态</param>
    public void ChangeFoodMaterialCookState(FoodMaterialCookState state)
    {
        // Overwrites the state without touching cookingTime or the sprite.
        foodMaterialCookState = state;
    }
    /// <summary>
    /// 开始烹饪
    /// </summary>
    public void StartCooking()
    {
        // Resets doneness to Undercooked but keeps any cookingTime already accumulated.
        foodMaterialState = FoodMaterialState.Cooking;
        foodMaterialCookState = FoodMaterialCookState.Undercooked;
    }
    /// <summary>
    /// 继续烹饪
    /// 如果食物已经烤煳了(过熟了)，则不会变回来
    /// </summary>
    public void ResumeCooking()
    {
        foodMaterialState = FoodMaterialState.Cooking;
        // Only a NoCook item moves to Undercooked; Cooked and Overdown items keep their state and
        // timer, so a burnt item stays burnt.
        if (foodMaterialCookState == FoodMaterialCookState.NoCook)
        {
            foodMaterialCookState = FoodMaterialCookState.Undercooked;
        }
    }

    /// <summary>
    /// 结束烹饪 将食物从食物烤台拷贝到盘内时调用
    /// </summary>
    public void EndCook()
    {
        // Stops UpdateCooking from advancing the timer; the cook state is left as it was.
        foodMaterialState = FoodMaterialState.Cooked;
    }

    /// <summary>
    /// 更新烹饪进度
    /// </summary>
    public void UpdateCooking()
    {
        // The timer advances only in the Cooking phase; using Time.deltaTime means this is called
        // once per frame, which Net_ResultFood.UpdateFood does for each item on a plate.
        if (foodMaterialState == FoodMaterialState.Cooking)
        {
            cookingTime += Time.deltaTime;
            if (cookingTime >= cookedTime)
            {
                // Only Undercooked is promoted, so a NoCook item accumulates time without changing
                // state.
                if (foodMaterialCookState == FoodMaterialCookState.Undercooked)
                {
                    foodMaterialCookState = FoodMaterialCookState.Cooked;
                    Log.LogMsg("[原料] 成熟了："+_FoodMaterialType);
                    SetSprite(GetImgNameOfState());
                }
            }

            // This check runs after the cooked step in the same call, so one long frame that
            // passes both thresholds moves an item from Undercooked to Cooked and then on to
            // Overdown.
            if (cookingTime >= overdoneTime)
            {
                if (foodMaterialCookState == FoodMaterialCookState.Cooked)
                {
                    Log.LogMsg("[原料] 过熟了(焦了)：" + _FoodMaterialType);
                    // The plate is checked before this item is marked Overdown, so the sound and
                    // tip fire only for the first item on a plate that burns.
                    if (food.HasOverdoneFoodMaterial() == false)
                    {
                        // Unity's object truth test skips the feedback when the plate has no owner
                        // or the owner was destroyed.
                        if (player)
                        {
                            // The host's own player gets local audio and a local tip; for the
                            // other player the host sends audio and tip messages addressed by
                            // PlayerID.
                            if (player.IsHostPlayer())
                            {
                                //食物焦掉了，播放音频
                                Singleton<AudioManager>.Instance.Play("Prefabs/Audio/FoodBurntAudio");
                                //播放tips
                                Singleton<TipUIManager>.Instance.Open<OperationTips>().SetTipsText("糟糕！烤焦了！");
                            }
                            else if (player.IsHostOtherPlayer())
                            {
                                //食物焦掉了，播放音频
                                msgServerAudio.getMe().Send("Prefabs/Audio/FoodBurntAudio",true,false,"effect");
                                //播放tips
                                msgServerPlayerTips.getMe().Send(player.PlayerID,"糟糕！烤焦了！");
                            }
                        }
                    }
                   
                    // State and sprite change whether or not feedback was shown.
                    foodMaterialCookState = FoodMaterialCookState.Overdown;
                    SetSprite(GetImgNameOfState());
                }
            }
        }
    }

    /// <summary>
    /// 获取正常的图片名
    /// </summary>
    /// <returns></returns>
    public string GetImgNameNormal()
    {
        // The instance form indexes the table by id; the static form below indexes it by the enum
        // value cast to int.
        return StaticDatar.Get.GetJson<FoodMaterialConfig>()[id].imgBubbleNormal;
    }

    /// <summary>
    /// 获取原材料的正常图片(静态方法)
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public static string GetImgNameNormal(FoodMaterialType type)
    {
        return StaticDatar.Get.GetJson<FoodMaterialConfig>()[(int)type].imgBubbleNormal;
    }

    /// <summary>
    /// 获取原材料(在锅中)的当前状态所显示的图片
    /// </summary>
    /// <returns></returns>
    public string GetImgNameOfState()
    {
        string imname = "";
        // NoCook and any unlisted state share the undercooked image; Cooked and Overdown each have
        // their own.
        switch (foodMaterialCookState)
        {
            case FoodMaterialCookState.NoCook:
                imname = StaticDatar.Get.GetJson<FoodMaterialConfig>()[id].imgUndercooked;
                break;
            case FoodMaterialCookState.Undercooked:
                imname = StaticDatar.Get.GetJson<FoodMaterialConfig>()[id].imgUndercooked;
                break;
            case FoodMaterialCookState.Cooked:
                imname = StaticDatar.Get.GetJson<FoodMaterialConfig>()[id].imgCooked;
                break;
            case FoodMaterialCookState.Overdown:
                imname = StaticDatar.Get.GetJson<FoodMaterialConfig>()[id].imgOverdown;
                break;
            default:
                imname = StaticDatar.Get.GetJson<FoodMaterialConfig>()[id].imgUndercooked;
                break;
        }
        return imname;
    }

    public string GetBubbleImgNameOfState()
    {
        string imname="";
        // Same mapping as GetImgNameOfState, but to the bubble images shown in the plate's
        // Net_ResultFoodBubble.
        switch (foodMaterialCookState)
        {
            case FoodMaterialCookState.NoCook:
                imname = StaticDatar.Get.GetJson<FoodMaterialConfig>()[id].imgBubbleUndercooked;
                break;
            case FoodMaterialCookState.Undercooked:
                imname = StaticDatar.Get.GetJson<FoodMaterialConfig>()[id].imgBubbleUndercooked;
                break;
            case FoodMaterialCookState.Cooked:
                imname = StaticDatar.Get.GetJson<FoodMaterialConfig>()[id].imgBubbleCooked;
                break;
            case FoodMaterialCookState.Overdown:
                imname = StaticDatar.Get.GetJson<FoodMaterialConfig>()[id].imgBubbleOverdown;
                break;
            default:
                imname = StaticDatar.Get.GetJson<FoodMaterialConfig>()[id].imgBubbleUndercooked;
                break;

        }
        return imname;
    }
/// <summary>
/// 获取原材料指定状态的名称
/// </summary>
/// <param name="state"></param>
/// <returns></returns>
    string GetFoodStateName(FoodMaterialCookState state)
    {
        string name = "";
        // Any value not listed returns an empty string.
        switch (state)
        {
            case FoodMaterialCookState.NoCook:
                name = "未加工";
                break;
            case FoodMaterialCookState.Undercooked:
                name = "未成熟";
                break;
            case FoodMaterialCookState.Cooked:
                name = "成熟";
                break;
            case FoodMaterialCookState.Overdown:
                name = "过熟";
                break;
        }
        return name;
    }

    public void SetSprite(string spritename)
    {
        // Resolves the sprite from the sheet held by Net_FoodMaterialManager; only the room owner
        // sends the sprite name, keyed by this object's sync id, and it sends it at once.
        foodSprite.sprite = Net_FoodMaterialManager.Instance.foodSprites.GetSprite(spritename);

        if (tyConfig.isRoomOwer())
        {
            msgServerFoodMaterial_SetSprite.getMe().Send(syncobj.m_objectId,spritename);
        }
    }

    /// <summary>
    /// 隐藏
    /// </summary>
    public void HideSprite()
    {
        // Hidden locally at once; on the room owner the hide message waits in Send for a usable
        // sync id.
        foodSprite.enabled = false;

        if (tyConfig.isRoomOwer())
        {
            StartCoroutine(Send());
        }
    }

    public IEnumerator Send()
    {
        // Yields one frame at a time while m_objectId is 0, then sends the hide message once.
        while (syncobj.m_objectId == 0)
        {
            yield return 1;
        }
        msgServerFoodMaterialHide.getMe().Send(syncobj.m_objectId);
    }

    public void SetParent(Transform parent)
    {
        // Snaps to the parent's origin; on the room owner the parent must carry a baseSyncObject
        // for the message.
        transform.parent = parent;
        transform.localPosition = Vector3.zero;

        if (tyConfig.isRoomOwer())
        {
            baseSyncObject obj = parent.GetComponent<baseSyncObject>();
            StartCoroutine(Send(obj));
        }
    }

    public void SetParentAndPos(Transform parent, Vector3 pos)
    {
        transform.parent = parent;
        transform.position = pos;

        if (tyConfig.isRoomOwer())
        {
            // Unlike SetParent, this sends at once without waiting for either sync id, and it
            // keeps the given world position instead of the parent's origin.
            msgServerFoodMaterial_SetParentAndPos.getMe().Send(syncobj.m_objectId,parent.GetComponent<baseSyncObject>().m_objectId,pos);
        }
    }

    public IEnumerator Send(baseSyncObject obj)
    {
        // Both the parent's id and this object's id must be non-zero before the reparent message
        // is sent.
        while (obj.m_objectId ==0 || syncobj.m_objectId==0)
        {
            yield return 1;
        }
        msgServerFoodMaterialSetParent.getMe().Send(syncobj.m_objectId,obj.m_objectId);
    }

    /// <summary>
    /// 获取昵称
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public static string GetNickName(FoodMaterialType type)
    {
        string name = "";
        // Display name per type; an unlisted type returns an empty string.
        switch (type)
        {
            case FoodMaterialType.BakeSausage:
                name = "烤肠";
                break;
            case FoodMaterialType.Fillet:
                name = "里脊";
                break;
            case FoodMaterialType.FriedBreadStick:
                name = "油条";
                break;
            case FoodMaterialType.FryPancake:
                name = "面饼";
                break;
            case FoodMaterialType.Lettuce:
                name = "生菜";
                break;
            case FoodMaterialType.Shortcake:
                name = "脆饼";
                break;
            default:
                break;
        }

        return name;
    }

}
