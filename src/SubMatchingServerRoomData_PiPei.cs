/*
 * Keeps the room's player roster in step. A client sends its own id, nickname, skin id and side
 * flag with msgRoomPiPeiData.Send. The server's handler adds that entry to Net_RoomData and calls
 * its own Send, which broadcasts the entire roster. Each peer's handler clears its Net_RoomData
 * and rebuilds it from that list.
 */
using ty;
using UnityEngine;

/// <summary>
/// 匹配数据
/// </summary>
public class msgRoomPiPeiData : baseUserMsg
{
    static msgRoomPiPeiData g_me;
    public static msgRoomPiPeiData getMe()
    {
        if (g_me == null)
        {
            g_me = new msgRoomPiPeiData();
        }
        return g_me;
    }
    public msgRoomPiPeiData()
    {
        m_e_type = e_baseMsg_user.e_basemsg_PiPeiData;
    }

    public void Send(int playerid, string nickname, int skinid, bool left)
    {
        NetOutgoingMessage msg = NetBuffMgr.getMe().CreateMessage();
        msg.Write(playerid);
        msg.Write(nickname);
        msg.Write(skinid);
        msg.Write(left);

        Log.LogMsg("【客机发送消息】消息类型：" + m_e_type, LogLevel.Development, LogColor.Gray);
        sendToServer_bit(msg);
    }

    override public void handle_bit(NetIncomingMessage _NetIncomingMessage)
    {
        Log.LogMsg("【客机接收消息】消息类型：" + m_e_type, LogLevel.Development, LogColor.Gray);

        // The count prefix sets how many four-field records follow; for a count of 2 the loop
        // reads int, string, int, bool twice.
        int count = _NetIncomingMessage.ReadInt32(); // 数量
        // Cleared before reading so that players missing from the broadcast disappear; a count of
        // 0 leaves the roster empty.
        Net_RoomData.Instance.Clear();
            for (int i = 0; i < count; ++i)
            {
                int playerid = _NetIncomingMessage.ReadInt32();
                string nickname = _NetIncomingMessage.ReadString();
                int skinid = _NetIncomingMessage.ReadInt32();
                bool left = _NetIncomingMessage.ReadBoolean();

                Net_RoomData.Instance.Add(playerid, nickname, skinid, left);
            }
            Log.LogMsg(Net_RoomData.Instance.RoomDataStr(),LogLevel.Development,LogColor.Gray);
    }
}

/// <summary>
/// 匹配数据
/// </summary>
public class msgServerPiPeiData : baseServerMsg
{
    static msgServerPiPeiData g_me;
    public static msgServerPiPeiData getMe()
    {
        if (g_me == null)
        {
            g_me = new msgServerPiPeiData();
        }
        return g_me;
    }
    public msgServerPiPeiData()
    {
        m_e_type = e_baseMsg_user.e_basemsg_PiPeiData;
    }

    public void Send()
    {
        Log.LogMsg("【服务器发送消息】 消息类型：" + m_e_type, LogLevel.Development, LogColor.Gray);
        NetOutgoingMessage outmsg = NetBuffMgr.getMe().CreateMessage();
        // The count is written first and must equal the number of records the loop writes, since
        // the receiver reads exactly that many.
        outmsg.Write(Net_RoomData.Instance.datas.Count); // 房间内众人信息 数量
        foreach (Net_RoomData.Data data in Net_RoomData.Instance.datas.Values)
        {
            outmsg.Write(data.playerid);
            outmsg.Write(data.nickname);
            outmsg.Write(data.skinid);
            outmsg.Write(data.left);
        }
        Log.LogMsg(Net_RoomData.Instance.RoomDataStr(), LogLevel.Development, LogColor.Gray);
        sentToOther_bit(outmsg);
    }

    override public void handle_bit(NetIncomingMessage _NetIncomingMessage)
    {
        Log.LogMsg("【服务器接收消息】 消息类型：" + m_e_type, LogLevel.Development, LogColor.Gray);
        int playerid = _NetIncomingMessage.ReadInt32();
        string nickname = _NetIncomingMessage.ReadString();
        int skinid = _NetIncomingMessage.ReadInt32();
        bool left = _NetIncomingMessage.ReadBoolean();

        Net_RoomData.Instance.Add(playerid, nickname, skinid, left);

        // Every join triggers a full broadcast, so a peer's roster reflects every entry the server
        // holds, not just the newcomer.
        Send();
    }
}
