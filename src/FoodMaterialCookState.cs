/// <summary>
/// 食材烹饪程度，按顺序递进（NextCookState 取下一个值）
/// </summary>
public enum FoodMaterialCookState
{
    NoCook,//没烹饪
    Undercooked,//未熟
    Cooked,//熟
    Overdown,//过度
}
