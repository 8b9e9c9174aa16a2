/*
 * Asks the other machine to play or stop a sound, sending path, play, loop and group for
 * msgRoomAudio.
 */
using UnityEngine;
using ty;

public class msgServerAudio : baseServerMsg
{
	static msgServerAudio g_me = null;
	public static msgServerAudio getMe() { if (g_me == null) g_me = new msgServerAudio(); return g_me; }

	public msgServerAudio()
	{
		m_e_type = e_baseMsg_user.e_basemsg_Audio;
	}

	/// <summary>
	/// Given only a path, the sound plays without looping in the "effect" group.
	/// </summary>
	public void Send(string path, bool play = true, bool loop = false, string group = "effect")
	{
		Log.LogMsg("【服务器发送消息】 消息类型："+m_e_type);
		NetOutgoingMessage om = NetBuffMgr.getMe().CreateMessage(); 
		om.Write(path);
		om.Write(play);
		om.Write(loop);
		om.Write(group);
		sentToOther_bit(om);
	}
}
