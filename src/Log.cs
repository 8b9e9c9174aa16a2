/*
 * A static wrapper around Unity's Debug that drops any message whose level is below a minimum. The
 * static constructor fills the colour table and then reads the minimum level from a JSON file
 * under StreamingAssets. The first use of any member of Log triggers that file read.
 */
using LitJson;
using System.Collections.Generic;
using System.Diagnostics;
using Debug = UnityEngine.Debug;
using Object = UnityEngine.Object;
using Application = UnityEngine.Application;
using GameObject = UnityEngine.GameObject;

/// <summary>
/// 日志窗口
/// </summary>
[DebuggerStepThrough]
[DebuggerNonUserCode]
public static class Log
{
    /// <summary>
    /// 颜色字典
    /// </summary>
    public static Dictionary<LogColor, string> colors = new Dictionary<LogColor, string>();

    /// <summary>
    /// 日志信息最低等级
    /// </summary>
    public static LogLevel curMsgType = LogLevel.Development;

    static Log()
    {
        // The colours are stored with Add, so calling InitColor a second time throws on the
        // duplicate keys.
        InitColor();


        // Runs after the field initializers, so the level read from the file overrides the
        // Development default.
        LoadLogConfig();
    }


    public static void InitColor()
    {
        colors.Add(LogColor.White, "FFFFFF");

        colors.Add(LogColor.Green, "008B45");

        colors.Add(LogColor.Blue, "99CCFF");

        colors.Add(LogColor.Red, "CD0000");

        colors.Add(LogColor.Yellow, "FFFF00");

        colors.Add(LogColor.Purple, "CC6699");

        colors.Add(LogColor.Orange, "FF9933");

        colors.Add(LogColor.Gray, "999999");

        colors.Add(LogColor.LightGrey, "D3D3D3");

        colors.Add(LogColor.Gainsboro, "DCDCDC");
    }


    /// <summary>
    /// 打印信息
    /// <param name="msg">显示的消息</param>
    /// <param name="type">消息等级</param>
    /// <param name="color">消息内容颜色</param>
    /// </summary>
    public static void LogMsg(object msg, LogLevel type = LogLevel.Development, LogColor color = LogColor.Gray)
    {
        // Levels are compared by their numeric enum order: a message prints only when its level is
        // at or above curMsgType.
        if (type < curMsgType)
            return;
        Debug.Log(msg);
    }

    /// <summary>
    /// 打印信息(指定游戏物体)
    /// <param name="msg">显示的消息</param>
    /// <param name="go">物体</param>
    /// <param name="type">消息等级</param>
    /// <param name="color">消息内容颜色</param>
    /// </summary>
    public static void LogMsg(object msg, GameObject go, LogLevel type = LogLevel.Development, LogColor color = LogColor.Gray)
    {
        if (type < curMsgType)
            return;
        Debug.Log(msg, go);
    }

    /// <summary>
    /// 错误信息
    /// <param name="msg">显示的消息</param>
    /// <param name="type">消息等级</param>
    /// <param name="color">消息内容颜色</param>
    /// </summary>
    public static void LogError(object msg, LogLevel type = LogLevel.Development, LogColor color = LogColor.Gainsboro)
    {
        if (type < curMsgType)
            return;
        Debug.LogError(msg);
    }

    /// <summary>
    /// 错误信息
    /// <param name="msg">显示的消息</param>
    /// <param name="go">物体</param>
    /// <param name="type">消息等级</param>
    /// <param name="color">消息内容颜色</param>
    /// </summary>
    public static void LogError(object msg, GameObject go, LogLevel type = LogLevel.Development, LogColor color = LogColor.Gray)
    {
        if (type < curMsgType)
            return;
        Debug.LogError(msg, go);
    }
    /// <summary>
    /// 加载日志等级
    /// </summary>
    private static void LoadLogConfig()
    {
        string path= Application.streamingAssetsPath + "/JsonData/LogConfig.txt";
        string json = IOHelper.LoadJson(path);
        // The LogLevel entry is read as an integer and cast to the enum. Any exception here
        // escapes the static constructor, and every later use of Log then fails with a
        // TypeInitializationException.
        curMsgType = (LogLevel)(int)JsonMapper.ToObject(json)["LogLevel"];
    }
}
