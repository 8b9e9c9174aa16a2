/*
 * Creates ingredient entities from prefabs and builds random ingredient sets. CreateFoodMaterial
 * maps a type to its prefab path under the ingredient folder and returns the BaseFoodMaterial
 * component. RandomCreateCombination picks a random subset of the five non-fallback ingredients
 * and puts the fallback FryPancake first. Awake also loads the ingredient sprite holder when none
 * is assigned.
 */
using System;
using System.Collections.Generic;
using LitJson;
using System.Linq;
using UnityEngine;
public class FoodMaterialManager : Singleton<FoodMaterialManager>
{//食材生成管理器
    public FoodMaterialSprites foodSprites;
	// Use this for initialization
	protected override void Awake()
	{
        base.Awake();
        // The sprite holder is instantiated only when none was assigned on the component.
        if (foodSprites == null)
        {
         GameObject go = ProResourcesManager.Instance.Create("Prefabs/OneGame/FoodMaterial/FoodMaterialSprites", false);
            foodSprites = go.GetComponent<FoodMaterialSprites>();
       }

    }

    //生成食材
    public BaseFoodMaterial CreateFoodMaterial(FoodMaterialType type)
    {
        string path = "Prefabs/OneGame/FoodMaterial/";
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
                // An unknown type is logged, and the bare folder path is kept.
                Debug.LogError("食材类型错误：" + type);
                break;
        }
        GameObject go = ProResourcesManager.Instance.Create(path, false);
        if (!go)
        {
            Debug.LogError("未找到对象：" + path);
        }
        return go.GetComponent<BaseFoodMaterial>();
    }
    //随机生成食材
    public BaseFoodMaterial RandomCreateFoodMaterial()
    {
        // The int overload of Random.Range excludes its upper bound, so FryPancake itself is never
        // picked, only values from BakeSausage up to the one before it.
        int value = UnityEngine.Random.Range((int)FoodMaterialType.BakeSausage, (int)FoodMaterialType.FryPancake);
        return CreateFoodMaterial((FoodMaterialType)value);
    }
    //生成食材集合的数据(剔除了保底食材)，包括生成一个需要做的食材
    public List<FoodMaterialType> RandomCreateCombination(int min, int max)
    {
        FoodMaterialType[] materialArray = new FoodMaterialType[5] {
            FoodMaterialType.BakeSausage,
            FoodMaterialType.Fillet,
            FoodMaterialType.FriedBreadStick,
            FoodMaterialType.Lettuce,
            FoodMaterialType.Shortcake
        };
        //计算需要的枚举数量
        int count = UnityEngine.Random.Range(min - 1, max);
        // count runs from min-1 to max-1, and the fallback added below brings the final length to
        // min through max. Example: min 2 and max 4 give count 1, 2 or 3, so the list holds 2 to 4
        // ingredients.
        List<FoodMaterialType[]> result = PermutationAndCombination<FoodMaterialType>.GetCombination(materialArray, count);//算法组合，输出数量:result.Count
        // Each combination of the chosen size is equally likely.
        int index = UnityEngine.Random.Range(0, result.Count);//随机选中
        //生成的食材列表
        List<FoodMaterialType> foodMaterials = result[index].ToList();
        //添加保底食材（硬编码）
        foodMaterials.Insert(0, FoodMaterialType.FryPancake);

        return foodMaterials;
    }

    //获取基础数据对象
    public FoodMaterialConfig GetConfig(FoodMaterialType type)
    {
          // The index is the enum's integer value, the same way BaseFoodMaterial reads its row.
          return StaticDatar.Get.GetJson<FoodMaterialConfig>()[(int)type];
    }
}
