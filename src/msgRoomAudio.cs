/*
 * Plays or stops a sound on the receiving machine. The path, play flag, loop flag and group are
 * read in the order msgServerAudio.Send writes them.
 */
using UnityEngine;
using ty;

public class msgRoomAudio : baseUserMsg 
{	
	static msgRoomAudio g_me = null;
	public static msgRoomAudio getMe() { if (g_me == null) g_me = new msgRoomAudio(); return g_me; }
	
	public msgRoomAudio()
	{
		m_e_type = e_baseMsg_user.e_basemsg_Audio;
	}

	// 接收本消息
	override public void handle_bit(NetIncomingMessage _NetIncomingMessage)
	{
        Log.LogMsg("【客机接收消息】消息类型："+m_e_type);
		string path = _NetIncomingMessage.ReadString();
		bool play = _NetIncomingMessage.ReadBoolean();
		bool loop = _NetIncomingMessage.ReadBoolean();
		string group = _NetIncomingMessage.ReadString();

		// Loop and group matter only when playing; a stop uses the path alone.
		if (play)
		{
			Singleton<AudioManager>.Instance.Play(path, loop, group);
		}
		else
		{
			Singleton<AudioManager>.Instance.Stop(path);
		}
	}
}
