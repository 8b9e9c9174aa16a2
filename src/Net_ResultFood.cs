/*
 * Represents a plate that collects ingredients. BuyFoodMaterial or AddFoodMaterial attaches each
 * item, links it back through its food field, places it at the pancake slot or the next side slot,
 * and adds a bubble icon. UpdateFood drives each attached item's cooking timer. CanCombine and
 * Combine merge single ingredients or whole plates, allowing one pancake and no duplicate types.
 * OutOfPlate ends cooking and rebuilds the bubble, and the room owner mirrors parenting, sprite
 * and visibility changes through messages keyed by the baseSyncObject id.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ty;
using UnityEngine;

/// <summary>
/// 合成结果食物
/// </summary>
public class Net_ResultFood : BaseEntity
{
    /// <summary>
    /// Player read by each ingredient's player property when deciding who gets burnt feedback.
    /// </summary>
    public Net_PlayerEntity owner;
    public SpriteRenderer spriteRender;
    public Sprite overdownSprite;
    public Sprite cookSprite;

    /// <summary>
    /// 所有原材料
    /// </summary>
    List<Net_BaseFoodMaterial> foodMaterials = new List<Net_BaseFoodMaterial>();
    /// <summary>
    /// Holds every ingredient, including the pancake, in the order added; foodMaterials above holds
    /// only non-pancake items, and its count chooses their slot.
    /// </summary>
    public List<Net_BaseFoodMaterial> AllFoodMaterials=new List<Net_BaseFoodMaterial>();

    /// <summary>
    /// Latest pancake added; CanCombine uses it to allow at most one pancake when plates merge.
    /// </summary>
    Net_FoodMaterialFryPancake fryPancake;
    public Transform fryPancakeTrans;
    /// <summary>
    /// Slot positions for non-pancake items, indexed by how many have been added; there must be an
    /// entry for each side ingredient the plate takes.
    /// </summary>
    public List<Transform> foodMaterialsTrans;

    public Net_ResultFoodBubble bubble;

    public Transform bubbleRoot;

    public baseSyncObject syncobj;

    /// <summary>
    /// While true, CanCombine refuses everything for this plate and refuses merging this plate into
    /// another.
    /// </summary>
    public bool MadeOver;

    public override void InitEntity()
    {
        base.InitEntity();
        _EntityType = EntityType.Net_ResultFood;
        InitResultFood();
    }
    public void InitResultFood()
    {
        // Expects a child named root as the bubble's parent; the renderer starts disabled until
        // ShowResultFoodHideOther or SetSprite enables it.
        bubbleRoot = transform.Find("root");
        spriteRender = GetComponent<SpriteRenderer>();
        spriteRender.enabled = false;
        syncobj = GetComponent<baseSyncObject>();
        bubble = Singleton<Net_BubbleManager>.Instance.Create("Prefabs/TwoGame/Bubble/ResultFoodBubble", bubbleRoot) as Net_ResultFoodBubble;
        // Gives the bubble a back reference to this plate.
        bubble.SetResultFood(this);
    }
    /// <summary>
    /// 更新食物
    /// </summary>
    public void UpdateFood()
    {
        // Each item's own cooking phase decides whether its timer moves on this call.
        for (int i = 0; i < AllFoodMaterials.Count; i++)
        {
            AllFoodMaterials[i].UpdateCooking();
        }
    }
    /// <summary>
    /// 获取合成的食物
    /// </summary>
    /// <returns></returns>
    public List<Net_BaseFoodMaterial> GetResultFood()
    {
        // Returns the live list rather than a copy, so changes by callers affect the plate.
        return AllFoodMaterials;
    }

    public List<FoodMaterialType> GetResultFoodType()
    {
        List<FoodMaterialType> list = new List<FoodMaterialType>();
        for (int i = 0; i < AllFoodMaterials.Count; i++)
        {
            list.Add(AllFoodMaterials[i]._FoodMaterialType);
        }
        return list;
    }
    /// <summary>
    /// 购买原材料
    /// </summary>
    /// <param name="foodMaterial"></param>
    public void BuyFoodMaterial(Net_BaseFoodMaterial foodMaterial)
    {
        // The pancake goes to its own slot, and each side ingredient takes the next slot; for
        // example, the first uses foodMaterialsTrans[0] and the third uses foodMaterialsTrans[2].
        if (foodMaterial._FoodMaterialType == FoodMaterialType.FryPancake)
        {
            fryPancake = foodMaterial as Net_FoodMaterialFryPancake;
            fryPancake.transform.position = fryPancakeTrans.position;
        }
        else
        {
            foodMaterials.Add(foodMaterial);
            foodMaterial.transform.position = foodMaterialsTrans[foodMaterials.Count - 1].position;
        }
        AllFoodMaterials.Add(foodMaterial);

        // The back link is set before parenting, so the item's player property resolves to this
        // plate's owner.
        foodMaterial.food = this;

        // SetParent snaps the item to this transform's origin and, on the room owner, sends the
        // reparent once both sync ids exist.
        foodMaterial.SetParent(this.transform);

        bubble.AddItem((BubbleItemType)foodMaterial._FoodMaterialType, foodMaterial.GetBubbleImgNameOfState());

    }
    public void AddFoodMaterial(Net_BaseFoodMaterial foodMaterial)
    {
        
        Vector3 tgtpos;
        // Same slot choice as BuyFoodMaterial, but SetParentAndPos keeps the slot's world position
        // and sends at once on the room owner.
        if (foodMaterial._FoodMaterialType == FoodMaterialType.FryPancake)
        {
            fryPancake = foodMaterial as Net_FoodMaterialFryPancake;

            tgtpos = fryPancakeTrans.position;
        }
        else
        {
            foodMaterials.Add(foodMaterial);

            tgtpos = foodMaterialsTrans[foodMaterials.Count - 1].position;
        }
        AllFoodMaterials.Add(foodMaterial);

        foodMaterial.food = this;

        foodMaterial.SetParentAndPos(transform, tgtpos);

        bubble.AddItem((BubbleItemType)foodMaterial._FoodMaterialType, foodMaterial.GetBubbleImgNameOfState());
    }
    /// <summary>
    /// 是否包含指定原料
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public bool ContainsFoodMaterial(FoodMaterialType type)
    {
        // Stops at the first match; an empty plate gives false.
        bool ret = false;
        foreach (var item in AllFoodMaterials)
        {
            if (item._FoodMaterialType == type)
            {
                ret = true;
                break;
            }

        }
        return ret;
    }
    /// <summary>
    /// 是否含有过熟的原料
    /// </summary>
    /// <returns></returns>
    public bool HasOverdoneFoodMaterial()
    {
        bool ret = false;
        // Stops at the first burnt item; an empty plate gives false.
        foreach (var item in AllFoodMaterials)
        {
            if (item.GetCookState() == FoodMaterialCookState.Overdown)
            {
                ret = true;
                break;
            }

        }
        return ret;
    }

    public bool HasUndercookedFoodMaterial()
    {
        bool ret = false;
        // True as soon as one item is Undercooked; NoCook items do not count.
        foreach (var item in AllFoodMaterials)
        {
            if (item.GetCookState() == FoodMaterialCookState.Undercooked)
            {
                ret = true;
                break;
            }

        }
        return ret;
    }

    /// <summary>
    /// 是否含有没烹饪完成的原料
    /// </summary>
    /// <returns></returns>
    public bool HasCookBadFoodMaterial()
    {
        // True when any item is not exactly Cooked, so uncooked, undercooked and burnt items all
        // count; an empty plate returns false.
        for (int i = 0; i < AllFoodMaterials.Count; i++)
        {
            if (AllFoodMaterials[i].IsCooked() == false)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// 获取原材料
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public Net_BaseFoodMaterial GetFoodMaterial(FoodMaterialType type)
    {
        Net_BaseFoodMaterial foodMaterial = null;
        // A missing type logs an error and returns null; otherwise the first added item of that
        // type is returned.
        if (ContainsFoodMaterial(type))
        {
            foreach (var item in AllFoodMaterials)
            {
                if (item._FoodMaterialType == type)
                {
                    foodMaterial = item;
                    break;
                }

            }
        }
        else
        {
            Debug.LogError("没找到对应的原材料："+type.ToString());
        }
        return foodMaterial;
    }
    /// <summary>
    /// 获取售价
    /// </summary>
    /// <returns></returns>
    public int SalePrice()
    {
        int sum = 0;
        // Adds each item's configured sellingPrice regardless of cook state; an empty plate gives
        // 0.
        for (int i = 0; i < AllFoodMaterials.Count; i++)
        {
            sum += AllFoodMaterials[i].sellingPrice;
        }
        return sum;
    }


    /// <summary>
    /// 从盘内取出
    /// </summary>
    public void OutOfPlate()
    {
        bubble.Clear();
        // The bubble is cleared and refilled so each icon shows the item's current state, and
        // EndCook freezes every timer.
        for (int i = 0; i < AllFoodMaterials.Count; i++)
        {
            AllFoodMaterials[i].EndCook();
            bubble.AddItem((BubbleItemType)AllFoodMaterials[i]._FoodMaterialType, AllFoodMaterials[i].GetBubbleImgNameOfState());
        }
        
        // On the room owner this only sends the show message; the local renderer is not enabled
        // here.
        ShowFood();

    }
    /// <summary>
    /// 设置父物体
    /// </summary>
    /// <param name="parent"></param>
    public void SetParent(baseSyncObject root,string path=null)
    {
        Transform parent = null;
        // A null root leaves parent null, which moves the plate to the scene root and sends 0 as
        // the parent id.
        if (root!=null)
        {
            parent = root.transform;
        }

        if (!string.IsNullOrEmpty(path))
        {
             // path assumes root is not null.
             parent = root.transform.Find(path);
        }

        // A path that Transform.Find cannot resolve also gives a null parent.
        transform.parent = parent;
        transform.localPosition = Vector3.zero;

        if (tyConfig.isRoomOwer())
        {
            msgServerResultFood_SetParent.getMe().Send(root != null ? root.m_objectId : 0,syncobj.m_objectId,path);
        }
   
    }

    public void SetSprite(int id)
    {
        spriteRender.enabled = true;
        // 1 selects the cooked sprite and 2 the overdone one; any other value keeps the current
        // sprite but still enables the renderer and broadcasts the id.
        switch (id)
        {
            case 1:
                spriteRender.sprite = cookSprite;
                break;
            case 2:
                spriteRender.sprite = overdownSprite;
                break;
        }

        if (tyConfig.isRoomOwer())
        {
            msgServerResultFood_SetSprite.getMe().Send(syncobj.m_objectId,id);
        }
    }


    public void HideFood()
    {
        spriteRender.enabled = false;
        if (tyConfig.isRoomOwer())
        {
            // Hidden locally at once; on the room owner the message waits in SendHide for a
            // non-zero sync id.
            StartCoroutine(SendHide());
        }
    }
    public System.Collections.IEnumerator SendHide()
    {
        // Yields every frame while the id is 0, then sends once; SendShow below works the same
        // way.
        while (syncobj.m_objectId == 0)
        {
            yield return 1;
        }
        msgServerResultFoodShowOrHide.getMe().Send(syncobj.m_objectId,false);
    }
    public void ShowFood()
    {
        if (tyConfig.isRoomOwer())
        {
            StartCoroutine(SendShow());
        }
    }
    public System.Collections.IEnumerator SendShow()
    {
        while (syncobj.m_objectId == 0)
        {
            yield return 1;
        }
        msgServerResultFoodShowOrHide.getMe().Send(syncobj.m_objectId,true);
    }


    public void DestroyBubble()
    {
        Singleton<EntityManager>.Instance.RemoveEntity(bubble.GetObjId());
    }
    public void ShowBubble()
    {
    }
    public void HideBubble()
    {
        bubble.Hide();
    }

    /// <summary>
    /// 继续加工
    /// </summary>
    public void ResumeCooking()
    {
        for (int i = 0; i < AllFoodMaterials.Count; i++)
        {
            AllFoodMaterials[i].ResumeCooking();
        }
    }

    /// <summary>
    /// 是否可以合成
    /// </summary>
    /// <param name="entity"></param>
    /// <returns></returns>
    public bool CanCombine(BaseEntity entity)
    {
        // A single ingredient is allowed only when its type is new to this plate and nothing here
        // is burnt.
        if (MadeOver)
        {
            return false;
        }

        if (entity._EntityType == EntityType.FoodMaterial)
        {
            Net_BaseFoodMaterial food = entity as Net_BaseFoodMaterial;
            if (ContainsFoodMaterial(food._FoodMaterialType) == false && HasOverdoneFoodMaterial() == false)
            {
                return true;
            }
        }
        else if (entity._EntityType == EntityType.Net_ResultFood)
        {
            Net_ResultFood food = entity as Net_ResultFood;
            // Allows at most one pancake across both plates: the check passes if this plate has
            // none, or if only this plate has one. With this plate holding FryPancake and Lettuce,
            // another plate holding only Fillet passes; one holding FryPancake fails.
            if (fryPancake == null || (fryPancake != null && food.fryPancake == null))
            {
                //食物组合里没有相同的食材，并且找到的食物没有过熟的，也没有被做过，本身也没有过熟才可以
                if (GetResultFoodType().Intersect(food.GetResultFoodType()).Count() == 0 && food.MadeOver == false && food.HasOverdoneFoodMaterial() == false && this.HasOverdoneFoodMaterial() == false)
                {
                    return true;
                }
            }


        }
        return false;
    }

    /// <summary>
    /// 合成
    /// </summary>
    /// <param name="entity"></param>
    public void Combine(Net_BaseFoodMaterial entity)
    {
        AddFoodMaterial(entity);
    }
    public void Combine(Net_ResultFood entity)
    {
        AddOtherResultFood(entity);
        // AddFoodMaterial has reparented the ingredients to this plate, so destroying the emptied
        // plate after 5 seconds leaves them in place.
        GameObject.Destroy(entity.gameObject, 5);
    }

    /// <summary>
    /// 将结果食物所有的原材料添加到自身
    /// </summary>
    /// <param name="otherfood"></param>
    void AddOtherResultFood(Net_ResultFood otherfood)
    {
        // AddFoodMaterial does not change otherfood's list, so iterating it while moving items is
        // stable; that list still references the items afterwards.
        for (int i = 0; i < otherfood.AllFoodMaterials.Count; i++)
        {
            AddFoodMaterial(otherfood.AllFoodMaterials[i]);
        }
    }

    /// <summary>
    /// 显示结果食物，隐藏其他食物
    /// </summary>
    public void ShowResultFoodHideOther()
    {
        spriteRender.enabled = true;
        // Each ingredient sprite is hidden, and SetSprite(1) then shows the plate's cooked sprite
        // and broadcasts it.
        for (int i = 0; i < AllFoodMaterials.Count; i++)
        {
            AllFoodMaterials[i].HideSprite();
        }
        SetSprite(1);
    }

    public override string ToString()
    {
        StringBuilder builder = new StringBuilder();
        builder.Append("食物包含的内容：{");
        for (int i = 0; i < AllFoodMaterials.Count; i++)
        {
            builder.Append("[");
            builder.Append(AllFoodMaterials[i]._FoodMaterialType);
            builder.Append(",");
            builder.Append(Net_BaseFoodMaterial.GetNickName(AllFoodMaterials[i]._FoodMaterialType));
            builder.Append("],");
        }
        // Drops the trailing comma, so text ending in "],[Lettuce,...]," ends in "]" before the
        // closing brace.
        builder.Remove(builder.Length - 1, 1);
        builder.Append("}");
        return builder.ToString();
    }
}
