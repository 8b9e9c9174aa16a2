/*
 * Mirrors frying-plate bubble changes from the room owner to the other player's machine. Each
 * msgServer class writes its fields and passes them to sentToOther_bit. The msgRoom class with the
 * same e_baseMsg_user value reads those fields back in the same order inside handle_bit. It then
 * applies them to the object that syncObjectMgr finds under the sent id. Each class keeps one
 * lazily created instance behind getMe. The item-create message gives the new item the sender's
 * id, so later fill-amount messages can reach that item.
 */
using UnityEngine;
using System.IO;
using ty;

public class msgRoomFryPlateBubbleCloseAndClear : baseUserMsg 
{
	static msgRoomFryPlateBubbleCloseAndClear g_me = null;
	/// <summary>
	/// The shared instance is created on the first call; every later call returns that same object.
	/// </summary>
	public static msgRoomFryPlateBubbleCloseAndClear getMe() { if (g_me == null) g_me = new msgRoomFryPlateBubbleCloseAndClear(); return g_me; }

	public msgRoomFryPlateBubbleCloseAndClear()
	{
		// This is the same type value that msgServerFryPlateBubbleCloseAndClear uses, which is
		// what pairs the sender with this handler.
		m_e_type = e_baseMsg_user.e_basemsg_FryPlateBubble_CloseAndClear;
	}

	override public void handle_bit(NetIncomingMessage _NetIncomingMessage)
	{
        Log.LogMsg("【客机接收消息】消息类型："+m_e_type);
        // Reads the plate id written by msgServerFryPlateBubbleCloseAndClear.Send. Reading in a
        // different order from the one it was written in would misparse the message.
        int fryplateid = _NetIncomingMessage.ReadInt32();
        baseSyncObject obj = syncObjectMgr.getMe().getObject(fryplateid);
        // If the id has no registered object on this machine, the message is ignored rather than
        // applied.
        if (obj){
            obj.GetComponent<Net_FryPlate>().CloseAndClearBubble();
        }
    }
}

public class msgServerFryPlateBubbleCloseAndClear : baseServerMsg
{
	static msgServerFryPlateBubbleCloseAndClear g_me = null;
	public static msgServerFryPlateBubbleCloseAndClear getMe() { if (g_me == null) g_me = new msgServerFryPlateBubbleCloseAndClear(); return g_me; }

	public msgServerFryPlateBubbleCloseAndClear()
	{
		m_e_type = e_baseMsg_user.e_basemsg_FryPlateBubble_CloseAndClear;
	}

	public void Send(int fryplateid)
	{
		Log.LogMsg("【服务器发送消息】 消息类型："+m_e_type);
		NetOutgoingMessage om = NetBuffMgr.getMe().CreateMessage(); 
        // The payload is only the plate's sync id; the receiver turns it back into an object
        // through syncObjectMgr.
        om.Write(fryplateid);
		sentToOther_bit(om);
	}
}



public class msgRoomFryPlateBubbleSetX : baseUserMsg 
{
	static msgRoomFryPlateBubbleSetX g_me = null;
	public static msgRoomFryPlateBubbleSetX getMe() { if (g_me == null) g_me = new msgRoomFryPlateBubbleSetX(); return g_me; }

	public msgRoomFryPlateBubbleSetX()
	{
		m_e_type = e_baseMsg_user.e_basemsg_FryPlateBubble_SetX;
	}

	override public void handle_bit(NetIncomingMessage _NetIncomingMessage)
	{
        Log.LogMsg("【客机接收消息】消息类型："+m_e_type);
        int fryplateid = _NetIncomingMessage.ReadInt32();
        // Read after the plate id, which matches the order msgServerFryPlateBubbleSetX.Send writes
        // them in.
        bool show = _NetIncomingMessage.ReadBoolean();
        baseSyncObject obj = syncObjectMgr.getMe().getObject(fryplateid);
        if (obj){
            // Only the X sprite is toggled here; showing or hiding the whole bubble goes through
            // msgRoomFryPlateBubbleShowOrHide.
            obj.GetComponent<Net_FryPlate>().bubble.ShowXSprite(show);
        }
    }
}

public class msgServerFryPlateBubbleSetX : baseServerMsg
{
	static msgServerFryPlateBubbleSetX g_me = null;
	public static msgServerFryPlateBubbleSetX getMe() { if (g_me == null) g_me = new msgServerFryPlateBubbleSetX(); return g_me; }

	public msgServerFryPlateBubbleSetX()
	{
		m_e_type = e_baseMsg_user.e_basemsg_FryPlateBubble_SetX;
	}

	public void Send(int fryplateid, bool show)
	{
		Log.LogMsg("【服务器发送消息】 消息类型："+m_e_type);
		NetOutgoingMessage om = NetBuffMgr.getMe().CreateMessage(); 
        om.Write(fryplateid);
        // The bool follows the id, and msgRoomFryPlateBubbleSetX reads the two in that order.
        om.Write(show);
		sentToOther_bit(om);
	}
}



public class msgRoomFryPlateBubbleShowOrHide : baseUserMsg 
{
	static msgRoomFryPlateBubbleShowOrHide g_me = null;
	public static msgRoomFryPlateBubbleShowOrHide getMe() { if (g_me == null) g_me = new msgRoomFryPlateBubbleShowOrHide(); return g_me; }

	public msgRoomFryPlateBubbleShowOrHide()
	{
		m_e_type = e_baseMsg_user.e_basemsg_FryPlateBubble_ShowOrHide;
	}

