/*
 * Carries player state from the server to other peers as paired messages: each msgServer… class
 * writes a payload in its Send and calls sentToOther_bit, and the msgRoom… class that sets the
 * same e_baseMsg_user value reads that payload back in handle_bit. Every payload here is two Int32
 * values, with the player's sync object id first. A handler resolves that id through syncObjectMgr
 * and applies the second value to the object's Net_PlayerEntity component. Each class keeps one
 * shared instance that getMe builds lazily.
 */
using ty;
using UnityEngine;

/// <summary>
/// 玩家手拿物体
/// </summary>
public class msgRoomPlayerSetHandGoods : baseUserMsg
{
    static msgRoomPlayerSetHandGoods g_me;
    /// <summary>
    /// Builds the shared instance on the first call and returns that same instance on every later
    /// call.
    /// </summary>
    public static msgRoomPlayerSetHandGoods getMe()
    {
        if (g_me == null)
        {
            g_me = new msgRoomPlayerSetHandGoods();
        }
        return g_me;
    }
    public msgRoomPlayerSetHandGoods()
    {
        // This value matches msgServerPlayerSetHandGoods, whose Send writes exactly the two fields
        // that are read below.
        m_e_type = e_baseMsg_user.e_basemsg_PlayerSetHandGoods;
    }

    override public void handle_bit(NetIncomingMessage _NetIncomingMessage)
    {
        // Reads must follow the writer's order, player id then goods id; swapping them would
        // resolve the wrong objects.
        int playerId = _NetIncomingMessage.ReadInt32();
        int goodsId = _NetIncomingMessage.ReadInt32();

        Log.LogMsg("【客机接收消息】 消息类型：" + m_e_type + " " + playerId + "  " + goodsId, LogLevel.Development, LogColor.Gray);

        baseSyncObject playerSyncObj = syncObjectMgr.getMe().getObject(playerId);
        baseSyncObject goodsSyncObj = syncObjectMgr.getMe().getObject(goodsId);
        // Both ids must resolve; if either lookup fails the bool test, the message is dropped with
        // no effect and nothing is retried.
        if (playerSyncObj && goodsSyncObj)
        {
            Net_PlayerEntity playerEntity = playerSyncObj.GetComponent<Net_PlayerEntity>();
            BaseEntity baseEntity = goodsSyncObj.GetComponent<BaseEntity>();
            // The player entity receives the goods object's BaseEntity component, not its sync
            // wrapper.
            playerEntity.SetGoods(baseEntity);
        }
    }
}


/// <summary>
/// 玩家手拿物体
/// </summary>
public class msgServerPlayerSetHandGoods : baseServerMsg
{
    static msgServerPlayerSetHandGoods g_me;
    public static msgServerPlayerSetHandGoods getMe()
    {
        if (g_me == null)
        {
            g_me = new msgServerPlayerSetHandGoods();
        }
        return g_me;
    }
    public msgServerPlayerSetHandGoods()
    {
        m_e_type = e_baseMsg_user.e_basemsg_PlayerSetHandGoods;
    }

    /// <summary>
    /// Writes the player id before the goods id, the order in which
    /// msgRoomPlayerSetHandGoods.handle_bit reads them.
    /// </summary>
    public void Send(int playerobjid,int goodsobjid)
    {
        Log.LogMsg("【服务器发送消息】 消息类型：" + m_e_type + " " + playerobjid + "  " + goodsobjid, LogLevel.Development, LogColor.Gray);
        NetOutgoingMessage outmsg = NetBuffMgr.getMe().CreateMessage();
        outmsg.Write(playerobjid); // 玩家物体ID
        outmsg.Write(goodsobjid); // 物体ID

        sentToOther_bit(outmsg);
    }
}

