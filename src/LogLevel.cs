/// <summary>
/// 日志等级，低于 Log.curMsgType 的不打印（LogConfig.txt 里写的是数值）
/// </summary>
public enum LogLevel
{
    Development = 0,//开发
    Release = 1,//发布
}
