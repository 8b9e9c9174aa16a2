/// <summary>
/// 顾客状态
/// </summary>
public enum GuestState
{
    Waiting,//等待
    HasBought,//已买到
}
