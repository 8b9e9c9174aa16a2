/// <summary>
/// 战斗状态
/// </summary>
public enum FightState
{
    NoStart,//未开始
    Fighting,//战斗中
    Pause,//暂停
    GameOver,//结束
    PlayerOut,//有玩家退出
}
