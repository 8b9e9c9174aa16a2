/*
 * Mirrors finished-dish objects from the server onto peers through four message pairs: create,
 * re-parent, set sprite, and show or hide. Each msgServer… Send writes its fields and calls
 * sentToOther_bit, and the msgRoom… class with the same e_baseMsg_user value reads them in that
 * order in handle_bit. Create has Net_ResultFoodManager build a food object and passes the
 * received id to its baseSyncObject.init. The other three handlers find the food by object id
 * through syncObjectMgr and call its Net_ResultFood, so the Create for an id has to be handled
 * before the messages that name that id.
 */
using ty;
using UnityEngine;
using DG.Tweening;



public class msgRoomResultFoodCreate : baseUserMsg
{
    /// <summary>
    /// One shared instance per message class, which getMe makes on first use.
    /// </summary>
    static msgRoomResultFoodCreate g_me;
    public static msgRoomResultFoodCreate getMe()
    {
        if (g_me == null)
        {
            g_me = new msgRoomResultFoodCreate();
        }
        return g_me;
    }
    public msgRoomResultFoodCreate()
    {
        m_e_type = e_baseMsg_user.e_basemsg_ResultFood_Create;
    }

    override public void handle_bit(NetIncomingMessage _NetIncomingMessage)
    {
        
        Log.LogMsg("【客机接收消息】消息类型：" + m_e_type,LogLevel.Development,LogColor.Gray);

        int objid = _NetIncomingMessage.ReadInt32(); // 创建物体的ID
        int parentid = _NetIncomingMessage.ReadInt32(); // 物体的父物体ID


        // The parent may not resolve; the null check below then leaves parent null, and CreateFood
        // still runs.
        baseSyncObject _parentObject = syncObjectMgr.getMe().getObject(parentid);

        Transform parent = null;
        if (_parentObject != null)
        {
            parent = _parentObject.transform;
        }
        // CreateFood receives either the parent's transform or null, and the object it returns
        // must carry a baseSyncObject for the next line.
        Transform createFood = Singleton<Net_ResultFoodManager>.Instance.CreateFood(parent).transform;

        // Gives the new local object the server's id, so that later messages carrying the same id
        // refer to this object.
        createFood.GetComponent<baseSyncObject>().init(objid);
    }
}


/// <summary>
/// 消息：创建逻辑物体
/// </summary>
public class msgServerResultFoodCreate : baseServerMsg
{
    static msgServerResultFoodCreate g_me;
    public static msgServerResultFoodCreate getMe()
    {
        if (g_me == null)
        {
            g_me = new msgServerResultFoodCreate();
        }
        return g_me;
    }
    public msgServerResultFoodCreate()
    {
        m_e_type = e_baseMsg_user.e_basemsg_ResultFood_Create;
    }

    /// <summary>
    /// Writes the new object's id, then its parent's id; an id that doesn't resolve on the peer
    /// creates the food with no parent.
    /// </summary>
    public void Send(int objid, int parentid)
    {
        Log.LogMsg("【服务器发送消息】 消息类型：" + m_e_type, LogLevel.Development, LogColor.Gray);
        NetOutgoingMessage outmsg = NetBuffMgr.getMe().CreateMessage();
        outmsg.Write(objid); // 物体ID
        outmsg.Write(parentid); // 父物体ID



        sentToOther_bit(outmsg);
    }
}

public class msgRoomResultFood_SetParent : baseUserMsg
{
    static msgRoomResultFood_SetParent g_me;
    public static msgRoomResultFood_SetParent getMe()
    {
        if (g_me == null)
        {
            g_me = new msgRoomResultFood_SetParent();
        }
        return g_me;
    }
    public msgRoomResultFood_SetParent()
    {
        m_e_type = e_baseMsg_user.e_basemsg_ResultFood_SetParent;
    }

    override public void handle_bit(NetIncomingMessage _NetIncomingMessage)
    {
        
        Log.LogMsg("【客机接收消息】消息类型：" + m_e_type,LogLevel.Development,LogColor.Gray);

        // Field order is parent, child, path, matching msgServerResultFood_SetParent.Send, whose
        // first parameter is the parent id.
        int _p_objid = _NetIncomingMessage.ReadInt32(); // 父物体
        int _c_objid = _NetIncomingMessage.ReadInt32(); // 子物体
        string path = _NetIncomingMessage.ReadString();

        baseSyncObject _p_syncObject = syncObjectMgr.getMe().getObject(_p_objid);
        baseSyncObject _c_syncObject = syncObjectMgr.getMe().getObject(_c_objid);
        // Only the child must resolve; the result of the parent lookup, which may be null, is
        // handed to SetParent together with the path.
        if (_c_syncObject != null)
        {
            Net_ResultFood resultFood = _c_syncObject.GetComponent<Net_ResultFood>();
            resultFood.SetParent(_p_syncObject, path);
        }
    }
}

/// <summary>
/// 消息：设置成品菜的父物体
/// </summary>
public class msgServerResultFood_SetParent : baseServerMsg
{
    static msgServerResultFood_SetParent g_me;
    public static msgServerResultFood_SetParent getMe()
    {
        if (g_me == null)
        {
            g_me = new msgServerResultFood_SetParent();
        }
        return g_me;
    }
    public msgServerResultFood_SetParent()
    {
        m_e_type = e_baseMsg_user.e_basemsg_ResultFood_SetParent;
    }

