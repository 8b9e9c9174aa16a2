/*
 * Shows an operation tip on peers: msgServerPlayerTips.Send writes a player id and a tip string
 * and sends them with sentToOther_bit, and msgRoomPlayerTips.handle_bit reads both and opens an
 * OperationTips window with the text.
 */
using ty;
using UnityEngine;

/// <summary>
/// 提示操作
/// </summary>
public class msgRoomPlayerTips : baseUserMsg
{
    static msgRoomPlayerTips g_me;
    public static msgRoomPlayerTips getMe()
    {
        if (g_me == null)
        {
            g_me = new msgRoomPlayerTips();
        }
        return g_me;
    }
    public msgRoomPlayerTips()
    {
        m_e_type = e_baseMsg_user.e_basemsg_PlayerTips;
    }

    override public void handle_bit(NetIncomingMessage _NetIncomingMessage)
    {
        Log.LogMsg("【客机接收消息】消息类型：" + m_e_type, LogLevel.Development, LogColor.Gray);

        // The id is read only to move past it, so that ReadString starts at the text; it selects
        // nothing, so any peer that handles the message shows the tip.
        int playerid = _NetIncomingMessage.ReadInt32();
        string tips = _NetIncomingMessage.ReadString();

        Singleton<TipUIManager>.Instance.Open<OperationTips>(false).SetTipsText(tips);
    }
}

/// <summary>
/// 提示操作
/// </summary>
public class msgServerPlayerTips : baseServerMsg
{
    static msgServerPlayerTips g_me;
    public static msgServerPlayerTips getMe()
    {
        if (g_me == null)
        {
            g_me = new msgServerPlayerTips();
        }
        return g_me;
    }
    public msgServerPlayerTips()
    {
        m_e_type = e_baseMsg_user.e_basemsg_PlayerTips;
    }

    /// <summary>
    /// 发送提示
    /// </summary>
    /// <param name="playerid"></param>
    /// <param name="tips"></param>
    public void Send(int playerid,string tips)
    {
        Log.LogMsg("【服务器发送消息】 消息类型：" + m_e_type, LogLevel.Development, LogColor.Gray);
        NetOutgoingMessage outmsg = NetBuffMgr.getMe().CreateMessage();
        outmsg.Write(playerid);
        // The string must come after the id to match the receiver's read order.
        outmsg.Write(tips);

        sentToOther_bit(outmsg);
    }
}