	override public void handle_bit(NetIncomingMessage _NetIncomingMessage)
	{
        Log.LogMsg("【客机接收消息】消息类型："+m_e_type);
        int fryplateid = _NetIncomingMessage.ReadInt32();
        bool show = _NetIncomingMessage.ReadBoolean();
        baseSyncObject obj = syncObjectMgr.getMe().getObject(fryplateid);
        if (obj){
            var fryplate = obj.GetComponent<Net_FryPlate>();
            // true maps to ShowBubble and false to HideBubble, so one message type carries both
            // directions.
            if (show){
                fryplate.ShowBubble();
            }
            else{
                fryplate.HideBubble();
            }
        }
    }
}

public class msgServerFryPlateBubbleShowOrHide : baseServerMsg
{
	static msgServerFryPlateBubbleShowOrHide g_me = null;
	public static msgServerFryPlateBubbleShowOrHide getMe() { if (g_me == null) g_me = new msgServerFryPlateBubbleShowOrHide(); return g_me; }
	
	public msgServerFryPlateBubbleShowOrHide()
	{
		m_e_type = e_baseMsg_user.e_basemsg_FryPlateBubble_ShowOrHide;
	}

	public void Send(int fryplateid, bool show)
	{
		Log.LogMsg("【服务器发送消息】 消息类型："+m_e_type);
		NetOutgoingMessage om = NetBuffMgr.getMe().CreateMessage(); 
        om.Write(fryplateid);
        om.Write(show);
		sentToOther_bit(om);
	}
}



public class msgRoomFryPlateBubbleItemCreate : baseUserMsg 
{
	static msgRoomFryPlateBubbleItemCreate g_me = null;
	public static msgRoomFryPlateBubbleItemCreate getMe() { if (g_me == null) g_me = new msgRoomFryPlateBubbleItemCreate(); return g_me; }

	public msgRoomFryPlateBubbleItemCreate()
	{
		m_e_type = e_baseMsg_user.e_basemsg_FryPlateBubbleItem_Create;
	}

	override public void handle_bit(NetIncomingMessage _NetIncomingMessage)
	{
        Log.LogMsg("【客机接收消息】消息类型："+m_e_type);
        int fryplateid = _NetIncomingMessage.ReadInt32();
        int itemid = _NetIncomingMessage.ReadInt32();
        // Two strings follow the two ids: the prefab path to instantiate and the sprite name to
        // give it, in the order Send wrote them.
        string path = _NetIncomingMessage.ReadString();
        string spritename = _NetIncomingMessage.ReadString();

        baseSyncObject obj = syncObjectMgr.getMe().getObject(fryplateid);
        if (obj){
            Net_FryPlate fryplate = obj.GetComponent<Net_FryPlate>();
            // The item is created under the bubble's root transform, which places it inside this
            // plate's bubble.
            GameObject item = Singleton<ProResourcesManager>.Instance.Create(path, fryplate.bubble.root);
            // Giving the new object the sender's itemid lets
            // msgRoomFryPlateBubbleItemMaskFillAmount find it later through getObject(itemid).
            item.GetComponent<baseSyncObject>().init(itemid);
            item.GetComponent<Net_FryPlateBubbleItem>().SetSprite(spritename);
            fryplate.bubble.itemList.Add(item.GetComponent<Net_FryPlateBubbleItem>());//清空气泡时一起删除
        }
    }
}

public class msgServerFryPlateBubbleItemCreate : baseServerMsg
{
	static msgServerFryPlateBubbleItemCreate g_me = null;
	public static msgServerFryPlateBubbleItemCreate getMe() { if (g_me == null) g_me = new msgServerFryPlateBubbleItemCreate(); return g_me; }
	
	public msgServerFryPlateBubbleItemCreate()
	{
		m_e_type = e_baseMsg_user.e_basemsg_FryPlateBubbleItem_Create;
	}

	public void Send(int fryplateid, int itemid, string path, string spritename)
	{
		Log.LogMsg("【服务器发送消息】 消息类型："+m_e_type);
		NetOutgoingMessage om = NetBuffMgr.getMe().CreateMessage(); 
        // The field order here (plate id, item id, path, sprite name) must stay in step with
        // msgRoomFryPlateBubbleItemCreate.handle_bit.
        om.Write(fryplateid);
        om.Write(itemid);
        om.Write(path);
        om.Write(spritename);
		sentToOther_bit(om);
	}
}



public class msgRoomFryPlateBubbleItemMaskFillAmount : baseUserMsg 
{
	static msgRoomFryPlateBubbleItemMaskFillAmount g_me = null;
	public static msgRoomFryPlateBubbleItemMaskFillAmount getMe() { if (g_me == null) g_me = new msgRoomFryPlateBubbleItemMaskFillAmount(); return g_me; }

	public msgRoomFryPlateBubbleItemMaskFillAmount()
	{
		m_e_type = e_baseMsg_user.e_basemsg_FryPlateBubbleItem_MaskFillAmount;
	}

	override public void handle_bit(NetIncomingMessage _NetIncomingMessage)
	{
        // This message addresses the bubble item by its own sync id, not by the plate id, and a
        // float fill amount follows it.
        int itemid = _NetIncomingMessage.ReadInt32();
        float amout = _NetIncomingMessage.ReadFloat();
        baseSyncObject obj = syncObjectMgr.getMe().getObject(itemid);
        // A fill update for an item that is not registered on this machine is dropped.
        if (obj){
            obj.GetComponent<Net_FryPlateBubbleItem>().SetMaskFillAmount(amout);
        }
    }
}
