/*
 * Pairs of network messages keep food-material objects in step across peers. Each msgServer class
 * writes ids and values into an outgoing buffer and passes it to sentToOther_bit. The msgRoom
 * class that sets the same m_e_type reads those fields back, in the same order, inside handle_bit.
 * It then turns each int id into a ty.baseSyncObject through syncObjectMgr and calls the matching
 * method on that object's Net_BaseFoodMaterial component. Each class is reached through a static
 * instance that getMe creates on first use, so callers share one object per message kind.
 */
using UnityEngine;
using ty;
public class msgRoomFoodMaterialHide : ty.baseUserMsg
{
    /// <summary>
    /// Holds the single shared instance: created on the first getMe call and returned on every
    /// later call. The public constructor can still make extra instances.
    /// </summary>
    static msgRoomFoodMaterialHide g_me;
    public static msgRoomFoodMaterialHide getMe()
    {
        if (g_me == null)
        {
            g_me = new msgRoomFoodMaterialHide();
        }
        return g_me;
    }
    public msgRoomFoodMaterialHide()
    {
        // Sets the same type value as msgServerFoodMaterialHide. The two classes write and read
        // one layout: a single Int32 object id.
        m_e_type = e_baseMsg_user.e_basemsg_FoodMaterial_Hide;
    }
    public override void handle_bit(ty.NetIncomingMessage _NetIncomingMessage)
    {
        Log.LogMsg("【客机接收消息】消息类型：" + m_e_type, LogLevel.Development, LogColor.Gray);

        // Fields are read by position, so the read order has to match the write order in
        // msgServerFoodMaterialHide.Send.
        var itemid = _NetIncomingMessage.ReadInt32();
        
        ty.baseSyncObject sync = ty.syncObjectMgr.getMe().getObject(itemid);
        // An id with no live sync object on this peer is skipped without error. A found object is
        // expected to carry a Net_BaseFoodMaterial component.
        if (sync)
        {
            sync.GetComponent<Net_BaseFoodMaterial>().HideSprite();
        }
    }
}
public class msgServerFoodMaterialHide : ty.baseServerMsg
{
    static msgServerFoodMaterialHide g_me;
    public static msgServerFoodMaterialHide getMe()
    {
        if (g_me == null)
        {
            g_me = new msgServerFoodMaterialHide();
        }
        return g_me;
    }
    public msgServerFoodMaterialHide()
    {
        m_e_type = e_baseMsg_user.e_basemsg_FoodMaterial_Hide;
    }
    /// <summary>
    /// objid is the sync object id of the material to hide on the other peers. This call does not
    /// touch the sending peer's own copy.
    /// </summary>
    public void Send(int objid)
    {
        Log.LogMsg("【服务器发送消息】 消息类型：" + m_e_type, LogLevel.Development, LogColor.Gray);
        var _NetOutgoingMessage = ty.NetBuffMgr.getMe().CreateMessage();

        _NetOutgoingMessage.Write(objid);

        sentToOther_bit(_NetOutgoingMessage);
    }
}
public class msgRoomFoodMaterialSetParent : ty.baseUserMsg
{
    static msgRoomFoodMaterialSetParent g_me;
    public static msgRoomFoodMaterialSetParent getMe()
    {
        if (g_me == null)
        {
            g_me = new msgRoomFoodMaterialSetParent();
        }
        return g_me;
    }
    public msgRoomFoodMaterialSetParent()
    {
        m_e_type = e_baseMsg_user.e_basemsg_FoodMaterial_SetParent;
    }
    public override void handle_bit(ty.NetIncomingMessage _NetIncomingMessage)
    {
        Log.LogMsg("【客机接收消息】消息类型：" + m_e_type, LogLevel.Development, LogColor.Gray);

        var objid = _NetIncomingMessage.ReadInt32();
        // parentid follows objid, matching the write order in msgServerFoodMaterialSetParent.Send;
        // swapping these reads would swap child and parent.
        var parentid = _NetIncomingMessage.ReadInt32();

        ty.baseSyncObject sync = ty.syncObjectMgr.getMe().getObject(objid);
        ty.baseSyncObject syncparent = ty.syncObjectMgr.getMe().getObject(parentid);

        // Both ids must resolve on this peer. If either the material or the new parent is absent,
        // the reparent is skipped entirely.
        if (sync && syncparent)
        {
            // The parent is passed as the found object's transform, so any synced object can be
            // the parent, not only a food material.
            sync.GetComponent<Net_BaseFoodMaterial>().SetParent(syncparent.transform);
        }
    }
}
public class msgServerFoodMaterialSetParent : ty.baseServerMsg
{
    static msgServerFoodMaterialSetParent g_me;
    public static msgServerFoodMaterialSetParent getMe()
    {
        if (g_me == null)
        {
            g_me = new msgServerFoodMaterialSetParent();
        }
        return g_me;
    }
    public msgServerFoodMaterialSetParent()
    {
        m_e_type = e_baseMsg_user.e_basemsg_FoodMaterial_SetParent;
    }
    public void Send(int objid, int parentid)
    {
        Log.LogMsg("【服务器发送消息】 消息类型：" + m_e_type, LogLevel.Development, LogColor.Gray);
        var _NetOutgoingMessage = ty.NetBuffMgr.getMe().CreateMessage();

        _NetOutgoingMessage.Write(objid);
        _NetOutgoingMessage.Write(parentid);

        sentToOther_bit(_NetOutgoingMessage);
    }
}
public class msgRoomFoodMaterial_SetParentAndPos : ty.baseUserMsg
{
    static msgRoomFoodMaterial_SetParentAndPos g_me;
    public static msgRoomFoodMaterial_SetParentAndPos getMe()
    {
        if (g_me == null)
        {
            g_me = new msgRoomFoodMaterial_SetParentAndPos();
        }
        return g_me;
    }
    public msgRoomFoodMaterial_SetParentAndPos()
    {
        m_e_type = e_baseMsg_user.e_basemsg_FoodMaterial_SetParentAndPos;
    }
    public override void handle_bit(ty.NetIncomingMessage _NetIncomingMessage)
    {
        Log.LogMsg("【客机接收消息】消息类型：" + m_e_type, LogLevel.Development, LogColor.Gray);

        var objid = _NetIncomingMessage.ReadInt32();
        var parentid = _NetIncomingMessage.ReadInt32();
        // The position arrives as three floats in x, y, z order. For example, Send with pos (1.5,
        // 0, -2) writes 1.5, 0, -2 after the two ids, and these reads rebuild the same Vector3.
        float x = _NetIncomingMessage.ReadFloat();
        float y = _NetIncomingMessage.ReadFloat();
        float z = _NetIncomingMessage.ReadFloat();
        Vector3 pos = new Vector3(x, y, z);

        ty.baseSyncObject sync = ty.syncObjectMgr.getMe().getObject(objid);
        ty.baseSyncObject syncparent = ty.syncObjectMgr.getMe().getObject(parentid);

        if (sync && syncparent)
        {
            // This handler only forwards pos; whether it is treated as local or world space is
            // settled inside SetParentAndPos on the component.
            sync.GetComponent<Net_BaseFoodMaterial>().SetParentAndPos(syncparent.transform, pos);
        }
    }
}
public class msgServerFoodMaterial_SetParentAndPos : ty.baseServerMsg
{
    static msgServerFoodMaterial_SetParentAndPos g_me;
    public static msgServerFoodMaterial_SetParentAndPos getMe()
    {
        if (g_me == null)
        {
            g_me = new msgServerFoodMaterial_SetParentAndPos();
        }
        return g_me;
    }
    public msgServerFoodMaterial_SetParentAndPos()
    {
        m_e_type = e_baseMsg_user.e_basemsg_FoodMaterial_SetParentAndPos;
    }
    /// <summary>
    /// Payload layout is objid, parentid, then pos.x, pos.y, pos.z, which the matching handler
    /// reads back in exactly that order.
    /// </summary>
    public void Send(int objid, int parentid, Vector3 pos)
    {
        Log.LogMsg("【服务器发送消息】 消息类型：" + m_e_type, LogLevel.Development, LogColor.Gray);
        var _NetOutgoingMessage = ty.NetBuffMgr.getMe().CreateMessage();

        _NetOutgoingMessage.Write(objid);
        _NetOutgoingMessage.Write(parentid);

        _NetOutgoingMessage.Write(pos.x);
        _NetOutgoingMessage.Write(pos.y);
        _NetOutgoingMessage.Write(pos.z);

        sentToOther_bit(_NetOutgoingMessage);
    }
}
public class msgRoomFoodMaterial_SetSprite : ty.baseUserMsg
{
    static msgRoomFoodMaterial_SetSprite g_me;
    public static msgRoomFoodMaterial_SetSprite getMe()
    {
        if (g_me == null)
        {
            g_me = new msgRoomFoodMaterial_SetSprite();
        }
        return g_me;
    }
    public msgRoomFoodMaterial_SetSprite()
    {
        m_e_type = e_baseMsg_user.e_basemsg_FoodMaterial_SetSprite;
    }
    public override void handle_bit(ty.NetIncomingMessage _NetIncomingMessage)
    {
        Log.LogMsg("【客机接收消息】消息类型：" + m_e_type, LogLevel.Development, LogColor.Gray);

        var objid = _NetIncomingMessage.ReadInt32();
        // The sprite travels as a name string after the id. Turning that name into an image is
        // left to SetSprite on the component.
        string spritename = _NetIncomingMessage.ReadString();
        ty.baseSyncObject sync = ty.syncObjectMgr.getMe().getObject(objid);
        if (sync)
        {
            sync.GetComponent<Net_BaseFoodMaterial>().SetSprite(spritename);
        }
    }
}
public class msgServerFoodMaterial_SetSprite : ty.baseServerMsg
{
    static msgServerFoodMaterial_SetSprite g_me;
    public static msgServerFoodMaterial_SetSprite getMe()
    {
        if (g_me == null)
        {
            g_me = new msgServerFoodMaterial_SetSprite();
        }
        return g_me;
    }
    public msgServerFoodMaterial_SetSprite()
    {
        m_e_type = e_baseMsg_user.e_basemsg_FoodMaterial_SetSprite;
    }
    /// <summary>
    /// spritename is written as a string after objid, with no check for null or empty names before
    /// sending.
    /// </summary>
    public void Send(int objid, string spritename)
    {
        Log.LogMsg("【服务器发送消息】 消息类型：" + m_e_type, LogLevel.Development, LogColor.Gray);
        var _NetOutgoingMessage = ty.NetBuffMgr.getMe().CreateMessage();

        _NetOutgoingMessage.Write(objid);
        _NetOutgoingMessage.Write(spritename);

        sentToOther_bit(_NetOutgoingMessage);
    }
}
