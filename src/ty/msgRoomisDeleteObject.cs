/*
 * Handles room network messages. Each class is a lazily created singleton that stores its own
 * message type tag in m_e_type and overrides handle for JSON payloads or handle_bit for binary
 * payloads. Clients that are not the room owner send deletion and data messages to the server.
 * Incoming messages destroy, create or update synchronized objects through syncObjectMgr and
 * msgRoomCreateObject, record player names that loop keeps copying onto players, and report a
 * departed player to the interface callback. msgRoomSyncObject_ctoc keeps the last received
 * position, rotation and scale in fields, so JSON updates that omit those keys reuse earlier
 * values.
 */
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json.Linq;
using System;

namespace ty
{
    class msgRoomisDeleteObject : baseUserMsg
    {
        private static msgRoomisDeleteObject g_me;
        /// <summary>
        /// Creates the shared instance on the first call and returns that same instance on every
        /// later call; the other classes here follow the same pattern.
        /// </summary>
        public static msgRoomisDeleteObject getMe()
        {
            if (g_me == null)
            {
                g_me = new msgRoomisDeleteObject();
            }
            return g_me;
        }
        public msgRoomisDeleteObject()
        {
            m_e_type = e_baseMsg_user.e_basemsg_isdeleteObj;
        }
        public override void handle_bit(NetIncomingMessage _NetIncomingMessage)
        {
            // The room owner ignores this message and returns before reading the payload.
            if (tyConfig.isRoomOwer())
            {
                return;
            }
            // The payload is a single Int32 object id, the same layout that sendto writes.
            int objid = _NetIncomingMessage.ReadInt32();

            baseSyncObject _baseSyncObject = syncObjectMgr.getMe().getObject(objid);
            // Unity's implicit bool conversion on an Object is false both for null and for an
            // already destroyed object.
            if (_baseSyncObject)
            {
                // While RoomIsCry is true, a found object is kept and nothing is logged.
                if (tyConfig.RoomIsCry())
                {
                    return;
                }
                // Destroys the whole GameObject, not just the sync component.
                GameObject.Destroy(_baseSyncObject.gameObject);
                logMgr.log("msgRoomisDeleteObject  删除 " + objid);
            }
        }
        /// <summary>
        /// The JSON form is ignored; deletion takes effect only through handle_bit.
        /// </summary>
        public override void handle(JObject jo)
        {

        }

