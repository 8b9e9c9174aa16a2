/*
 * Holds the shared ingredient sprite sheet and builds ingredients. It instantiates ingredient
 * prefabs by type and picks random single ingredients or random ingredient sets that always start
 * with FryPancake. It also returns config rows from the static JSON table, indexed by type value.
 */
using System.Linq;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 原材料管理器
/// </summary>
public class Net_FoodMaterialManager : Singleton<Net_FoodMaterialManager>
{
    public FoodMaterialSprites foodSprites;
    protected override void Awake()
    {
        base.Awake();
        // Loads the sprite sheet prefab only when none was assigned;
        // Net_BaseFoodMaterial.SetSprite reads foodSprites from this instance.
        if (foodSprites == null)
        {
            GameObject obj = Singleton<ProResourcesManager>.Instance.Create("Prefabs/TwoGame/FoodMaterial/FoodMaterialSprites");
            foodSprites = obj.GetComponent<FoodMaterialSprites>();
        }
    }

    /// <summary>
    /// 创建原材料对象
    /// </summary>
    /// <param name="type">原材料类型</param>
    /// <returns></returns>
    public Net_BaseFoodMaterial CreateFoodMaterial(FoodMaterialType type)
    {
        string path= "Prefabs/TwoGame/FoodMaterial/";
        // Each listed type maps to a prefab name under the folder; an unlisted type logs an error
        // and leaves the path at the bare folder.
        switch (type)
        {
            case FoodMaterialType.BakeSausage:
                path += "FoodMaterialBakeSausage";
                break;
            case FoodMaterialType.Fillet:
                path += "FoodMaterialFillet";
                break;
            case FoodMaterialType.FriedBreadStick:
                path += "FoodMaterialFriedBreadStick";
                break;
            case FoodMaterialType.FryPancake:
                path += "FoodMaterialFryPancake";
                break;
            case FoodMaterialType.Lettuce:
                path += "FoodMaterialLettuce";
                break;
            case FoodMaterialType.Shortcake:
                path += "FoodMaterialShortcake";
                break;
            default:
                Debug.LogError("食材类型错误："+type.ToString());
                break;
        }

        GameObject obj = Singleton<ProResourcesManager>.Instance.Create(path);
        // A failed instantiation is logged before the component lookup.
        if (!obj)
        {
            Debug.LogError("未找到对象：" + path);
        }
        return obj.GetComponent<Net_BaseFoodMaterial>();
    }

    /// <summary>
    /// 随机创建食材
    /// </summary>
    /// <returns></returns>
    public Net_BaseFoodMaterial RandomCreateFoodMaterial()
    {
        // The int overload of Random.Range excludes its upper bound, so the value runs from
        // BakeSausage's value up to one below FryPancake's.
        int value = UnityEngine.Random.Range((int)FoodMaterialType.BakeSausage, (int)FoodMaterialType.FryPancake);
        return CreateFoodMaterial((FoodMaterialType)value);
    }

    /// <summary>
    /// 随机生成食材组合
    /// </summary>
    /// <param name="min">食材种类数量的最小值</param>
    /// <param name="max">食材种类数量的最大值</param>
    /// <returns></returns>
    public List<FoodMaterialType> RandomCreateCombination(int min,int max)
    {
        FoodMaterialType[] arr = new FoodMaterialType[5] 
        {
            FoodMaterialType.BakeSausage,
            FoodMaterialType.Fillet,
            FoodMaterialType.FriedBreadStick,
            FoodMaterialType.Lettuce,
            FoodMaterialType.Shortcake,
        };

        //组合大小，因为要保证min的最小值，所以是min-1
        //之后加1，是为了保证食物组合中一定有油饼
        int combinationSize = UnityEngine.Random.Range(min-1, max);
        // Random.Range(min-1, max) yields min-1 to max-1. With the pancake inserted below, the
        // list ends with min to max items; for example, min 2 and max 4 give 1 to 3 picks plus
        // FryPancake.
        List<FoodMaterialType[]> ret= PermutationAndCombination<FoodMaterialType>.GetCombination(arr, combinationSize);
        // Picks one entry uniformly; the exclusive upper bound keeps index below ret.Count.
        int index = UnityEngine.Random.Range(0, ret.Count);
        List<FoodMaterialType> tgt= ret[index].ToList();
        // Placed first, so FryPancake is always present and leads the list; arr never holds it, so
        // it cannot appear twice.
        tgt.Insert(0, FoodMaterialType.FryPancake);
        return tgt;
    }

    /// <summary>
    /// 获取配置
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public FoodMaterialConfig GetConfig(FoodMaterialType type)
    {
        // Indexes the table by the enum value cast to int, so the row order must follow
        // FoodMaterialType.
        return StaticDatar.Get.GetJson<FoodMaterialConfig>()[(int)type];
    }
}
