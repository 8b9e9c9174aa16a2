/// <summary>
/// 玩家类型
/// </summary>
public enum e_PlayerType
{
}