        /// <summary>
        /// Only clients that are not the owner send; the object id goes out as one Int32 on a
        /// message created by NetBuffMgr and sent through sendToServer_bit.
        /// </summary>
        public void sendto(int objid)
        {

            if (tyConfig.isRoomOwer())
            {
                return;
            }

            NetOutgoingMessage msg = NetBuffMgr.getMe().CreateMessage();
            msg.Write(objid);
            sendToServer_bit(msg);
        }
    }
    class msgRoomPlayerName : baseUserMsg
    {
        private static msgRoomPlayerName g_me;
        public static msgRoomPlayerName getMe()
        {
            if (g_me == null)
            {
                g_me = new msgRoomPlayerName();
            }
            return g_me;
        }
        /// <summary>
        /// Maps player id to network name. Entries stay until clear replaces the whole dictionary.
        /// </summary>
        Dictionary<int, string> _namemap = new Dictionary<int, string>();
        public msgRoomPlayerName()
        {
            m_e_type = e_baseMsg_user.e_basemsg_name;
        }
        public void clear()
        {
            _namemap = new Dictionary<int, string>();
        }
        public override void handle(JObject jo)
        {
            int id = Convert.ToInt32((string)jo["playid"]);
            string name = (string)jo["name"];
            // The first non-empty name stored for an id wins. If id 3 is already stored as "A", a
            // later message carrying "B" for id 3 is ignored. An id stored with an empty name can
            // still be overwritten.
            if (getName(id) == "")
            {
                _namemap[id] = name;
                // The name is recorded even if the player does not exist yet; loop applies it once
                // that player appears.
                basePlayer p = playerMgr.getMe().getPlayer(id);
                if (p != null)
                {
                    p._name_net = name;
                }
            }
        }
        /// <summary>
        /// Runs every tick. It reapplies each stored name to any player that exists now, which
        /// covers players created after their name arrived.
        /// </summary>
        public override void loop()
        {

            foreach (KeyValuePair<int, string> temp in _namemap)
            {
                basePlayer p = playerMgr.getMe().getPlayer(temp.Key);
                if (p != null)
                {
                    p._name_net = temp.Value;
                }
            }
        }
        /// <summary>
        /// Returns "" for an unknown id, so callers cannot tell an unknown id from a stored empty
        /// name.
        /// </summary>
        public string getName(int id)
        {
            string temp = "";
            if (_namemap.TryGetValue(id, out temp))
            {
                return temp;
            }
            else
            {
                return "";
            }
        }
    }
    class msgRoomSendDataToOther : baseUserMsg
    {
        private static msgRoomSendDataToOther g_me;
        public static msgRoomSendDataToOther getMe()
        {
            if (g_me == null)
            {
                g_me = new msgRoomSendDataToOther();
            }
            return g_me;
        }
        public msgRoomSendDataToOther()
        {
            m_e_type = e_baseMsg_user.e_basemsg_data;
        }
        public override void handle(JObject jo)
        {
            tyConfig.isRoomOwer();
        }
        /// <summary>
        /// Only clients that are not the owner send. The three values are packed into JSON under
        /// the keys any, jifen and playid and passed to sendToServer.
        /// </summary>
        public virtual void sendto(string anydata, int jifen, int playid)
        {

            if (tyConfig.isRoomOwer())
            {
            }
            else
            {
                JObject jo = new JObject();
                jo.Add(new JProperty("any", anydata));
                jo.Add(new JProperty("jifen", jifen));
                jo.Add(new JProperty("playid", playid));
                sendToServer(jo);
            }
        }
    }
    class msgRoomSendKeyToOther : baseUserMsg
    {
        private static msgRoomSendKeyToOther g_me;
        public static msgRoomSendKeyToOther getMe()
        {
            if (g_me == null)
            {
                g_me = new msgRoomSendKeyToOther();
            }
            return g_me;
        }
        public msgRoomSendKeyToOther()
        {
            m_e_type = e_baseMsg_user.e_basemsg_key;
        }
        public override void handle(JObject jo)
        {
            // Both values arrive as strings and are parsed. The message is only logged together
            // with this client's g_roomid.
            int srcid = Convert.ToInt32((string)jo["srcid"]);
            int key = Convert.ToInt32((string)jo["key"]);
            logMgr.log("myid" + tyConfig.g_roomid + "srcid" + srcid + "key" + key);
        }
    }
    class msgRoomSnycAllObj : baseUserMsg
    {
        private static msgRoomSnycAllObj g_me;
        public static msgRoomSnycAllObj getMe()
        {
            if (g_me == null)
            {
                g_me = new msgRoomSnycAllObj();
            }
            return g_me;
        }
        public msgRoomSnycAllObj()
        {
            m_e_type = e_baseMsg_user.e_basemsg_SnycAllObj;
        }
        /// <summary>
        /// Reads the key "size", then treats the keys "0" to "size-1" as the object ids that should
        /// exist, and destroys a local room object missing from that list.
        /// </summary>
        public override void handle(JObject jo)
        {
            int size = Convert.ToInt32((string)jo["size"]);
            // Caps the loop at the number of JSON properties, a count that includes the "size" key
            // itself. For example, size 10 in a message holding only "size", "0" and "1" gives a
            // Count of 3, so the loop runs 3 times.
            if (size > jo.Count)
            {
                size = jo.Count;
            }
            Dictionary<int, int> objmap = new Dictionary<int, int>();
            for (int i = 0; i < size; i++)
            {
                int objid = Convert.ToInt32((string)jo["" + i]);
                // The dictionary is used as a set, so duplicate ids collapse into one entry.
                objmap[objid] = objid;
            }
            // Returns right after the first destroy, so each message removes at most one object
            // that is not in the list.
            foreach (var kv in syncObjectMgr.getMe().m_roomObjMap)
            {
                int found = 0;
                if (objmap.TryGetValue(kv.Value.m_objectId, out found) == false)
                {

                    syncObjectMgr.getMe().DestroyObject(kv.Value.m_objectId);
                    return;
                }
            }
        }
    }
    class msgRoomSyncObject_ctoc : baseUserMsg
    {
        private static msgRoomSyncObject_ctoc g_me;
        public static msgRoomSyncObject_ctoc getMe()
        {
            if (g_me == null)
            {
                g_me = new msgRoomSyncObject_ctoc();
            }
            return g_me;
        }

