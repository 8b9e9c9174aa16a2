/// <summary>
/// 食材类型，数值就是 FoodMaterialConfig 表的 id（随机食材取 1..5，保底的面饼在最后）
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
