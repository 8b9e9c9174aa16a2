/*
 * Relays player input between client and server. msgRoomPlayerAnimControllerKey.Send reports an
 * object id, a key code and a facing vector to the server. The server handler and the client
 * handler both read those fields, round the vector, and apply it to the object's
 * Net_PlayerAnimController and Net_EnterKeyRequest; msgServerPlayerAnimControllerKey.Send writes
 * the same layout to other peers. msgRoomPlayerEnterKey.Send reports an object id, and the server
 * handler lets that object's Net_EnterKeyRequest decide whether the request goes through.
 */
using ty;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 说明：
/// 处理玩家信息
/// </summary>
public class msgRoomPlayerAnimControllerKey : baseUserMsg
{
    static msgRoomPlayerAnimControllerKey g_me;
    public static msgRoomPlayerAnimControllerKey getMe()
    {
        if (g_me == null)
        {
            g_me = new msgRoomPlayerAnimControllerKey();
        }
        return g_me;
    }
    public msgRoomPlayerAnimControllerKey()
    {
        m_e_type = e_baseMsg_user.e_basemsg_PlayerAnimControllerKey;
    }

    public void Send(int objid, KeyCode key, Vector2 orientation)
    {
        NetOutgoingMessage msg = NetBuffMgr.getMe().CreateMessage();
        msg.Write(objid);
        // KeyCode is sent as its int value and cast back on receipt, so both ends must share the
        // same enum.
        msg.Write((int)key);
        // The vector is sent as two floats, x then y, after the id and the key.
        msg.Write(orientation.x);
        msg.Write(orientation.y);

        Log.LogMsg("【客机发送消息】消息类型：" + m_e_type + "  " + key, LogLevel.Development, LogColor.Gray);
        sendToServer_bit(msg);
    }

    override public void handle_bit(NetIncomingMessage _NetIncomingMessage)
    {
        int objid = _NetIncomingMessage.ReadInt32();
        int keycode = _NetIncomingMessage.ReadInt32();
        float x = _NetIncomingMessage.ReadFloat();
        float y = _NetIncomingMessage.ReadFloat();

        // Each component is rounded to a whole number, so (0.7, -0.2) becomes (1, 0);
        // Mathf.RoundToInt sends .5 to the even integer, so 0.5 becomes 0.
        Vector2 orientation = new Vector2(Mathf.RoundToInt(x), Mathf.RoundToInt(y));
        KeyCode key = (KeyCode)keycode;
        Log.LogMsg("【客机接收消息】消息类型：" + m_e_type + "  " + key, LogLevel.Development, LogColor.Gray);
        baseSyncObject _baseSyncObject = syncObjectMgr.getMe().getObject(objid);
        // Both components are fetched without null checks, so the object must carry both
        // Net_PlayerAnimController and Net_EnterKeyRequest.
        if (_baseSyncObject)
        {
            _baseSyncObject.GetComponent<Net_PlayerAnimController>().SetAnim(key, orientation);
            // The same rounded vector that drives the animation is also stored on
            // Net_EnterKeyRequest.
            _baseSyncObject.GetComponent<Net_EnterKeyRequest>().orientation = orientation;
        }
    }
}

/// <summary>
/// 说明：
/// 处理玩家信息
/// </summary>
public class msgServerPlayerAnimControllerKey : baseServerMsg
{
    static msgServerPlayerAnimControllerKey g_me;
    public static msgServerPlayerAnimControllerKey getMe()
    {
        if (g_me == null)
        {
            g_me = new msgServerPlayerAnimControllerKey();
        }
        return g_me;
    }
    public msgServerPlayerAnimControllerKey()
    {
        m_e_type = e_baseMsg_user.e_basemsg_PlayerAnimControllerKey;
    }

