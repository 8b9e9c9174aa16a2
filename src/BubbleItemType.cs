/// <summary>
/// 气泡条目类型，和 FoodMaterialType 数值一一对应（两者互相强转）
/// </summary>
public enum BubbleItemType
{
    BakeSausage = 1,
    Fillet = 2,
    FriedBreadStick = 3,
    Lettuce = 4,
    Shortcake = 5,
    FryPancake = 6,
}
