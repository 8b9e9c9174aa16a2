/*
 * Starts the level countdown in two steps. A client reports scene entry with
 * msgRoomEnterSceneSuccess.Send, which goes to the server. msgServerEnterSceneSuccess.handle_bit
 * then waits for the countdown UI, starts it locally and broadcasts CurLevelID, and each peer that
 * receives it runs msgRoomEnterSceneSuccess.handle_bit to start its own countdown.
 */
using ty;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 收到进入场景后播放动画
/// </summary>
public class msgRoomEnterSceneSuccess : baseUserMsg
{
    static msgRoomEnterSceneSuccess g_me;
    public static msgRoomEnterSceneSuccess getMe()
    {
        if (g_me == null)
        {
            g_me = new msgRoomEnterSceneSuccess();
        }
        return g_me;
    }
    public msgRoomEnterSceneSuccess()
    {
        m_e_type = e_baseMsg_user.e_basemsg_EnterSceneSuccess;
    }

    public void Send(int sceneid)
    {
        NetOutgoingMessage msg = NetBuffMgr.getMe().CreateMessage();
        msg.Write(sceneid);

        Log.LogMsg("【客机发送消息】消息类型：" + m_e_type, LogLevel.Development, LogColor.Gray);
        sendToServer_bit(msg);
    }

    override public void handle_bit(NetIncomingMessage _NetIncomingMessage)
    {
        
        Log.LogMsg("【客机接收消息】消息类型：" + m_e_type, LogLevel.Development, LogColor.Gray);

        // The scene id is read and discarded; the handler acts on the message's arrival alone.
        _NetIncomingMessage.ReadInt32();// 场景ID
        UI_StartCountDown.getMe().start = true;
    }
}

/// <summary>
/// 收到进入场景后播放动画
/// </summary>
public class msgServerEnterSceneSuccess : baseServerMsg
{
    static msgServerEnterSceneSuccess g_me;
    public static msgServerEnterSceneSuccess getMe()
    {
        if (g_me == null)
        {
            g_me = new msgServerEnterSceneSuccess();
        }
        return g_me;
    }
    public msgServerEnterSceneSuccess()
    {
        m_e_type = e_baseMsg_user.e_basemsg_EnterSceneSuccess;
    }

    public void Send()
    {
        Log.LogMsg("【服务器发送消息】 消息类型：" + m_e_type, LogLevel.Development, LogColor.Gray);
        NetOutgoingMessage outmsg = NetBuffMgr.getMe().CreateMessage();
        // Peers receive the server's current level id, not the id the client reported.
        outmsg.Write(GlobalData.Instance.CurLevelID);


        sentToOther_bit(outmsg);
    }

    override public void handle_bit(NetIncomingMessage _NetIncomingMessage)
    {
        Log.LogMsg("【服务器接收消息】 消息类型：" + m_e_type, LogLevel.Development, LogColor.Gray);
        int id = _NetIncomingMessage.ReadInt32();// 场景ID
        // Runs as a coroutine because the countdown UI may not exist yet when the client reports
        // its scene load; on GlobalData, which outlives the owner's own scene load.
        GlobalData.Instance.StartCoroutine(Start(id));
    }
    IEnumerator Start(int id)
    {
        // Checks once per frame: yield return null resumes on the next frame, and the loop repeats
        // until getMe returns an instance.
        while (UI_StartCountDown.getMe() == null)
        {
            yield return null;
        }
        UI_StartCountDown.getMe().start = true;

        // Broadcasts only after the local countdown has started, so the server's countdown is
        // already set before peers are told.
        Send();
    }
}