    /// <summary>
    /// Same field layout as the client's Send: id, key as int, x, then y.
    /// </summary>
    public void Send(int objid, KeyCode key, Vector2 orientation)
    {
        Log.LogMsg("【服务器发送消息】 消息类型：" + m_e_type + "  " + key, LogLevel.Development, LogColor.Gray);
        NetOutgoingMessage outmsg = NetBuffMgr.getMe().CreateMessage();
        outmsg.Write(objid);
        outmsg.Write((int)key);
        outmsg.Write(orientation.x);
        outmsg.Write(orientation.y);

        sentToOther_bit(outmsg);
    }

    /// <summary>
    /// 处理消息
    /// </summary>
    /// <param name="_NetIncomingMessage"></param>
    override public void handle_bit(NetIncomingMessage _NetIncomingMessage)
    {
        int objid = _NetIncomingMessage.ReadInt32();
        int keycode = _NetIncomingMessage.ReadInt32();
        float x = _NetIncomingMessage.ReadFloat();
        float y = _NetIncomingMessage.ReadFloat();

        // Uses the same rounding as the client handler, so server and peers act on the same
        // whole-number direction for the same input.
        Vector2 orientation = new Vector2(Mathf.RoundToInt(x), Mathf.RoundToInt(y));
        KeyCode key = (KeyCode)keycode;
        Log.LogMsg("【服务器接收消息】 消息类型：" + m_e_type + "  " + key, LogLevel.Development, LogColor.Gray);
        baseSyncObject _baseSyncObject = syncObjectMgr.getMe().getObject(objid);
        // An id that fails the bool test leaves the message unapplied.
        if (_baseSyncObject)
        {
            _baseSyncObject.GetComponent<Net_PlayerAnimController>().SetAnim(key, orientation);
            _baseSyncObject.GetComponent<Net_EnterKeyRequest>().orientation = orientation;
        }
    }
}


/// <summary>
/// 说明：
/// 处理玩家信息
/// </summary>
public class msgRoomPlayerEnterKey : baseUserMsg
{
    static msgRoomPlayerEnterKey g_me;
    public static msgRoomPlayerEnterKey getMe()
    {
        if (g_me == null)
        {
            g_me = new msgRoomPlayerEnterKey();
        }
        return g_me;
    }
    public msgRoomPlayerEnterKey()
    {
        m_e_type = e_baseMsg_user.e_basemsg_PlayerEnterKey;
    }

    public void Send(int objid)
    {
        NetOutgoingMessage msg = NetBuffMgr.getMe().CreateMessage();
        // The payload is only the object id; the server works out everything else from that
        // object's components.
        msg.Write(objid);

        Log.LogMsg("【客机发送消息】消息类型：" + m_e_type, LogLevel.Development, LogColor.Gray);
        sendToServer_bit(msg);
    }
}

/// <summary>
/// 说明：
/// 处理玩家信息
/// </summary>
public class msgServerPlayerEnterKey : baseServerMsg
{
    static msgServerPlayerEnterKey g_me;
    public static msgServerPlayerEnterKey getMe()
    {
        if (g_me == null)
        {
            g_me = new msgServerPlayerEnterKey();
        }
        return g_me;
    }
    public msgServerPlayerEnterKey()
    {
        m_e_type = e_baseMsg_user.e_basemsg_PlayerEnterKey;
    }

    override public void handle_bit(NetIncomingMessage _NetIncomingMessage)
    {
        int objid = _NetIncomingMessage.ReadInt32();
        Log.LogMsg("【服务器接收消息】 消息类型：" + m_e_type,LogLevel.Development,LogColor.Gray);
        baseSyncObject _baseSyncObject = syncObjectMgr.getMe().getObject(objid);
        if (_baseSyncObject)
        {
            // Passes the entity's own object id to Request, whose bool result decides whether a
            // tip is shown.
            BaseEntity baseEntity = _baseSyncObject.GetComponent<BaseEntity>();
            bool result = _baseSyncObject.GetComponent<Net_EnterKeyRequest>().Request(baseEntity.GetObjId());
            if (result == false)
            {
                // A refused request's tip goes to the player that asked.
                _baseSyncObject.GetComponent<Net_PlayerEntity>().Tips("请正面走到桌子前！");
            }
        }
    }
}
