/*
 * Keeps at most one cooked food on a frying plate, cooks it every frame while a fight is running,
 * shows its materials as items in a bubble, and plays smoke while the plate holds food. Food goes
 * in through PutInFoodMaterial, more can be merged in with Combine, and it leaves through
 * OutOfPlate, which clears the bubble and stops the smoke. InitFryPlate has to run first, because
 * it finds the child transforms and smoke and creates the bubble that the other methods use. On
 * the room owner, each change to the bubble or smoke is also sent to the other clients, keyed by
 * the plate's sync object id.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Net_FryPlate : BaseEntity
{
    /// <summary>
    /// Created in InitFryPlate under bubbleRoot; every bubble method below dereferences it.
    /// </summary>
    public Net_FryPlateBubble bubble;
    public Transform bubbleRoot;
    public ty.baseSyncObject syncobj;

    public Transform foodroot;

    /// <summary>
    /// Null means the plate is empty; only PutInFoodMaterial sets it and only OutOfPlate clears it.
    /// </summary>
    public Net_ResultFood food { get; private set; }

    public override void InitEntity()
    {
        base.InitEntity();
        _EntityType = EntityType.Net_FryPlate;
    }
    protected override void Start()
    {
        InitFryPlate();
    }
    public void InitFryPlate()
    {
        bubbleRoot = transform.Find("root");
        foodroot = transform.Find("food");
        smoke = transform.Find("Smoke").GetComponent<ParticleSystem>();
        syncobj = GetComponent < ty.baseSyncObject>();
        bubble = Singleton<Net_BubbleManager>.Instance.Create("Prefabs/TwoGame/Bubble/FryPlateBubble", bubbleRoot) as Net_FryPlateBubble;
        bubble.SetFryPlate(this);
    }
    void Update()
    {
        // Cooking moves forward only in FightState.Fighting, so food on the plate does not cook at
        // other times.
        if (CommonFightManager.Instance.FightState == FightState.Fighting)
        {
            UpdateCooking();
        }
    }
    /// <summary>
    /// 锅里没有煎的食物了
    /// </summary>
    public bool PlateIsNull()
    {
        return food == null;
    }
    public bool ContainsFoodMaterial(FoodMaterialType type)
    {
        if (food == null)
        {
            return false;
        }
        return food.ContainsFoodMaterial(type);
    }
    public bool HasOverdoneFoodMaterial()
    {
        if (food == null)
        {
            return false;
        }
        return food.HasOverdoneFoodMaterial();
    }
    /// <summary>
    /// 放
    /// </summary>
    public void PutInFoodMaterial(Net_PlayerEntity player ,BaseEntity entity)
    {
        // Smoke and sound start for any entity placed here; only a Net_ResultFood is stored below.
        ShowHasFood();
        // The host player hears the sound locally; when IsHostOtherPlayer holds, the sound is sent
        // through msgServerAudio instead.
        if (player.IsHostPlayer())
        {
            // 特效音效
            Singleton<AudioManager>.Instance.Play("Prefabs/Audio/PutFoodOnFryPlateAudio", false, "effect");
        }
        else if (player.IsHostOtherPlayer())
        {
            msgServerAudio.getMe().Send("Prefabs/Audio/PutFoodOnFryPlateAudio", true, false, "effect");
        }
        if (entity._EntityType == EntityType.Net_ResultFood)
        {
            this.food = entity as Net_ResultFood;
            Log.LogMsg($"[煎板] 食物入锅：{food.GetObjId()}", LogLevel.Development, LogColor.Gray);

            // One bubble item per material, with its sprite taken from the material's current
            // state; the cast needs FoodMaterialType and BubbleItemType values to line up.
            for (int i = 0; i < food.AllFoodMaterials.Count; i++)
            {
                AddBubbleItem((BubbleItemType)food.AllFoodMaterials[i]._FoodMaterialType, food.AllFoodMaterials[i].GetBubbleImgNameOfState());
            }

            // Cooking resumes before the food is parented under the plate's "food" node, and the
            // food is placed at that node's origin.
            food.ResumeCooking();
            food.SetParent(syncobj, "food");
            food.transform.localPosition = Vector3.zero;
        }
    }

    public bool CanCombine(BaseEntity entity)
    {
        // Delegates to the held food, so the caller must first make sure PlateIsNull is false.
        return food.CanCombine(entity);
    }
    public void Combine(BaseEntity entity)
    {
        if (entity._EntityType == EntityType.Net_ResultFood)
        {
            var incomingFood= entity as Net_ResultFood;
            // Only the incoming food's materials get new bubble items; the items already shown for
            // the held food stay as they are.
            incomingFood.ResumeCooking();
            food.Combine(incomingFood);
            for (int i = 0; i < incomingFood.AllFoodMaterials.Count; i++)
            {
                AddBubbleItem((BubbleItemType)incomingFood.AllFoodMaterials[i]._FoodMaterialType, incomingFood.AllFoodMaterials[i].GetBubbleImgNameOfState());
            }
        }
    }

    public bool IsFood(BaseEntity entity)
    {
        return entity._EntityType == EntityType.Net_ResultFood || entity._EntityType == EntityType.FoodMaterial;
    }

    /// <summary>
    /// Requires food on the plate; the field is cleared before food.OutOfPlate runs, so the plate
    /// already reads as empty.
    /// </summary>
    public Net_ResultFood OutOfPlate()
    {
        CloseAndClearBubble();
        ShowNoFood();
        var temp_food = food;
        food = null;
        temp_food.OutOfPlate();
        return temp_food;
    }

    /// <summary>
    /// 周期地执行烹饪过程
    /// </summary>
    void UpdateCooking()
    {
        if (food != null)
        {
            food.UpdateFood();
            // Checked again every frame, so the X sprite turns off once no material is overdone
            // any more.
            if (food.HasOverdoneFoodMaterial())
            {
                bubble.ShowXSprite(true);
            }
            else
            {
                bubble.ShowXSprite(false);
            }
        }
    }


    public void AddBubbleItem(BubbleItemType type, string spritename)
    {
        // The bubble is shown again for every item added, which on the room owner also sends one
        // show message per item.
        ShowBubble();
        BubbleAddItem(type, spritename);
    }


    #region Bubble

    public void BubbleAddItem(BubbleItemType type, string spritename)
    {
        var item = bubble.AddItem(type, spritename) as Net_FryPlateBubbleItem;
        
        // Only the room owner sends the new item to clients.
        if (ty.tyConfig.isRoomOwer())
        {
            StartCoroutine(Send(syncobj, item, bubble, spritename));
        }

    }
    public IEnumerator Send(ty.baseSyncObject syncobj, Net_FryPlateBubbleItem item, Net_FryPlateBubble bubble, string spritename)
    {
        // A new item has no network id yet (0); this waits one frame at a time until an id
        // appears, then sends the plate id, item id, bubble path and sprite name.
        while (item.syncobj.m_objectId == 0)
        {
            yield return 1;
        }
        msgServerFryPlateBubbleItemCreate.getMe().Send(syncobj.m_objectId, item.syncobj.m_objectId, bubble.GetPath(bubble._BubbleType), spritename);
    }
    public void ShowBubble()
    {
        bubble.Show();
        if (ty.tyConfig.isRoomOwer())
        {
            msgServerFryPlateBubbleShowOrHide.getMe().Send(syncobj.m_objectId, true);
        }
    }
    public void HideBubble()
    {
        bubble.Hide();
        if (ty.tyConfig.isRoomOwer())
        {
            msgServerFryPlateBubbleShowOrHide.getMe().Send(syncobj.m_objectId, false);
        }
    }
    public void CloseAndClearBubble()
    {
        // Empties the bubble locally; other clients get the same through the close-and-clear
        // message.
        bubble.CloseAndClear();
        if (ty.tyConfig.isRoomOwer())
        {
            msgServerFryPlateBubbleCloseAndClear.getMe().Send(syncobj.m_objectId);
        }
    }
    #endregion

    public ParticleSystem smoke;
    public void ShowNoFood()
    {
        // Stopping the smoke marks an empty plate; ShowHasFood plays it again when food is put in.
        smoke.Stop();
        if (ty.tyConfig.isRoomOwer())
        {
            msgServerFryPlateShowNoFood.getMe().Send(syncobj.m_objectId);
        }
    }
    public void ShowHasFood()
    {
        smoke.Play();
        if (ty.tyConfig.isRoomOwer())
        {
            msgServerFryPlateShowHasFood.getMe().Send(syncobj.m_objectId);
        }
    }
}
