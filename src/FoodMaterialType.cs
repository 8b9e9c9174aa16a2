/// <summary>
/// 食材类型，数值就是 FoodMaterialConfig 表的 id
/// </summary>
public enum FoodMaterialType
{
    BakeSausage = 1,
    Fillet = 2,
    FriedBreadStick = 3,
    Lettuce = 4,
    Shortcake = 5,
    FryPancake = 6,
}
