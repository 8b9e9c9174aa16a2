/*
 * Connects to the relay over TCP and turns its length-prefixed frames into calls on the message
 * handler classes. A background thread started by connect queues incoming frames in _received.
 * tyInterfaceLoop.Update drains the queue on the main thread, so handlers and callbacks run there.
 * m_gameState and _joining decide which frames are acted on. JOINED fills tyConfig, IN and FULL
 * drive the callbacks, and MSG frames go to the owner-side or client-side handler table built by
 * findHandlers. Outgoing frames are built by write and put straight onto the socket on the calling
 * thread.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace ty
{
    /// <summary>
    /// 网络接口：连接中继服务器（地址在StreamingAssets/ServerSettings.json），进出房间，
    /// 收发消息。收到的消息由接收线程排队，在主线程每帧处理（tyInterfaceLoop）。
    /// 帧格式：int长度 + byte类型 + 内容。
    /// </summary>
    public class tyInterface
    {
        // 消息的目标
        public const byte TO_OWNER = 0;
        /// <summary>
        /// The relay forwards TO_OTHER to every room member except the sender, and TO_ALL to every
        /// member including the sender.
        /// </summary>
        public const byte TO_OTHER = 1;
        public const byte TO_ALL = 2;

        // 帧类型（客户端发：JOIN、OUT、MSG；服务器发：JOINED、MSG、IN、FULL、PLAYOUT）
        const byte LOST = 0;
        /// <summary>
        /// JOIN and JOINED share 1 because one is only sent and the other only received. LOST never
        /// comes from the server; receive queues it locally.
        /// </summary>
        const byte JOIN = 1;
        const byte JOINED = 1;
        const byte OUT = 2;
        const byte MSG = 3;
        const byte IN = 4;
        const byte FULL = 5;
        const byte PLAYOUT = 6;

        private static tyInterface g_me;
        public static tyInterface getMe()
        {
            if (g_me == null)
            {
                g_me = new tyInterface();
            }
            return g_me;
        }

        public tyInterfaceCallBack m_tyInterfaceCallBack;
        /// <summary>0 不在房间，1 在房间里等待，2 房间已满（对局中）</summary>
        public int m_gameState;

        TcpClient _client;
        NetworkStream _stream;
        /// <summary>
        /// Written by the receive thread and read by loop on the main thread; ConcurrentQueue lets
        /// both use it without a lock.
        /// </summary>
        readonly ConcurrentQueue<byte[]> _received = new ConcurrentQueue<byte[]>();
        tyInterfaceLoop _loop;
        /// <summary>发出的进入房间请求里还没有收到回复的个数</summary>
        int _joining;
        Dictionary<e_baseMsg_user, baseMsg> _userMsgs;
        Dictionary<e_baseMsg_user, baseMsg> _serverMsgs;

        /// <summary>进入房间（匹配）</summary>
        public void jointRoom()
        {
            // Only works from state 0, so a second call while waiting does nothing.
            if (m_gameState != 0)
            {
                return;
            }
            // Unity's bool test also catches a destroyed loop object, which is then recreated.
            if (!_loop)
            {
                GameObject go = new GameObject("tyInterface");
                _loop = go.AddComponent<tyInterfaceLoop>();
                UnityEngine.Object.DontDestroyOnLoad(go);
            }
            if (!connect())
            {
                if (m_tyInterfaceCallBack != null)
                {
                    m_tyInterfaceCallBack.onjointRoomServerError("{\"error\":\"connect\"}");
                }
                return;
            }
            m_gameState = 1;
            // For example, reestPipei while a JOIN is unanswered makes this 2. The first JOINED
            // drops it to 1 and is ignored; only the second is applied.
            _joining++;
            // The body carries the room size; the relay only matches players who ask for the same
            // size.
            write(JOIN, w => w.Write(tyConfig.g_playsize));
        }

        /// <summary>离开房间，不在房间时什么也不做</summary>
        public void outRoom()
        {
            if (m_gameState == 0)
            {
                return;
            }
            write(OUT, null);
            // Local state is cleared at once, without waiting for the relay; the connection stays
            // open.
            leave();
        }

        /// <summary>重新匹配：离开房间再进入</summary>
        public void reestPipei()
        {
            // outRoom sets the state to 0, so jointRoom's guard passes and connect reuses the open
            // client.
            outRoom();
            jointRoom();
        }

        public void send(byte target, e_baseMsg_user id, NetOutgoingMessage msg)
        {
            send(target, id, false, msg.Data);
        }

        public void send(byte target, e_baseMsg_user id, JObject jo)
        {
            send(target, id, true, Encoding.UTF8.GetBytes(jo.ToString(Formatting.None)));
        }

        void send(byte target, e_baseMsg_user id, bool json, byte[] data)
        {
            // Messages sent outside a room are dropped without notice.
            if (m_gameState == 0)
            {
                return;
            }
            // BinaryWriter.Write(byte[]) adds no length, so the receiver takes everything after
            // the header as the payload.
            write(MSG, w =>
            {
                w.Write(target);
                w.Write((int)id);
                w.Write(json);
                w.Write(data);
            });
        }

        /// <summary>主线程每帧调用：处理收到的消息，再调用每个客户端消息的loop</summary>
        public void loop()
        {
            // Builds the handler tables before the first frame; later calls return at once.
            findHandlers();
            byte[] frame;
            while (_received.TryDequeue(out frame))
            {
                handleFrame(frame);
            }
            // Every client-side handler's loop runs each frame, even outside a room.
            foreach (baseMsg m in _userMsgs.Values)
            {
                ((baseUserMsg)m).loop();
            }
        }

        void leave()
        {
            m_gameState = 0;
            tyConfig.g_ty_playid = 0;
            tyConfig.g_ownerid = 0;
            tyConfig.g_roomid = 0;
            tyConfig.g_targetplayidmap.Clear();
        }

        void handleFrame(byte[] frame)
        {
            BinaryReader r = new BinaryReader(new MemoryStream(frame));
            byte kind = r.ReadByte();
            if (kind == LOST)
            {
                Debug.Log("tyInterface: 与服务器的连接断开");
                // The client is nulled so the next jointRoom reconnects; _joining is reset because
                // pending replies will never arrive.
                _client.Close();
                _client = null;
                _stream = null;
                _joining = 0;
                // The error is reported only if the player was waiting or playing.
                if (m_gameState != 0 && m_tyInterfaceCallBack != null)
                {
                    m_tyInterfaceCallBack.onjointRoomServerError("{\"error\":\"lost\"}");
                }
                leave();
                return;
            }
            if (kind == JOINED)
            {
                _joining--;
                // A reply that arrives after outRoom (state 0) is discarded.
                if (_joining > 0 || m_gameState == 0)
                {
                    return;
                }
                // Three ints in the relay's order: play id, room id, owner id.
                tyConfig.g_ty_playid = r.ReadInt32();
                tyConfig.g_roomid = r.ReadInt32();
                tyConfig.g_ownerid = r.ReadInt32();
                Debug.Log("tyInterface: 进入房间 " + tyConfig.g_roomid + " playid " + tyConfig.g_ty_playid + " 房主 " + tyConfig.g_ownerid);
                return;
            }
            // 不在房间时，或者最后一次进入房间的回复之前，收到的是旧房间的消息
            if (m_gameState == 0 || _joining > 0)
            {
                return;
            }
            if (kind == IN)
            {
                int playid = r.ReadInt32();
                // Indexing rather than Add means a repeated IN for the same player leaves one
                // entry.
                tyConfig.g_targetplayidmap[playid] = playid;
                if (m_tyInterfaceCallBack != null)
                {
                    m_tyInterfaceCallBack.playin(playid);
                }
            }
            else if (kind == FULL)
            {
                // Ids and sync objects are reset before the callbacks, so objects created in
                // createscene start again from id 1.
                m_gameState = 2;
                msgRoomCreateObject.getMe().reset();
                syncObjectMgr.getMe().clear();
                if (m_tyInterfaceCallBack != null)
                {
                    JObject jo = new JObject();
                    jo.Add(new JProperty("roomid", tyConfig.g_roomid));
                    jo.Add(new JProperty("playid", tyConfig.g_ty_playid));
                    m_tyInterfaceCallBack.onjointRoomServerOk(jo);
                    m_tyInterfaceCallBack.createscene();
                }
            }
            else if (kind == PLAYOUT)
            {
                JObject jo = new JObject();
                jo.Add(new JProperty("playid", r.ReadInt32()));
                // The leaving player is not removed from g_targetplayidmap here; only the playout
                // handler sees it.
                _userMsgs[e_baseMsg_user.e_basemsg_playout].handle(jo);
            }
            else if (kind == MSG)
            {
                byte target = r.ReadByte();
                e_baseMsg_user id = (e_baseMsg_user)r.ReadInt32();
                bool json = r.ReadBoolean();
                // The payload starts at offset 7: 1 byte kind, 1 byte target, 4 bytes id, 1 byte
                // bool.
                int offset = (int)r.BaseStream.Position;
                baseMsg m;
                // The relay forwards the whole frame unchanged, so TO_OWNER frames go to the
                // msgServer* table and all others to msgRoom*. Ids with no handler are dropped.
                if (!(target == TO_OWNER ? _serverMsgs : _userMsgs).TryGetValue(id, out m))
                {
                    return;
                }
                if (json)
                {
                    m.handle(JObject.Parse(Encoding.UTF8.GetString(frame, offset, frame.Length - offset)));
                }
                else
                {
                    m.handle_bit(new NetIncomingMessage(frame, offset, frame.Length - offset));
                }
            }
        }

        /// <summary>
        /// 找到每个msgRoom*（baseUserMsg）和msgServer*（baseServerMsg）处理类，各取一个实例（有getMe时用它的单例），按消息id登记
        /// </summary>
        void findHandlers()
        {
            if (_userMsgs != null)
            {
                return;
            }
            _userMsgs = new Dictionary<e_baseMsg_user, baseMsg>();
            _serverMsgs = new Dictionary<e_baseMsg_user, baseMsg>();
            // Scans this assembly, skipping abstract types, types not derived from baseMsg, and
            // the two side base classes.
            foreach (Type t in typeof(tyInterface).Assembly.GetTypes())
            {
                if (t.IsAbstract || !t.IsSubclassOf(typeof(baseMsg)) || t == typeof(baseUserMsg) || t == typeof(baseServerMsg))
                {
                    continue;
                }
                // Looks for a parameterless static getMe, public or not. Without one, a new
                // instance is made, and non-public constructors are allowed.
                MethodInfo getMe = t.GetMethod("getMe", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static, null, Type.EmptyTypes, null);
                // Registered under the m_e_type set in the constructor; if two classes on one side
                // share an id, the one found later replaces the earlier one.
                baseMsg m = (baseMsg)(getMe != null ? getMe.Invoke(null, null) : Activator.CreateInstance(t, true));
                (m is baseUserMsg ? _userMsgs : _serverMsgs)[m.m_e_type] = m;
            }
        }

        bool connect()
        {
            if (_client != null)
            {
                return true;
            }
            // The settings file is read on each new connection, using its relayHost and relayPort
            // keys.
            JObject settings = JObject.Parse(File.ReadAllText(Path.Combine(Application.streamingAssetsPath, "ServerSettings.json")));
            TcpClient client = new TcpClient();
            try
            {
                // TcpClient.Connect blocks the calling thread until the connection succeeds or
                // fails.
                client.Connect((string)settings["relayHost"], (int)settings["relayPort"]);
            }
            catch (SocketException e)
            {
                Debug.Log("tyInterface: 连接服务器失败 " + e.Message);
                client.Close();
                return false;
            }
            client.NoDelay = true;
            _client = client;
            _stream = client.GetStream();
            // The thread is given its own client, so it keeps reading that connection even if
            // _client changes.
            Thread thread = new Thread(() => receive(client));
            // A background thread does not keep the process alive.
            thread.IsBackground = true;
            thread.Start();
            return true;
        }

        void receive(TcpClient client)
        {
            try
            {
                BinaryReader r = new BinaryReader(client.GetStream());
                while (true)
                {
                    // The length counts the kind byte and body, not the 4 length bytes themselves.
                    int length = r.ReadInt32();
                    _received.Enqueue(r.ReadBytes(length));
                }
            }
            catch (Exception)
            {
            }
            // Any exception, including end of stream from ReadInt32, ends the loop. The one-byte
            // LOST frame then lets the main thread handle the disconnect.
            _received.Enqueue(new byte[] { LOST });
        }

        void write(byte kind, Action<BinaryWriter> body)
        {
            if (_stream == null)
            {
                return;
            }
            MemoryStream ms = new MemoryStream();
            BinaryWriter w = new BinaryWriter(ms);
            // A 0 placeholder for the length, patched once the body is known. For example, JOIN
            // with its int body is 9 bytes, so 5 is written.
            w.Write(0);
            w.Write(kind);
            if (body != null)
            {
                body(w);
            }
            w.Flush();
            byte[] buf = ms.ToArray();
            BitConverter.TryWriteBytes(new Span<byte>(buf, 0, 4), buf.Length - 4);
            try
            {
                _stream.Write(buf, 0, buf.Length);
            }
            catch (IOException)
            {
                // 接收线程会发现连接断开
            }
        }
    }

    /// <summary>
    /// 在主线程每帧处理网络消息（跨场景保留）
    /// </summary>
    public class tyInterfaceLoop : MonoBehaviour
    {
        void Update()
        {
            // Runs on the Unity main thread once per frame.
            tyInterface.getMe().loop();
        }
    }
}
