using UnityEngine;
using ty;

/// <summary>
/// 谢谢消息
/// </summary>
public class msgServerNPC_Guest_Thanks : baseServerMsg
{
    static msgServerNPC_Guest_Thanks g_me;
    public static msgServerNPC_Guest_Thanks getMe()
    {
        if (g_me == null)
        {
            g_me = new msgServerNPC_Guest_Thanks();
        }
        return g_me;
    }
    public msgServerNPC_Guest_Thanks()
    {
        m_e_type = e_baseMsg_user.e_basemsg_NPC_Guest_Thanks;
    }

    /// <summary>
    /// Writes only the guest id, the one Int32 that the client handler msgRoomNPC_Guest_Thanks
    /// reads.
    /// </summary>
    public void Send(int guestid)
    {
        Log.LogMsg("【服务器发送消息】 消息类型：" + m_e_type, LogLevel.Development, LogColor.Gray);
        NetOutgoingMessage outmsg = NetBuffMgr.getMe().CreateMessage();
        outmsg.Write(guestid);

        // Goes to the other peers, not back to the host that raised the event.
        sentToOther_bit(outmsg);
    }
}