    public void Send(int parentId, int objid, string path)
    {
        Log.LogMsg("【服务器发送消息】 消息类型：" + m_e_type, LogLevel.Development, LogColor.Gray);
        NetOutgoingMessage outmsg = NetBuffMgr.getMe().CreateMessage();
        outmsg.Write(parentId); // 父物体ID
        outmsg.Write(objid); // 物体ID
        // Written last, so the receiver reads it with ReadString after both ids; the order parent,
        // child, path must stay aligned with those three reads.
        outmsg.Write(path);// 该物体的transform路径
        sentToOther_bit(outmsg);
    }
}

public class msgRoomResultFood_SetSprite : baseUserMsg
{
    static msgRoomResultFood_SetSprite g_me;
    public static msgRoomResultFood_SetSprite getMe()
    {
        if (g_me == null)
        {
            g_me = new msgRoomResultFood_SetSprite();
        }
        return g_me;
    }
    public msgRoomResultFood_SetSprite()
    {
        m_e_type = e_baseMsg_user.e_basemsg_ResultFood_SetSprite;
    }

    override public void handle_bit(NetIncomingMessage _NetIncomingMessage)
    {
        
        Log.LogMsg("【客机接收消息】消息类型：" + m_e_type,LogLevel.Development,LogColor.Gray);

        int objid = _NetIncomingMessage.ReadInt32(); // 子物体
        int spriteId = _NetIncomingMessage.ReadInt32();// 精灵的ID
       
        baseSyncObject _syncObject = syncObjectMgr.getMe().getObject(objid);
        // An unresolved id drops the message; otherwise the sprite id is passed to SetSprite
        // unchanged.
        if (_syncObject != null)
        {
            Net_ResultFood resultFood = _syncObject.GetComponent<Net_ResultFood>();
            resultFood.SetSprite(spriteId);
        }
    }
}

/// <summary>
/// 消息：设置成品菜的精灵
/// </summary>
public class msgServerResultFood_SetSprite : baseServerMsg
{
    static msgServerResultFood_SetSprite g_me;
    public static msgServerResultFood_SetSprite getMe()
    {
        if (g_me == null)
        {
            g_me = new msgServerResultFood_SetSprite();
        }
        return g_me;
    }
    public msgServerResultFood_SetSprite()
    {
        m_e_type = e_baseMsg_user.e_basemsg_ResultFood_SetSprite;
    }

    /// <summary>
    /// Writes the food's object id, then the sprite id: the two Int32 values that
    /// msgRoomResultFood_SetSprite reads.
    /// </summary>
    public void Send(int objid, int id)
    {
        Log.LogMsg("【服务器发送消息】 消息类型：" + m_e_type, LogLevel.Development, LogColor.Gray);
        NetOutgoingMessage outmsg = NetBuffMgr.getMe().CreateMessage();
        outmsg.Write(objid); //子体objid
        outmsg.Write(id); // 该精灵的ID
        sentToOther_bit(outmsg);
    }
}

public class msgRoomResultFoodShowOrHide : baseUserMsg
{
    static msgRoomResultFoodShowOrHide g_me;
    public static msgRoomResultFoodShowOrHide getMe()
    {
        if (g_me == null)
        {
            g_me = new msgRoomResultFoodShowOrHide();
        }
        return g_me;
    }
    public msgRoomResultFoodShowOrHide()
    {
        m_e_type = e_baseMsg_user.e_basemsg_ResultFood_ShowOrHide;
    }

    override public void handle_bit(NetIncomingMessage _NetIncomingMessage)
    {
        int objid = _NetIncomingMessage.ReadInt32(); // 物体ID
        // The flag picks the call below on the resolved object's Net_ResultFood: true runs
        // ShowFood, false runs HideFood.
        bool show = _NetIncomingMessage.ReadBoolean();
        Log.LogMsg("【客机接收消息】消息类型：" + m_e_type + "  " + objid, LogLevel.Development, LogColor.Gray);
        baseSyncObject _baseSyncObject = syncObjectMgr.getMe().getObject(objid);
        // An id that fails the bool test skips both calls and leaves the food's visibility as it
        // was.
        if (_baseSyncObject)
        {
            if (show)
            {
                _baseSyncObject.GetComponent<Net_ResultFood>().ShowFood();
            }
            else
            {
                _baseSyncObject.GetComponent<Net_ResultFood>().HideFood();
            }
        }
    }
}

/// <summary>
/// 消息：显示或隐藏成品菜
/// </summary>
public class msgServerResultFoodShowOrHide : baseServerMsg
{
    static msgServerResultFoodShowOrHide g_me;
    public static msgServerResultFoodShowOrHide getMe()
    {
        if (g_me == null)
        {
            g_me = new msgServerResultFoodShowOrHide();
        }
        return g_me;
    }
    public msgServerResultFoodShowOrHide()
    {
        m_e_type = e_baseMsg_user.e_basemsg_ResultFood_ShowOrHide;
    }

    /// <summary>
    /// Writes the id, then the flag as a Boolean; the receiver reads them with ReadInt32 and
    /// ReadBoolean in that order.
    /// </summary>
    public void Send(int objid, bool show)
    {
        Log.LogMsg("【服务器发送消息】 消息类型：" + m_e_type + "  " + objid, LogLevel.Development, LogColor.Gray);
        NetOutgoingMessage outmsg = NetBuffMgr.getMe().CreateMessage();
        outmsg.Write(objid); // 物体ID
        outmsg.Write(show);
        sentToOther_bit(outmsg);
    }
}
