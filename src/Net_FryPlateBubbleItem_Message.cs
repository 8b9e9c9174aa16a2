/*
 * Network messages carry fry-plate bubble item state from the sending peer to the others: overdown
 * events, sprite names, time text and time text colour, plus a fill-value sender. Each msgServer
 * class writes an item id followed by its payload and hands the buffer to sentToOther_bit. The
 * msgRoom class with the same m_e_type reads the id and payload back in that order in handle_bit.
 * It then looks the item up through syncObjectMgr and calls the matching method on its
 * Net_FryPlateBubbleItem component. Every class is used through a static instance that getMe
 * creates lazily.
 */
using UnityEngine;
using UnityEngine.UI;
using ty;
/// <summary>
/// Host side of the plate-bubble fill message: sends an item id and a fill value to the other
/// peers, where msgRoomFryPlateBubbleItemMaskFillAmount (Net_FryPlateBubble_Message.cs) reads
/// them.
/// </summary>
public class msgServerFryPlateBubbleItemMaskFillAmount : ty.baseServerMsg
{
    static msgServerFryPlateBubbleItemMaskFillAmount g_me;
    public static msgServerFryPlateBubbleItemMaskFillAmount getMe()
    {
        if (g_me == null)
        {
            g_me = new msgServerFryPlateBubbleItemMaskFillAmount();
        }
        return g_me;
    }
    public msgServerFryPlateBubbleItemMaskFillAmount()
    {
        m_e_type = e_baseMsg_user.e_basemsg_FryPlateBubbleItem_MaskFillAmount;
    }
    /// <summary>
    /// Writes an Int32 id followed by a float. Unlike the other senders in this file, it writes no
    /// log line before building the message.
    /// </summary>
    public void Send(int itemid,float value)
    {
        var _NetOutgoingMessage = ty.NetBuffMgr.getMe().CreateMessage();

        _NetOutgoingMessage.Write(itemid);
        // value goes out as a float with no clamping or range check on this side.
        _NetOutgoingMessage.Write(value);

        sentToOther_bit(_NetOutgoingMessage);
    }
}
public class msgRoomFryPlateBubbleItemOverDown : ty.baseUserMsg
{
    static msgRoomFryPlateBubbleItemOverDown g_me;
    public static msgRoomFryPlateBubbleItemOverDown getMe()
    {
        if (g_me == null)
        {
            g_me = new msgRoomFryPlateBubbleItemOverDown();
        }
        return g_me;
    }
    public msgRoomFryPlateBubbleItemOverDown()
    {
        m_e_type = e_baseMsg_user.e_basemsg_FryPlateBubbleItem_OverDown;
    }
    public  override void handle_bit(ty.NetIncomingMessage _NetIncomingMessage)
    {
        Log.LogMsg("【客机接收消息】消息类型：" + m_e_type, LogLevel.Development, LogColor.Gray);

        // Only the item id travels with this message; the overdown event itself carries no further
        // data.
        var itemid = _NetIncomingMessage.ReadInt32();
        
        ty.baseSyncObject sync = ty.syncObjectMgr.getMe().getObject(itemid);
        // Unknown ids are dropped without error. A found object is expected to carry
        // Net_FryPlateBubbleItem, the component that every handler here calls into.
        if (sync)
        {
            sync.GetComponent<Net_FryPlateBubbleItem>().OnOverdown();
        }
    }
}
public class msgServerFryPlateBubbleItemOverDown : ty.baseServerMsg
{
    static msgServerFryPlateBubbleItemOverDown g_me;
    public static msgServerFryPlateBubbleItemOverDown getMe()
    {
        if (g_me == null)
        {
            g_me = new msgServerFryPlateBubbleItemOverDown();
        }
        return g_me;
    }
    public msgServerFryPlateBubbleItemOverDown()
    {
        m_e_type = e_baseMsg_user.e_basemsg_FryPlateBubbleItem_OverDown;
    }
    /// <summary>
    /// Tells the other peers that the item with this id reached its overdown event. The local item
    /// is not changed by this call.
    /// </summary>
    public void Send(int itemid)
    {
        Log.LogMsg("【服务器发送消息】 消息类型：" + m_e_type, LogLevel.Development, LogColor.Gray);
        var _NetOutgoingMessage = ty.NetBuffMgr.getMe().CreateMessage();

        _NetOutgoingMessage.Write(itemid);

        sentToOther_bit(_NetOutgoingMessage);
    }
}
public class msgRoomFryPlateBubbleItemSetSprite : ty.baseUserMsg
{
    static msgRoomFryPlateBubbleItemSetSprite g_me;
    public static msgRoomFryPlateBubbleItemSetSprite getMe()
    {
        if (g_me == null)
        {
            g_me = new msgRoomFryPlateBubbleItemSetSprite();
        }
        return g_me;
    }
    public msgRoomFryPlateBubbleItemSetSprite()
    {
        m_e_type = e_baseMsg_user.e_basemsg_FryPlateBubbleItem_SetSprite;
    }
    public  override void handle_bit(ty.NetIncomingMessage _NetIncomingMessage)
    {
        Log.LogMsg("【客机接收消息】消息类型：" + m_e_type, LogLevel.Development, LogColor.Gray);

        var itemid = _NetIncomingMessage.ReadInt32();
        // The sprite name string follows the id in the buffer. Reading the string first would
        // misalign every later field.
        var name = _NetIncomingMessage.ReadString();
        
        ty.baseSyncObject sync = ty.syncObjectMgr.getMe().getObject(itemid);
        if (sync)
        {
            // The name is passed through unchanged; resolving it to an image happens inside
            // SetSprite.
            sync.GetComponent<Net_FryPlateBubbleItem>().SetSprite(name);
        }
    }
}
public class msgServerFryPlateBubbleItemSetSprite : ty.baseServerMsg
{
    static msgServerFryPlateBubbleItemSetSprite g_me;
    public static msgServerFryPlateBubbleItemSetSprite getMe()
    {
        if (g_me == null)
        {
            g_me = new msgServerFryPlateBubbleItemSetSprite();
        }
        return g_me;
    }
    public msgServerFryPlateBubbleItemSetSprite()
    {
        m_e_type = e_baseMsg_user.e_basemsg_FryPlateBubbleItem_SetSprite;
    }
    /// <summary>
    /// name is written after itemid as a string, matching the ReadString call in
    /// msgRoomFryPlateBubbleItemSetSprite.handle_bit.
    /// </summary>
    public void Send(int itemid, string name)
    {
        Log.LogMsg("【服务器发送消息】 消息类型：" + m_e_type, LogLevel.Development, LogColor.Gray);
        var _NetOutgoingMessage = ty.NetBuffMgr.getMe().CreateMessage();

        _NetOutgoingMessage.Write(itemid);
        _NetOutgoingMessage.Write(name);

        sentToOther_bit(_NetOutgoingMessage);
    }
}
public class msgRoomFryPlateBubbleItemTimeText : ty.baseUserMsg
{
    static msgRoomFryPlateBubbleItemTimeText g_me;
    public static msgRoomFryPlateBubbleItemTimeText getMe()
    {
        if (g_me == null)
        {
            g_me = new msgRoomFryPlateBubbleItemTimeText();
        }
        return g_me;
    }
    public msgRoomFryPlateBubbleItemTimeText()
    {
        m_e_type = e_baseMsg_user.e_basemsg_FryPlateBubbleItem_TimeText;
    }
    public override void handle_bit(ty.NetIncomingMessage _NetIncomingMessage)
    {
        Log.LogMsg("【客机接收消息】消息类型：" + m_e_type, LogLevel.Development, LogColor.Gray);

        var itemid = _NetIncomingMessage.ReadInt32();
        // The time arrives as ready-made text, so this handler does no formatting of its own; it
        // passes the string straight to SetTimeText.
        var str = _NetIncomingMessage.ReadString();
        
        ty.baseSyncObject sync = ty.syncObjectMgr.getMe().getObject(itemid);
        if (sync)
        {
            sync.GetComponent<Net_FryPlateBubbleItem>().SetTimeText(str);
        }
    }
}
public class msgServerFryPlateBubbleItemTimeText : ty.baseServerMsg
{
    static msgServerFryPlateBubbleItemTimeText g_me;
    public static msgServerFryPlateBubbleItemTimeText getMe()
    {
        if (g_me == null)
        {
            g_me = new msgServerFryPlateBubbleItemTimeText();
        }
        return g_me;
    }
    public msgServerFryPlateBubbleItemTimeText()
    {
        m_e_type = e_baseMsg_user.e_basemsg_FryPlateBubbleItem_TimeText;
    }
    /// <summary>
    /// time is sent as a finished string, so any formatting of the value happens in the caller
    /// before Send.
    /// </summary>
    public void Send(int itemid, string time)
    {
        Log.LogMsg("【服务器发送消息】 消息类型：" + m_e_type, LogLevel.Development, LogColor.Gray);
        var _NetOutgoingMessage = ty.NetBuffMgr.getMe().CreateMessage();

        _NetOutgoingMessage.Write(itemid);
        _NetOutgoingMessage.Write(time);

        sentToOther_bit(_NetOutgoingMessage);
    }
}
public class msgRoomFryPlateBubbleItemTimeTextColor : ty.baseUserMsg
{
    static msgRoomFryPlateBubbleItemTimeTextColor g_me;
    public static msgRoomFryPlateBubbleItemTimeTextColor getMe()
    {
        if (g_me == null)
        {
            g_me = new msgRoomFryPlateBubbleItemTimeTextColor();
        }
        return g_me;
    }
    public msgRoomFryPlateBubbleItemTimeTextColor()
    {
        m_e_type = e_baseMsg_user.e_basemsg_FryPlateBubbleItem_TimeTextColor;
    }
    public override void handle_bit(ty.NetIncomingMessage _NetIncomingMessage)
    {
        Log.LogMsg("【客机接收消息】消息类型：" + m_e_type, LogLevel.Development, LogColor.Gray);

        var itemid = _NetIncomingMessage.ReadInt32();
        // Colour channels arrive as four floats in r, g, b, a order. A Color(1, 0.5, 0, 1) passed
        // to Send is written as 1, 0.5, 0, 1 and rebuilt here as the same Color.
        float r = _NetIncomingMessage.ReadFloat();
        float g = _NetIncomingMessage.ReadFloat();
        float b = _NetIncomingMessage.ReadFloat();
        float a = _NetIncomingMessage.ReadFloat();

        ty.baseSyncObject sync = ty.syncObjectMgr.getMe().getObject(itemid);
        if (sync)
        {
            // A new Color is built for each message and passed to SetTimeColor only when the item
            // is found on this peer.
            sync.GetComponent<Net_FryPlateBubbleItem>().SetTimeColor(new Color(r,g,b,a));
        }
    }
}
public class msgServerFryPlateBubbleItemTimeTextColor : ty.baseServerMsg
{
    static msgServerFryPlateBubbleItemTimeTextColor g_me;
    public static msgServerFryPlateBubbleItemTimeTextColor getMe()
    {
        if (g_me == null)
        {
            g_me = new msgServerFryPlateBubbleItemTimeTextColor();
        }
        return g_me;
    }
    public msgServerFryPlateBubbleItemTimeTextColor()
    {
        m_e_type = e_baseMsg_user.e_basemsg_FryPlateBubbleItem_TimeTextColor;
    }
    public void Send(int itemid, Color color)
    {
        Log.LogMsg("【服务器发送消息】 消息类型：" + m_e_type, LogLevel.Development, LogColor.Gray);
        var _NetOutgoingMessage = ty.NetBuffMgr.getMe().CreateMessage();

        _NetOutgoingMessage.Write(itemid);

        // Channels are written one at a time as floats, alpha last, so the receiving handler must
        // read exactly four floats after the id.
        _NetOutgoingMessage.Write(color.r);
        _NetOutgoingMessage.Write(color.g);
        _NetOutgoingMessage.Write(color.b);
        _NetOutgoingMessage.Write(color.a);

        sentToOther_bit(_NetOutgoingMessage);
    }
}
