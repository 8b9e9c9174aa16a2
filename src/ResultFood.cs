/*
 * Models a dish made of food materials that can cook on a plate, merge with other materials or
 * dishes, and be handed out. Each added material is parented under the sprite's transform, placed
 * at a slot, linked back to this dish, and listed in AllFoodMaterials and in a ResultFoodBubble.
 * The fry pancake takes its own slot and field, while other materials fill foodMaterialsTrans in
 * order. The state queries scan AllFoodMaterials, and OutOfPlate ends cooking and rebuilds the
 * bubble to show the final state.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

public class ResultFood : BaseEntity
{
    public SpriteRenderer spriteRender;
    public Sprite overdownSprite;
    public Sprite cookSprite;


    /// <summary>
    /// Holds only the non-pancake materials; its count picks the next slot in foodMaterialsTrans.
    /// </summary>
    private List<BaseFoodMaterial> foodMaterials = new List<BaseFoodMaterial>();
    public List<BaseFoodMaterial> AllFoodMaterials = new List<BaseFoodMaterial>();
    private FoodMaterialFryPancake fryPancake;

    public Transform fryPancakeTrans;
    public List<Transform> foodMaterialsTrans;
    public ResultFoodBubble bubble;
    public Transform bubbleRoot;
    public bool MadeOver = false;


    /// <summary>
    /// The sprite is hidden until ShowFood or ShowResultFoodHideOther, and the bubble is created
    /// under the root child.
    /// </summary>
    public override void InitEntity()
    {
        base.InitEntity();
        _EntityType = EntityType.ResultFood;
        InitResultFood();
    }



    public void InitResultFood()
    {
        spriteRender = GetComponent<SpriteRenderer>();
        spriteRender.enabled = false;
        bubbleRoot = transform.Find("root");
        bubble = BubbleManager.Instance.Create("Prefabs/OneGame/Bubble/ResultFoodBubble", bubbleRoot) as ResultFoodBubble;
        bubble.SetResultFood(this);
    }

    public void UpdateFood()
    {
        for (int i = 0; i < AllFoodMaterials.Count; i++)
        {
            AllFoodMaterials[i].UpdateCooking();
        }
    }

    public List<BaseFoodMaterial> GetResultFood()
    {
        return AllFoodMaterials;
    }

    public List<FoodMaterialType> GetResultFoodType()
    {
        List<FoodMaterialType> types = new List<FoodMaterialType>();
        for (int i = 0; i < AllFoodMaterials.Count; i++)
        {
            types.Add(AllFoodMaterials[i]._FoodMaterialType);
        }
        return types;
    }

    /// <summary>
    /// 添加食材
    /// </summary>
    /// <param name="foodMaterial"></param>
    public void AddFoodMaterial(BaseFoodMaterial foodMaterial)
    {
        // The pancake goes to fryPancakeTrans; the n-th other material goes to slot n-1, e.g. the
        // third non-pancake material lands at foodMaterialsTrans[2], so the list needs at least as
        // many slots as such materials.
        if (foodMaterial._FoodMaterialType == FoodMaterialType.FryPancake)
        {
            fryPancake = foodMaterial as FoodMaterialFryPancake;
            fryPancake.transform.position = fryPancakeTrans.position;
        }
        else
        {
            foodMaterials.Add(foodMaterial);
            foodMaterial.transform.position = foodMaterialsTrans[foodMaterials.Count - 1].position;
        }
        AllFoodMaterials.Add(foodMaterial);
        foodMaterial.transform.parent = spriteRender.transform;
        foodMaterial.food = this;
        bubble.AddItem((BubbleItemType)foodMaterial._FoodMaterialType, foodMaterial.GetBubbleImgNameOfState());
    }

    public bool ContainsFoodMaterial(FoodMaterialType type)
    {
        bool r = false;
        foreach (var item in AllFoodMaterials)
        {
            if (item._FoodMaterialType == type)
            {
                r = true;
                break;
            }
        }
        return r;
    }

    public bool HasOverdoneFoodMaterial()
    {
        bool r = false;
        foreach (var item in AllFoodMaterials)
        {
            if (item.GetCookState() == FoodMaterialCookState.Overdown)
            {
                r = true;
                break;
            }
        }
        return r;
    }
    public bool HasUndercookedFoodMaterial()
    {
        bool r = false;
        foreach (var item in AllFoodMaterials)
        {
            if (item.GetCookState() == FoodMaterialCookState.Undercooked)
            {
                r = true;
                break;
            }
        }
        return r;
    }

    /// <summary>
    /// True as soon as any material reports it is not cooked, whatever its exact cook state.
    /// </summary>
    public bool HasCookBadFoodMaterial()
    {
        for (int i = 0; i < AllFoodMaterials.Count; i++)
        {
            if (!AllFoodMaterials[i].IsCooked()) return true;
        }
        return false;
    }


    public void ResumeCooking()
    {
        for (int i = 0; i < AllFoodMaterials.Count; i++)
        {
            AllFoodMaterials[i].ResumeCooking();
        }
    }

    /// <summary>
    /// Returns the first material of the given type, or null after logging an error when none is
    /// present.
    /// </summary>
    public BaseFoodMaterial GetFoodMaterial(FoodMaterialType type)
    {
        BaseFoodMaterial r = null;
        if (ContainsFoodMaterial(type))
        {
            foreach (var item in AllFoodMaterials)
            {
                if (item._FoodMaterialType == type)
                {
                    r = item;
                    break;
                }
            }
        }
        else
        {
            Debug.LogError("没找到对应的原材料：" + type);
        }
        return r;
    }

    /// <summary>
    /// Sums sellingPrice over every material, e.g. 3 and 5 give 8; an empty dish is worth 0.
    /// </summary>
    public int SalePrice()
    {
        int r = 0;
        for (int i = 0; i < AllFoodMaterials.Count; i++)
        {
            r += AllFoodMaterials[i].sellingPrice;
        }
        return r;
    }

    /// <summary>
    /// 脱离盘子
    /// </summary>
    public void OutOfPlate()
    {
        bubble.Clear();
        for (int i = 0; i < AllFoodMaterials.Count; i++)
        {
            AllFoodMaterials[i].EndCook();
            bubble.AddItem((BubbleItemType)AllFoodMaterials[i]._FoodMaterialType, AllFoodMaterials[i].GetBubbleImgNameOfState());
        }
        // Only the sprite is swapped here; the renderer stays as it was until ShowFood or
        // ShowResultFoodHideOther enables it.
        if (HasOverdoneFoodMaterial())
        {
            spriteRender.sprite = overdownSprite;
        }
    }

    /// <summary>
    /// 隐藏食物
    /// </summary>
    public void HideFood()
    {
        spriteRender.enabled = false;
    }
    /// <summary>
    /// 显示食物
    /// </summary>
    public void ShowFood()
    {
        spriteRender.enabled = true;
    }

    public void DestroyBubble()
    {
        // 使用新的实体管理系统销毁汽泡
        EntityManager.Instance.RemoveEntity(bubble.GetObjId());
    }
    /// <summary>
    /// 显示气泡
    /// </summary>
    public void ShowBubble()
    {
    }
    /// <summary>
    /// 隐藏气泡
    /// </summary>
    public void HideBubble()
    {
        bubble.Hide();
    }

    /// <summary>
    /// 判断另一个实体能否和自己合成
    /// </summary>
    /// <param name="entity"></param>
    /// <returns></returns>
    public bool CanCombine(BaseEntity entity)
    {
        // A dish with MadeOver set accepts nothing more.
        if (MadeOver) return false;
        if (entity._EntityType == EntityType.FoodMaterial)
        {
            var food = entity as BaseFoodMaterial;
            // A single material fits only if its type is not already present and nothing here is
            // overdone.
            if (!ContainsFoodMaterial(food._FoodMaterialType) && !HasOverdoneFoodMaterial())
            {
                return true;
            }
        }
        else if (entity._EntityType == EntityType.ResultFood)
        {
            var food = entity as ResultFood;
            // Two dishes can merge unless both carry a pancake; they must also share no material
            // type, the other must not have MadeOver set, and neither may be overdone. E.g.
            // {pancake, egg} with {ham} passes, with {egg} fails.
            if (fryPancake == null|| (fryPancake != null && food.fryPancake==null))//一般食物 优先置于煎饼上
            {
                if (GetResultFoodType().Intersect(food.GetResultFoodType()).Count() == 0)
                {
                    if (!food.MadeOver && !food.HasOverdoneFoodMaterial() && !HasOverdoneFoodMaterial())
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }
    public void Combine(BaseFoodMaterial entity)
    {
        AddFoodMaterial(entity);
    }
    public void Combine(ResultFood entity)
    {
        AddOtherResultFood(entity);//食物之间的进行入锅合并
        // The other dish's materials are re-parented into this one first, then its own game object
        // is destroyed.
        Destroy(entity.gameObject);
    }

    private void AddOtherResultFood(ResultFood otherfood)
    {
        for (int i = 0; i < otherfood.AllFoodMaterials.Count; i++)
        {
            AddFoodMaterial(otherfood.AllFoodMaterials[i]);
        }
    }

    public void ShowResultFoodHideOther()
    {
        spriteRender.enabled = true;
        for (int i = 0; i < AllFoodMaterials.Count; i++)
        {
            AllFoodMaterials[i].HideSprite();
        }
    }

    public override string ToString()
    {
        StringBuilder sb = new StringBuilder();
        sb.Append("食物包含的内容：{");
        for (int i = 0; i < AllFoodMaterials.Count; i++)
        {
            sb.Append("[");
            sb.Append(AllFoodMaterials[i]._FoodMaterialType);
            sb.Append(",");
            sb.Append(BaseFoodMaterial.GetNickName(AllFoodMaterials[i]._FoodMaterialType));
            sb.Append("],");
        }
        // Removes the last character, which is the trailing comma when there is at least one
        // material.
        sb.Remove(sb.Length - 1, 1);
        sb.Append("}");
        return sb.ToString();
    }
}
