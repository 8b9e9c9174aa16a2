/// <summary>
/// 食材加工状态
/// </summary>
public enum FoodMaterialState
{
    NoCook,//未加工
    Cooking,//加工中
    Cooked,//加工完成
}