        /// <summary>
        /// Last received transform values for the JSON path, shared by all objects. They stay -10
        /// until a message carrying the matching keys arrives.
        /// </summary>
        double _x = -10;
        double _y = -10;
        double _z = -10;
        double _rx = -10;
        double _ry = -10;
        double _rz = -10;
        double _rw = -10;
        double _sx = -10;
        double _sy = -10;
        double _sz = -10;
        public msgRoomSyncObject_ctoc()
        {
            m_e_type = e_baseMsg_user.e_basemsg_SyncObject_ctoc;
        }
        public static ulong GetCurrentTimeByMiliSec()
        {
            DateTime currentTime = System.DateTime.Now;
            // Builds a millisecond count from local time, treating every month as 30 days and
            // every year as 12 months. The result is therefore a comparable number, not real
            // milliseconds since a fixed epoch.
            return (((((((ulong)(currentTime.Year) * 12 + (ulong)(currentTime.Month)) * 30 + (ulong)(currentTime.Day)) * 24 + (ulong)(currentTime.Hour)) * 60 + (ulong)(currentTime.Minute)) * 60 + (ulong)(currentTime.Second)) * 1000 + (ulong)(currentTime.Millisecond));
        }
        
        public override void handle_bit(NetIncomingMessage _NetIncomingMessage)
        {
            // Binary sync messages are dropped while the MainMenu scene is active.
            if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "MainMenu")
            {
                return;
            }
            // Wire order is Int32 id, presence flags for position, rotation and scale, then the
            // optional floats: position (3), scale (3), then rotation (4). After those come a
            // float interval, an Int32 template id and a bool active flag. Reads must stay in
            // exactly this order.
            int objid = _NetIncomingMessage.ReadInt32();

            baseSyncObject _baseSyncObject = syncObjectMgr.getMe().getObject(objid);

            bool isHb = _NetIncomingMessage.ReadBoolean();

            bool isHbR = _NetIncomingMessage.ReadBoolean();
            bool isHbS = _NetIncomingMessage.ReadBoolean();
            Vector3 syncPos = new Vector3(0, 0, 0);
            if (isHb)
            {
                syncPos.x = _NetIncomingMessage.ReadFloat();
                syncPos.y = _NetIncomingMessage.ReadFloat();
                syncPos.z = _NetIncomingMessage.ReadFloat();

            }
            else
            {
                // When the position is omitted, it falls back to the object's last end position in
                // _syncFrame_end_back; for an unknown object it stays at zero.
                if (_baseSyncObject != null)
                {
                    syncPos = _baseSyncObject._syncFrame_end_back._EndPos;
                }
            }
            Vector3 scale = new Vector3(0, 0, 0);
            if (isHbS)
            {
                scale.x = _NetIncomingMessage.ReadFloat();
                scale.y = _NetIncomingMessage.ReadFloat();
                scale.z = _NetIncomingMessage.ReadFloat();
            }
            else
            {
                if (_baseSyncObject != null)
                {
                    scale = _baseSyncObject._syncFrame_end_back._EndScale;
                }
            }
            // Starts at the identity rotation, used when no rotation is sent and the object is
            // unknown.
            Quaternion syncRot = new Quaternion(0, 0, 0, 1);
            if (isHbR)
            {
                syncRot.x = _NetIncomingMessage.ReadFloat();
                syncRot.y = _NetIncomingMessage.ReadFloat();
                syncRot.z = _NetIncomingMessage.ReadFloat();
                syncRot.w = _NetIncomingMessage.ReadFloat();
            }
            else
            {
                if (_baseSyncObject != null)
                {
                    syncRot = _baseSyncObject._syncFrame_end_back._EndRot;
                }
            }

            float syncjg = _NetIncomingMessage.ReadFloat();

            int iTemplateId = _NetIncomingMessage.ReadInt32();
            bool _isActive = _NetIncomingMessage.ReadBoolean();

            // Passes the resolved transform to handleEx, with the template id cast to objType.
            msgRoomCreateObject.getMe().handleEx(objid, syncPos.x, syncPos.y, syncPos.z, syncRot.x , syncRot.y , syncRot.z , syncRot.w ,(objType)iTemplateId ,scale.x, scale.y,  scale.z);


