/*
 * Mirrors a table placement to the other side. Net_Table.PutDownGoods on the room owner sends the
 * table and goods sync ids. The receiver looks up both sync objects and calls
 * Net_Table.PutDownGoods locally.
 */
using ty;
using UnityEngine;

public class msgRoom_Table_PutDownGoods : baseUserMsg
{
    private static msgRoom_Table_PutDownGoods g_me = null;

    public static msgRoom_Table_PutDownGoods getMe()
    {
        if (g_me == null)
        {
            g_me = new msgRoom_Table_PutDownGoods();
        }
        return g_me;
    }

    public msgRoom_Table_PutDownGoods()
    {
        m_e_type = e_baseMsg_user.e_basemsg_Table_PutDownGoods;

    }

    public override void handle_bit(NetIncomingMessage _NetIncomingMessage)
    {
        Log.LogMsg("【客机接收消息】消息类型：" + m_e_type);

        // Read order (table, then goods) must match the order of the writes in Send.
        int tableId = _NetIncomingMessage.ReadInt32();
        int goodsId = _NetIncomingMessage.ReadInt32();
        baseSyncObject table = syncObjectMgr.getMe().getObject(tableId);
        baseSyncObject goods = syncObjectMgr.getMe().getObject(goodsId);
        // If either id is unknown locally, the message is dropped.
        if(table && goods)
        {
            // Expects a Net_Table on the table object and a BaseEntity on the goods object.
            Net_Table control = table.gameObject.GetComponent<Net_Table>();
            BaseEntity entity = goods.gameObject.GetComponent<BaseEntity>();
            control.PutDownGoods(entity);
        }
    }

}
public class msgServer_Table_PutDownGoods : baseServerMsg
{
    private static msgServer_Table_PutDownGoods g_me = null;

    public static msgServer_Table_PutDownGoods getMe()
    {
        if (g_me == null)
        {
            g_me = new msgServer_Table_PutDownGoods();
        }
        return g_me;
    }

    public msgServer_Table_PutDownGoods()
    {
        m_e_type = e_baseMsg_user.e_basemsg_Table_PutDownGoods;
    }

    public void Send(int tableid,int goodsid)
    {
        
        Log.LogMsg("【服务器发送消息】 消息类型：" + m_e_type);
        NetOutgoingMessage _NetOutgoingMessage = NetBuffMgr.getMe().CreateMessage();
        _NetOutgoingMessage.Write(tableid);
        // The goods id is written after the table id, the order the receiver reads them in.
        _NetOutgoingMessage.Write(goodsid);
        sentToOther_bit(_NetOutgoingMessage);
    }

}
