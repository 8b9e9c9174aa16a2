/*
 * Opens the explanation window on peers: msgServer_ExplainTable_OpenUI.Send sends an empty payload
 * with sentToOther_bit, and msgRoom_ExplainTable_OpenUI, which sets the same e_baseMsg_user value,
 * reads nothing in handle_bit and shows UI_ShuoMing.
 */
using ty;
using UnityEngine;

/// <summary>
/// 说明桌子打开说明窗口的消息
/// </summary>
public class msgRoom_ExplainTable_OpenUI : baseUserMsg
{
    static msgRoom_ExplainTable_OpenUI g_me;
    public static msgRoom_ExplainTable_OpenUI getMe()
    {
        if (g_me == null)
        {
            g_me = new msgRoom_ExplainTable_OpenUI();
        }
        return g_me;
    }
    public msgRoom_ExplainTable_OpenUI()
    {
        m_e_type = e_baseMsg_user.e_basemsg_ExplainTable_OpenUI;
    }

    override public void handle_bit(NetIncomingMessage _NetIncomingMessage)
    {
        Log.LogMsg("【客机接收消息】消息类型：" + m_e_type,LogLevel.Development,LogColor.Gray);
        Log.LogMsg("[说明桌子] 打开说明窗口", LogLevel.Development, LogColor.Gray);
        // No fields are read because none are written; the message type alone is the signal.
        UI_ShuoMing.ShowOrHide(true);
    }
}


/// <summary>
/// 说明桌子打开说明窗口的消息
/// </summary>
public class msgServer_ExplainTable_OpenUI : baseServerMsg
{
    static msgServer_ExplainTable_OpenUI g_me;
    public static msgServer_ExplainTable_OpenUI getMe()
    {
        if (g_me == null)
        {
            g_me = new msgServer_ExplainTable_OpenUI();
        }
        return g_me;
    }
    public msgServer_ExplainTable_OpenUI()
    {
        m_e_type = e_baseMsg_user.e_basemsg_ExplainTable_OpenUI;
    }

    public void Send()
    {
        Log.LogMsg("【服务器发送消息】 消息类型：" + m_e_type,LogLevel.Development,LogColor.Gray);
        // An empty message; any field added here would need a matching read in the client handler.
        NetOutgoingMessage outmsg = NetBuffMgr.getMe().CreateMessage();
        sentToOther_bit(outmsg);
    }
}
