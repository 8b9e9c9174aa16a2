/*
 * Defines three pairs of network messages. In each pair, a msgServer_ class writes a payload and
 * sends it to the other side with sentToOther_bit. A msgRoom_ class with the same e_baseMsg_user
 * type reads that payload in the same order in handle_bit. The payloads are a fight state sent as
 * an int, the cooperation fight time as a float and the VS fight time as a float. Each class keeps
 * one shared instance, created on its first getMe call.
 */
using ty;
using UnityEngine;
public class msgRoom_TwoGame_ChangeFightState : baseUserMsg
{
    private static msgRoom_TwoGame_ChangeFightState g_me = null;

    /// <summary>
    /// Creates the single shared instance on the first call and returns it on every later call.
    /// </summary>
    public static msgRoom_TwoGame_ChangeFightState getMe()
    {
        if (g_me == null)
        {
            g_me = new msgRoom_TwoGame_ChangeFightState();
        }
        return g_me;
    }

    public msgRoom_TwoGame_ChangeFightState()
    {
        // Must match the type set in msgServer_TwoGame_ChangeFightState so the two sides pair up.
        m_e_type = e_baseMsg_user.e_basemsg_TwoGame_ChangeFightState;

    }

    public override void handle_bit(NetIncomingMessage _NetIncomingMessage)
    {
        // Reads the Int32 written by the sender's Write((int)state). An enum cast does not check
        // the value, so any int becomes a FightState.
        FightState curState =  (FightState)_NetIncomingMessage.ReadInt32();
        Log.LogMsg("【客机接收消息】消息类型：" + m_e_type);
        CommonFightManager.Instance.ChangeFightState(curState);
    }
}

public class msgServer_TwoGame_ChangeFightState : baseServerMsg
{
    private static msgServer_TwoGame_ChangeFightState g_me = null;

    public static msgServer_TwoGame_ChangeFightState getMe()
    {
        if (g_me == null)
        {
            g_me = new msgServer_TwoGame_ChangeFightState();
        }
        return g_me;
    }

    public msgServer_TwoGame_ChangeFightState()
    {
        m_e_type = e_baseMsg_user.e_basemsg_TwoGame_ChangeFightState;
    }
    public void Send(FightState state)
    {
        Log.LogMsg("【服务器发送消息】 消息类型：" + m_e_type);
        NetOutgoingMessage _NetOutgoingMessage = NetBuffMgr.getMe().CreateMessage();
        // The state is written as an int so that the receiver's ReadInt32 reads it back.
        _NetOutgoingMessage.Write((int)state);
        sentToOther_bit(_NetOutgoingMessage);
    }

}
public class msgRoom_TwoGame_Cooperation_FightTime : baseUserMsg
{
    private static msgRoom_TwoGame_Cooperation_FightTime g_me = null;

    public static msgRoom_TwoGame_Cooperation_FightTime getMe()
    {
        if (g_me == null)
        {
            g_me = new msgRoom_TwoGame_Cooperation_FightTime();
        }
        return g_me;
    }

    public msgRoom_TwoGame_Cooperation_FightTime()
    {
        m_e_type = e_baseMsg_user.e_basemsg_TwoGame_Cooperation_FighTime;
    }

    public override void handle_bit(NetIncomingMessage _NetIncomingMessage)
    {
        // Reads the single float written by msgServer_TwoGame_Cooperation_FighTime.Send and passes
        // it on to Net_CooperationFightManager.
        float fightime = _NetIncomingMessage.ReadFloat();
        Singleton<Net_CooperationFightManager>.Instance.SetFightTime(fightime);
    }
}

public class msgServer_TwoGame_Cooperation_FighTime : baseServerMsg
{
    private static msgServer_TwoGame_Cooperation_FighTime g_me = null;

    public static msgServer_TwoGame_Cooperation_FighTime getMe()
    {
        if (g_me == null)
        {
            g_me = new msgServer_TwoGame_Cooperation_FighTime();
        }
        return g_me;
    }

    public msgServer_TwoGame_Cooperation_FighTime()
    {
        m_e_type = e_baseMsg_user.e_basemsg_TwoGame_Cooperation_FighTime;
    }
    public void Send(float fighttime)
    {
        NetOutgoingMessage _NetOutgoingMessage = NetBuffMgr.getMe().CreateMessage();
        // One float is the whole payload, matching the receiver's single ReadFloat.
        _NetOutgoingMessage.Write(fighttime);
        sentToOther_bit(_NetOutgoingMessage);
    }

}
public class msgRoom_TwoGame_VS_FightTime : baseUserMsg
{
    private static msgRoom_TwoGame_VS_FightTime g_me = null;

    public static msgRoom_TwoGame_VS_FightTime getMe()
    {
        if (g_me == null)
        {
            g_me = new msgRoom_TwoGame_VS_FightTime();
        }
        return g_me;
    }

    public msgRoom_TwoGame_VS_FightTime()
    {
        m_e_type = e_baseMsg_user.e_basemsg_TwoGame_VS_FighTime;
    }

    public override void handle_bit(NetIncomingMessage _NetIncomingMessage)
    {
        float fightime = _NetIncomingMessage.ReadFloat();
        Log.LogMsg("【客机接收消息】消息类型：" + m_e_type);
    }
}

public class msgServer_TwoGame_VS_FighTime : baseServerMsg
{
    private static msgServer_TwoGame_VS_FighTime g_me = null;

    public static msgServer_TwoGame_VS_FighTime getMe()
    {
        if (g_me == null)
        {
            g_me = new msgServer_TwoGame_VS_FighTime();
        }
        return g_me;
    }

    public msgServer_TwoGame_VS_FighTime()
    {
        m_e_type = e_baseMsg_user.e_basemsg_TwoGame_VS_FighTime;
    }
    public void Send(float fighttime)
    {
        Log.LogMsg("【服务器发送消息】 消息类型：" + m_e_type);
        NetOutgoingMessage _NetOutgoingMessage = NetBuffMgr.getMe().CreateMessage();
        // One float is the whole payload, matching the single ReadFloat in
        // msgRoom_TwoGame_VS_FightTime.
        _NetOutgoingMessage.Write(fighttime);
        sentToOther_bit(_NetOutgoingMessage);
    }

}
