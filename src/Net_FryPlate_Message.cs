/*
 * Host and client message pairs that switch a networked fry plate between its has-food and empty
 * displays. Each host Send writes only the plate's sync id and passes it to sentToOther_bit. The
 * client class with the same e_baseMsg_user type reads that int in handle_bit, finds the object in
 * syncObjectMgr and calls ShowHasFood or ShowNoFood on its Net_FryPlate. Each class hands out one
 * shared instance, created by getMe on first use.
 */
using UnityEngine;
using ty;
/// <summary>
/// Client handler that switches a fry plate to its has-food display.
/// </summary>
public class msgRoomFryPlateShowHasFood : ty.baseUserMsg
{
    /// <summary>
    /// This shared instance is reused for every message of this type, so it keeps no per-message
    /// data.
    /// </summary>
    static msgRoomFryPlateShowHasFood g_me;
    public static msgRoomFryPlateShowHasFood getMe()
    {
        if (g_me == null)
        {
            g_me = new msgRoomFryPlateShowHasFood();
        }
        return g_me;
    }
    public msgRoomFryPlateShowHasFood()
    {
        // This type id is what routes an incoming ShowHasFood message to this handler.
        m_e_type = e_baseMsg_user.e_basemsg_FryPlate_ShowHasFood;
    }
    public override void handle_bit(ty.NetIncomingMessage _NetIncomingMessage)
    {
        Log.LogMsg("【客机接收消息】消息类型：" + m_e_type, LogLevel.Development, LogColor.Gray);

        // Only one int is read, matching the single Write in the host's Send.
        var objid = _NetIncomingMessage.ReadInt32();
        
        ty.baseSyncObject sync = ty.syncObjectMgr.getMe().getObject(objid);
        // Unity's object test is false for a missing or destroyed object, so the message is
        // dropped without effect.
        if (sync)
        {
            // The synced object is expected to carry a Net_FryPlate component.
            sync.GetComponent<Net_FryPlate>().ShowHasFood();
        }
    }
}
public class msgServerFryPlateShowHasFood : ty.baseServerMsg
{
    static msgServerFryPlateShowHasFood g_me;
    public static msgServerFryPlateShowHasFood getMe()
    {
        if (g_me == null)
        {
            g_me = new msgServerFryPlateShowHasFood();
        }
        return g_me;
    }
    public msgServerFryPlateShowHasFood()
    {
        // It shares the handler's type id so that the receiving side pairs them.
        m_e_type = e_baseMsg_user.e_basemsg_FryPlate_ShowHasFood;
    }
    public void Send(int objid)
    {
        Log.LogMsg("【服务器发送消息】 消息类型：" + m_e_type, LogLevel.Development, LogColor.Gray);
        var _NetOutgoingMessage = ty.NetBuffMgr.getMe().CreateMessage();

        // The plate id is the entire payload.
        _NetOutgoingMessage.Write(objid);

        sentToOther_bit(_NetOutgoingMessage);
    }
}
/// <summary>
/// Client handler that switches a fry plate back to its empty display. It carries only the plate
/// id, so clients rely on the host to keep the two states in step.
/// </summary>
public class msgRoomFryPlateShowNoFood : ty.baseUserMsg
{
    static msgRoomFryPlateShowNoFood g_me;
    public static msgRoomFryPlateShowNoFood getMe()
    {
        if (g_me == null)
        {
            g_me = new msgRoomFryPlateShowNoFood();
        }
        return g_me;
    }
    public msgRoomFryPlateShowNoFood()
    {
        m_e_type = e_baseMsg_user.e_basemsg_FryPlate_ShowNoFood;
    }
    public override void handle_bit(ty.NetIncomingMessage _NetIncomingMessage)
    {
        Log.LogMsg("【客机接收消息】消息类型：" + m_e_type, LogLevel.Development, LogColor.Gray);

        // Like the has-food handler, this reads just the plate id, so the two states differ only
        // in message type.
        var objid = _NetIncomingMessage.ReadInt32();
        
        ty.baseSyncObject sync = ty.syncObjectMgr.getMe().getObject(objid);
        if (sync)
        {
            // The display is switched only on clients whose copy of the plate still exists.
            sync.GetComponent<Net_FryPlate>().ShowNoFood();
        }
    }
}
public class msgServerFryPlateShowNoFood : ty.baseServerMsg
{
    static msgServerFryPlateShowNoFood g_me;
    public static msgServerFryPlateShowNoFood getMe()
    {
        if (g_me == null)
        {
            g_me = new msgServerFryPlateShowNoFood();
        }
        return g_me;
    }
    public msgServerFryPlateShowNoFood()
    {
        m_e_type = e_baseMsg_user.e_basemsg_FryPlate_ShowNoFood;
    }
    public void Send(int objid)
    {
        Log.LogMsg("【服务器发送消息】 消息类型：" + m_e_type, LogLevel.Development, LogColor.Gray);
        var _NetOutgoingMessage = ty.NetBuffMgr.getMe().CreateMessage();

        // The same one-int layout as the has-food message; the type id alone tells them apart.
        _NetOutgoingMessage.Write(objid);

        sentToOther_bit(_NetOutgoingMessage);
    }
}
