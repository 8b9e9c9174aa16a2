/*
 * Network messages mirror the lifecycle of NPC guests on other peers: creating a guest at a
 * serving table, filling its need bubble, changing its state, playing an emoji and showing thanks.
 * Each msgServer class writes ids and values in a fixed order and sends them with sentToOther_bit.
 * The msgRoom class with the same m_e_type reads them back in that order in handle_bit and finds
 * its target through syncObjectMgr. Creation comes first: the create handler builds the guest
 * through Net_GuestManager and gives its sync object the sender's guest id. The later messages
 * carry that id, look the guest up by it, and call into its Net_Guest component.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
public class msgRoomNPC_Guest_Create : ty.baseUserMsg
{
    static msgRoomNPC_Guest_Create g_me;
    public static msgRoomNPC_Guest_Create getMe()
    {
        if (g_me == null)
        {
            g_me = new msgRoomNPC_Guest_Create();
        }
        return g_me;
    }
    public msgRoomNPC_Guest_Create()
    {
        m_e_type = ty.e_baseMsg_user.e_basemsg_NPC_Guest_Create;
    }
    public override void handle_bit(ty.NetIncomingMessage _NetIncomingMessage)
    {
        // Reads the guest id first and then the table's sync object id, the order in which
        // msgServerNPC_Guest_Create.Send writes them.
        var guestid = _NetIncomingMessage.ReadInt32();
        var objid = _NetIncomingMessage.ReadInt32();

        Log.LogMsg("【客机接收消息】消息类型：" + m_e_type + " " + guestid, LogLevel.Development, LogColor.Gray);
        

        // The lookup uses the table id, not the guest id, because the guest does not yet exist on
        // this peer.
        ty.baseSyncObject sync = ty.syncObjectMgr.getMe().getObject(objid);
        if (sync)
        {
            var net_serv = sync.GetComponent<Net_ServingTable>();
            // The guest is built by Net_GuestManager from the table's Net_ServingTable component.
            var net = Net_GuestManager.Instance.Create(net_serv);
            // The new guest's sync object is initialised with the sender's guest id, the same id
            // the Emoji, Init, State and Thanks messages carry.
            net.syncobj.init(guestid);
        }
    }
}
public class msgServerNPC_Guest_Create : ty.baseServerMsg
{
    static msgServerNPC_Guest_Create g_me;
    public static msgServerNPC_Guest_Create getMe()
    {
        if (g_me == null)
        {
            g_me = new msgServerNPC_Guest_Create();
        }
        return g_me;
    }
    public msgServerNPC_Guest_Create()
    {
        m_e_type = ty.e_baseMsg_user.e_basemsg_NPC_Guest_Create;
    }
    /// <summary>
    /// tableid is the serving table's sync object id; the receiving handler reads it under the name
    /// objid.
    /// </summary>
    public void Send(int guestid, int tableid)
    {
        Log.LogMsg("【服务器发送消息】 消息类型：" + m_e_type, LogLevel.Development, LogColor.Gray);
        var _NetOutgoingMessage = ty.NetBuffMgr.getMe().CreateMessage();

        _NetOutgoingMessage.Write(guestid);
        _NetOutgoingMessage.Write(tableid);

        sentToOther_bit(_NetOutgoingMessage);
    }
}
public class msgRoomNPC_Guest_Emoji : ty.baseUserMsg
{
    static msgRoomNPC_Guest_Emoji g_me;
    public static msgRoomNPC_Guest_Emoji getMe()
    {
        if (g_me == null)
        {
            g_me = new msgRoomNPC_Guest_Emoji();
        }
        return g_me;
    }
    public msgRoomNPC_Guest_Emoji()
    {
        m_e_type = ty.e_baseMsg_user.e_basemsg_NPC_Guest_Emoji;
    }
    public override void handle_bit(ty.NetIncomingMessage _NetIncomingMessage)
    {
        // Reads id, emoji name, play count and wait time in the order Send writes them. The id is
        // the one the sender passes as guestid.
        int objid = _NetIncomingMessage.ReadInt32();
        string name = _NetIncomingMessage.ReadString();
        int playTimes = _NetIncomingMessage.ReadInt32();
        float waitTime = _NetIncomingMessage.ReadFloat();

        Log.LogMsg("【客机接收消息】消息类型：" + m_e_type + " " + objid, LogLevel.Development, LogColor.Gray);


        ty.baseSyncObject sync = ty.syncObjectMgr.getMe().getObject(objid);
        if (sync)
        {
            var net = sync.GetComponent<Net_Guest>();
            // Calls Play on the guest's emoji member with the three values unchanged; what
            // playTimes and waitTime control is decided inside Play.
            net.emoji.Play(name, playTimes, waitTime);
        }
    }
}
public class msgServerNPC_Guest_Emoji : ty.baseServerMsg
{
    static msgServerNPC_Guest_Emoji g_me;
    public static msgServerNPC_Guest_Emoji getMe()
    {
        if (g_me == null)
        {
            g_me = new msgServerNPC_Guest_Emoji();
        }
        return g_me;
    }
    public msgServerNPC_Guest_Emoji()
    {
        m_e_type = ty.e_baseMsg_user.e_basemsg_NPC_Guest_Emoji;
    }
    public void Send(int guestid,string name,int playTimes,float waitTime)
    {
        Log.LogMsg("【服务器发送消息】 消息类型：" + m_e_type, LogLevel.Development, LogColor.Gray);
        var _NetOutgoingMessage = ty.NetBuffMgr.getMe().CreateMessage();

        _NetOutgoingMessage.Write(guestid);
        _NetOutgoingMessage.Write(name);
        _NetOutgoingMessage.Write(playTimes);
        _NetOutgoingMessage.Write(waitTime);

        sentToOther_bit(_NetOutgoingMessage);
    }
}
public class msgRoomNPC_Guest_Init : ty.baseUserMsg
{
    static msgRoomNPC_Guest_Init g_me;
    public static msgRoomNPC_Guest_Init getMe()
    {
        if (g_me == null)
        {
            g_me = new msgRoomNPC_Guest_Init();
        }
        return g_me;
    }
    public msgRoomNPC_Guest_Init()
    {
        m_e_type = ty.e_baseMsg_user.e_basemsg_NPC_Guest_Init;
    }
    public override void handle_bit(ty.NetIncomingMessage _NetIncomingMessage)
    {
        var guestid = _NetIncomingMessage.ReadInt32();
        var needcount = _NetIncomingMessage.ReadInt32();
        // Rebuilds the need list from a count prefix followed by that many ints. A count of 0
        // gives an empty list, and so does a negative count, because the loop body never runs.
        List<FoodMaterialType> needs = new List<FoodMaterialType>();
        for (int i = 0; i < needcount; i++)
        {
            // Each int is cast back to FoodMaterialType, with no check that the value is a defined
            // member of the enum.
            needs.Add((FoodMaterialType)_NetIncomingMessage.ReadInt32());
        }

        Log.LogMsg("【客机接收消息】消息类型：" + m_e_type+" "+guestid, LogLevel.Development, LogColor.Gray);


        ty.baseSyncObject sync = ty.syncObjectMgr.getMe().getObject(guestid);
        if (sync)
        {
            var net = sync.GetComponent<Net_Guest>();
            net.InitBubble(needs);
        }
    }
}
public class msgServerNPC_Guest_Init : ty.baseServerMsg
{
    static msgServerNPC_Guest_Init g_me;
    public static msgServerNPC_Guest_Init getMe()
    {
        if (g_me == null)
        {
            g_me = new msgServerNPC_Guest_Init();
        }
        return g_me;
    }
    public msgServerNPC_Guest_Init()
    {
        m_e_type = ty.e_baseMsg_user.e_basemsg_NPC_Guest_Init;
    }
    /// <summary>
    /// needs must not be null, since its Count is read. For needs [A, B] the buffer holds guestid,
    /// 2, (int)A, (int)B.
    /// </summary>
    public void Send(int guestid, List<FoodMaterialType> needs)
    {
        Log.LogMsg("【服务器发送消息】 消息类型：" + m_e_type, LogLevel.Development, LogColor.Gray);
        var _NetOutgoingMessage = ty.NetBuffMgr.getMe().CreateMessage();

        _NetOutgoingMessage.Write(guestid);
        _NetOutgoingMessage.Write(needs.Count);
        for (int i = 0; i < needs.Count; i++)
        {
            // Enum values go out as their int values, so both peers must share the same
            // FoodMaterialType numbering for the list to decode correctly.
            _NetOutgoingMessage.Write((int)needs[i]);
        }
        sentToOther_bit(_NetOutgoingMessage);
    }
}
public class msgRoomNPC_Guest_State : ty.baseUserMsg
{
    static msgRoomNPC_Guest_State g_me;
    public static msgRoomNPC_Guest_State getMe()
    {
        if (g_me == null)
        {
            g_me = new msgRoomNPC_Guest_State();
        }
        return g_me;
    }
    public msgRoomNPC_Guest_State()
    {
        m_e_type = ty.e_baseMsg_user.e_basemsg_NPC_Guest_State;
    }
    public override void handle_bit(ty.NetIncomingMessage _NetIncomingMessage)
    {
        var guestid = _NetIncomingMessage.ReadInt32();
        // The state travels as its int value and is cast back to GuestState, so both peers need
        // the same enum numbering.
        GuestState state = (GuestState)_NetIncomingMessage.ReadInt32();
        

        Log.LogMsg("【客机接收消息】消息类型：" + m_e_type + " " + guestid, LogLevel.Development, LogColor.Gray);


        ty.baseSyncObject sync = ty.syncObjectMgr.getMe().getObject(guestid);
        if (sync)
        {
            var net = sync.GetComponent<Net_Guest>();
            net.SetState(state);
        }
    }
}
public class msgServerNPC_Guest_State : ty.baseServerMsg
{
    static msgServerNPC_Guest_State g_me;
    public static msgServerNPC_Guest_State getMe()
    {
        if (g_me == null)
        {
            g_me = new msgServerNPC_Guest_State();
        }
        return g_me;
    }
    public msgServerNPC_Guest_State()
    {
        m_e_type = ty.e_baseMsg_user.e_basemsg_NPC_Guest_State;
    }
    /// <summary>
    /// objid is the guest's sync object id, the one the create message handed to the guest's sync
    /// object.
    /// </summary>
    public void Send(int objid, GuestState state)
    {
        Log.LogMsg("【服务器发送消息】 消息类型：" + m_e_type, LogLevel.Development, LogColor.Gray);
        var _NetOutgoingMessage = ty.NetBuffMgr.getMe().CreateMessage();

        _NetOutgoingMessage.Write(objid);
        _NetOutgoingMessage.Write((int)state);

        sentToOther_bit(_NetOutgoingMessage);
    }
}
public class msgRoomNPC_Guest_Thanks : ty.baseUserMsg
{
    static msgRoomNPC_Guest_Thanks g_me;
    public static msgRoomNPC_Guest_Thanks getMe()
    {
        if (g_me == null)
        {
            g_me = new msgRoomNPC_Guest_Thanks();
        }
        return g_me;
    }
    public msgRoomNPC_Guest_Thanks()
    {
        m_e_type = ty.e_baseMsg_user.e_basemsg_NPC_Guest_Thanks;
    }
    public override void handle_bit(ty.NetIncomingMessage _NetIncomingMessage)
    {
        // Only the guest id is carried; showing the thanks needs no further data from the sender.
        int objid = _NetIncomingMessage.ReadInt32();

        Log.LogMsg("【客机接收消息】消息类型：" + m_e_type + " " + objid, LogLevel.Development, LogColor.Gray);


        ty.baseSyncObject sync = ty.syncObjectMgr.getMe().getObject(objid);
        if (sync)
        {
            var net = sync.GetComponent<Net_Guest>();
            net.ShowThanks();
        }
    }
}
