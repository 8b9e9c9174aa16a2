/*
 * Instantiates the plate prefab, either on its own or under a given parent, and returns its
 * Net_ResultFood component, read from the created object itself rather than its children.
 */
using UnityEngine;
/// <summary>
/// 食物管理器
/// </summary>
public class Net_ResultFoodManager : Singleton<Net_ResultFoodManager>
{

    public Net_ResultFood CreateFood()
    {
        var gobj=Singleton<ProResourcesManager>.Instance.Create("Prefabs/TwoGame/FoodMaterial/ResultFood");
        return gobj.GetComponent<Net_ResultFood>();
    }
    public Net_ResultFood CreateFood(Transform parent)
    {
        var gobj = Singleton<ProResourcesManager>.Instance.Create("Prefabs/TwoGame/FoodMaterial/ResultFood",parent);
        return gobj.GetComponent<Net_ResultFood>();
    }
}
