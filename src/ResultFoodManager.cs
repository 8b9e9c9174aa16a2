/*
 * Creates ResultFood instances from the ResultFood prefab through ProResourcesManager, either
 * unparented or under a given parent transform, and returns their component.
 */
using UnityEngine;

public class ResultFoodManager : Singleton<ResultFoodManager>
{
    public ResultFood CreateFood()
    {
        return ProResourcesManager.Instance.Create("Prefabs/OneGame/FoodMaterial/ResultFood", false).GetComponent<ResultFood>();
    }
    public ResultFood CreateFood(Transform parent)
    {
        return ProResourcesManager.Instance.Create("Prefabs/OneGame/FoodMaterial/ResultFood", parent, false).GetComponent<ResultFood>();
    }

}