            // Looked up again after handleEx, so an object created by that call, if any, also
            // receives the frame.
            _baseSyncObject = syncObjectMgr.getMe().getObject(objid);

            if (_baseSyncObject != null)
            {
                _baseSyncObject.setFrame(syncPos, syncRot, scale, syncjg);
            }

            if (_baseSyncObject != null && _baseSyncObject.GetComponent<Renderer>() != null)
            {
                Renderer _render = _baseSyncObject.GetComponent<Renderer>();
                if (_render != null)
                {
                    // The active flag only toggles the Renderer on the object's own GameObject.
                    _render.enabled = _isActive;
                }
            }
        }
        public override void handle(JObject jo)
        {
            // msgRoomCreateObject.handle receives the same JSON first, before the transform fields
            // are read.
            msgRoomCreateObject.getMe().handle(jo);
            int srcid = Convert.ToInt32((string)jo["srcid"]);

            int objid = Convert.ToInt32((string)jo["objid"]);
            JToken token;
            // The presence of "x" alone decides whether y and z are read too; otherwise the cached
            // _x, _y and _z from an earlier message are used.
            if (jo.TryGetValue("x", out token))
            {
                _x = Convert.ToDouble((string)jo["x"]);
                _y = Convert.ToDouble((string)jo["y"]);
                _z = Convert.ToDouble((string)jo["z"]);
            }
            Vector3 syncPos = new Vector3((float)_x, (float)_y, (float)_z);
            baseSyncObject _baseSyncObject = syncObjectMgr.getMe().getObject(objid);
            if (jo.TryGetValue("qx", out token))
            {
                _rx = Convert.ToDouble((string)jo["qx"]);
                _ry = Convert.ToDouble((string)jo["qy"]);
                _rz = Convert.ToDouble((string)jo["qz"]);
                _rw = Convert.ToDouble((string)jo["qw"]);

            }
            Quaternion syncRot = new Quaternion((float)_rx, (float)_ry, (float)_rz, (float)_rw);
            if (jo.TryGetValue("sx", out token))
            {
                _sx = Convert.ToDouble((string)jo["sx"]);
                _sy = Convert.ToDouble((string)jo["sy"]);
                _sz = Convert.ToDouble((string)jo["sz"]);
            }
            // Convert.ToBoolean accepts "True" or "False" in any letter case; any other string
            // throws FormatException.
            bool _isActive = Convert.ToBoolean((string)jo["act"]);
            if (_baseSyncObject != null && _baseSyncObject.GetComponent<Renderer>() != null)
            {
                _baseSyncObject.gameObject.GetComponent<Renderer>().enabled = _isActive;
            }

            // jg is the interval passed as the last argument to setFrame, the same role as syncjg
            // in the binary path.
            float syncjg = (float)Convert.ToDouble((string)jo["jg"]);
            Vector3 scale = new Vector3((float)_sx, (float)_sy, (float)_sz);
            if (_baseSyncObject != null)
            {
                _baseSyncObject.setFrame(syncPos, syncRot, scale, syncjg);
            }
        }
    }
    class msgUserPlayOut : baseUserMsg
    {
        private static msgUserPlayOut g_me;
        public static msgUserPlayOut getMe()
        {
            if (g_me == null)
            {
                g_me = new msgUserPlayOut();
            }
            return g_me;
        }

        public msgUserPlayOut()
        {
            m_e_type = e_baseMsg_user.e_basemsg_playout;
        }
        public override void handle(JObject jo)
        {

            int playid = Convert.ToInt32((string)jo["playid"]);
            // The player is always removed from g_targetplayidmap, even when the checks below
            // return early.
            tyConfig.g_targetplayidmap.Remove(playid);
            // Returns without calling back when the game state is 0 or when RoomIsCry is false;
            // the callback runs only if it is set.
            if (tyInterface.getMe().m_gameState == 0)
            {

                return;
            }

            if (!tyConfig.RoomIsCry())
            {

                return;
            }
            if (tyInterface.getMe().m_tyInterfaceCallBack != null)
            {
                tyInterface.getMe().m_tyInterfaceCallBack.playout(playid);
            }
        }
    }

}
