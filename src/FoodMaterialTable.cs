/*
 * Sells food: each sale builds a new material of the configured type and wraps it in a new result
 * food created at this table's transform.
 */
using UnityEngine;

public class FoodMaterialTable : BaseEntity
{
    public FoodMaterialType foodMaterialType;
    public override void InitEntity()
    {
        base.InitEntity();
        _EntityType = EntityType.FoodMaterialTable;
    }

    /// <summary>
    /// Returns a result food holding exactly one material, and the table stores no reference to
    /// either object.
    /// </summary>
    public ResultFood SaleFoodMaterial()
    {
        Log.LogMsg("[食材桌子] 卖出食材：" + foodMaterialType, LogLevel.Development, LogColor.Gray);
        BaseFoodMaterial foodMaterial = FoodMaterialManager.Instance.CreateFoodMaterial(foodMaterialType);
        ResultFood resultFood = ResultFoodManager.Instance.CreateFood(transform);
        resultFood.AddFoodMaterial(foodMaterial);
        return resultFood;
    }
}
