/// <summary>
/// 气泡类型
/// </summary>
public enum BubbleType
{
    FryPlateBubble,//煎盘气泡
    ResultFoodBubble,//成品食物气泡
    GuestNeedsBubble,//顾客需求气泡
}
