/// <summary>
/// 旧的日志入口，转给 Log
/// </summary>
public class logMgr
{
    public static void log(string msg)
    {
        Log.LogMsg(msg);
    }
}
