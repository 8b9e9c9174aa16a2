/// <summary>
/// 日志颜色
/// </summary>
public enum LogColor
{
    /// <summary>
    /// White is 0, the value an unset LogColor field holds.
    /// </summary>
    White,
    Green,
    Blue,
    Red,
    Yellow,
    Purple,
    Orange,
    Gray,
    LightGrey,
    Gainsboro,
}