/// <summary>
/// 玩家增加或者减少银币
/// </summary>
public class msgRoom_Player_ChangeSilverCoins : baseUserMsg
{
    static msgRoom_Player_ChangeSilverCoins g_me;
    public static msgRoom_Player_ChangeSilverCoins getMe()
    {
        if (g_me == null)
        {
            g_me = new msgRoom_Player_ChangeSilverCoins();
        }
        return g_me;
    }
    public msgRoom_Player_ChangeSilverCoins()
    {
        m_e_type = e_baseMsg_user.e_basemsg_Player_ChangeSilverCoins;
    }
    override public void handle_bit(NetIncomingMessage _NetIncomingMessage)
    {
        int objid = _NetIncomingMessage.ReadInt32();
        // This value goes to ChangeSilverCoin; msgRoom_Player_SetSilverCoins uses the same two-int
        // layout under a different type value and calls SetSilverCoin instead.
        int change = _NetIncomingMessage.ReadInt32();
        Log.LogMsg("【客机接收消息】消息类型：" + m_e_type,LogLevel.Development,LogColor.Gray);
        baseSyncObject _baseSyncObject = syncObjectMgr.getMe().getObject(objid);
        // An id that fails the bool test leaves the message unapplied.
        if (_baseSyncObject)
        {
            Net_PlayerEntity net_PlayerEntity = _baseSyncObject.GetComponent<Net_PlayerEntity>();
            net_PlayerEntity.ChangeSilverCoin(change);
        }
    }
}

/// <summary>
/// 设置玩家银币数量
/// </summary>
public class msgRoom_Player_SetSilverCoins : baseUserMsg
{
    static msgRoom_Player_SetSilverCoins g_me;
    public static msgRoom_Player_SetSilverCoins getMe()
    {
        if (g_me == null)
        {
            g_me = new msgRoom_Player_SetSilverCoins();
        }
        return g_me;
    }
    public msgRoom_Player_SetSilverCoins()
    {
        m_e_type = e_baseMsg_user.e_basemsg_Player_SetSilverCoins;
    }
    override public void handle_bit(NetIncomingMessage _NetIncomingMessage)
    {
        int objid = _NetIncomingMessage.ReadInt32();
        // Passed straight to SetSilverCoin; by contrast, msgRoom_Player_ChangeSilverCoins hands
        // its value to ChangeSilverCoin.
        int num = _NetIncomingMessage.ReadInt32();
        Log.LogMsg("【客机接收消息】消息类型：" + m_e_type,LogLevel.Development,LogColor.Gray);
        baseSyncObject _baseSyncObject = syncObjectMgr.getMe().getObject(objid);
        if (_baseSyncObject)
        {
            Net_PlayerEntity net_PlayerEntity = _baseSyncObject.GetComponent<Net_PlayerEntity>();
            net_PlayerEntity.SetSilverCoin(num);
        }
    }
}

public class msgServer_Player_ChangeSilverCoins : baseServerMsg
{
    static msgServer_Player_ChangeSilverCoins g_me;
    public static msgServer_Player_ChangeSilverCoins getMe()
    {
        if (g_me == null)
        {
            g_me = new msgServer_Player_ChangeSilverCoins();
        }
        return g_me;
    }
    public msgServer_Player_ChangeSilverCoins()
    {
        m_e_type = e_baseMsg_user.e_basemsg_Player_ChangeSilverCoins;
    }
    /// <summary>
    /// Writes the player object id, then the change amount, which the receiver hands to
    /// ChangeSilverCoin.
    /// </summary>
    public void Send(int playerObjid, int change)
    {
        Log.LogMsg("【服务器发送消息】 消息类型：" + m_e_type,LogLevel.Development,LogColor.Gray);
        NetOutgoingMessage outmsg = NetBuffMgr.getMe().CreateMessage();
        outmsg.Write(playerObjid);
        outmsg.Write(change);
        sentToOther_bit(outmsg);
    }
}

public class msgServer_Player_SetSilverCoins : baseServerMsg
{
    static msgServer_Player_SetSilverCoins g_me;
    public static msgServer_Player_SetSilverCoins getMe()
    {
        if (g_me == null)
        {
            g_me = new msgServer_Player_SetSilverCoins();
        }
        return g_me;
    }
    public msgServer_Player_SetSilverCoins()
    {
        m_e_type = e_baseMsg_user.e_basemsg_Player_SetSilverCoins;
    }
    /// <summary>
    /// Uses the same layout as the change message, id then number, but
    /// msgRoom_Player_SetSilverCoins reads it and passes the number to SetSilverCoin.
    /// </summary>
    public void Send(int playerObjid, int num)
    {
        Log.LogMsg("【服务器发送消息】 消息类型：" + m_e_type,LogLevel.Development,LogColor.Gray);
        NetOutgoingMessage outmsg = NetBuffMgr.getMe().CreateMessage();
        outmsg.Write(playerObjid);
        outmsg.Write(num);
        sentToOther_bit(outmsg);
    }
}
