/*
 * Hands out object ids and sends object creation, transform syncs and deletion to the other
 * players. The create, full-sync, physics and player senders all build the same bit layout through
 * msgServerRoomSyncObject_ctoc.write and differ only in the flags and values they pass. On the
 * receiving side, creation frames go to msgRoomSyncObject_ctoc.handle_bit. handleEx stores an
 * object's latest transform in syncObjectMgr. createObjectId and reset share _lastid, and
 * tyInterface calls reset when a room becomes full.
 */
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace ty
{
    /// <summary>
    /// 对象的创建：分配对象id，接收其他玩家的创建消息（与msgRoomSyncObject_ctoc同格式）
    /// </summary>
    public class msgRoomCreateObject : baseUserMsg
    {
        /// <summary>
        /// Created on the first getMe call. tyInterface.findHandlers also calls getMe through
        /// reflection, so the registered handler and game code share this one instance.
        /// </summary>
        private static msgRoomCreateObject g_me;
        public static msgRoomCreateObject getMe()
        {
            if (g_me == null)
            {
                g_me = new msgRoomCreateObject();
            }
            return g_me;
        }

        /// <summary>
        /// Holds the last id handed out. After reset it is 0, so the next three calls return 1, 2
        /// and 3.
        /// </summary>
        int _lastid;

        public msgRoomCreateObject()
        {
            m_e_type = e_baseMsg_user.e_basemsg_createObject;
        }

        /// <summary>新的对象id，从1开始（0表示还没有id）</summary>
        public int createObjectId()
        {
            // The increment comes before the return, so 0 is never returned; ids are not reused
            // until reset.
            return ++_lastid;
        }

        /// <summary>新的对局从头分配id</summary>
        public void reset()
        {
            _lastid = 0;
        }

        public override void handle_bit(NetIncomingMessage _NetIncomingMessage)
        {
            // Creation frames use the same layout as sync frames (write is called with all three
            // flags true), so decoding is delegated.
            msgRoomSyncObject_ctoc.getMe().handle_bit(_NetIncomingMessage);
        }

        /// <summary>
        /// 本地的对象由游戏自己的消息创建（或在场景里），这里不另外创建
        /// </summary>
        public override void handle(JObject jo)
        {
        }

        /// <summary>
        /// 记下对象最近一次的同步帧，下一条消息里没有的部分沿用它
        /// </summary>
        public void handleEx(int objid, float x, float y, float z, float rx, float ry, float rz, float rw, objType type, float sx, float sy, float sz)
        {
            // When syncObjectMgr has no object for objid, nothing is recorded; type is never
            // stored.
            baseSyncObject obj = syncObjectMgr.getMe().getObject(objid);
            if (obj)
            {
                obj._syncFrame_end_back._EndPos = new Vector3(x, y, z);
                // The four components are used as received, in the x, y, z, w order that write
                // sends them.
                obj._syncFrame_end_back._EndRot = new Quaternion(rx, ry, rz, rw);
                obj._syncFrame_end_back._EndScale = new Vector3(sx, sy, sz);
            }
        }
    }

    /// <summary>
    /// 把对象的创建发给其他玩家
    /// </summary>
    public class msgServerRoomCreateObject : baseServerMsg
    {
        private static msgServerRoomCreateObject g_me;
        public static msgServerRoomCreateObject getMe()
        {
            if (g_me == null)
            {
                g_me = new msgServerRoomCreateObject();
            }
            return g_me;
        }

        public msgServerRoomCreateObject()
        {
            m_e_type = e_baseMsg_user.e_basemsg_createObject;
        }

        public void sendto(int objid, Vector3 position, Vector3 scale, Quaternion rotation, objType type)
        {
            // 带上对象当前是否显示（接收方按它设置Renderer）
            Renderer render = syncObjectMgr.getMe().getObject(objid).GetComponent<Renderer>();
            // Interpolation time 0 and all three flags true give the receiver a complete
            // transform. An object with no Renderer is sent as shown.
            sentToOther_bit(msgServerRoomSyncObject_ctoc.write(0, objid, position, rotation, scale, render == null || render.enabled, type, true, true, true));
        }
    }

    /// <summary>
    /// 同步对象的变换，格式见msgRoomSyncObject_ctoc.handle_bit：
    /// objid、位置/旋转/缩放三个标记、有标记的位置、缩放、旋转、间隔、模板类型、是否显示
    /// </summary>
    public class msgServerRoomSyncObject_ctoc : baseServerMsg
    {
        private static msgServerRoomSyncObject_ctoc g_me;
        public static msgServerRoomSyncObject_ctoc getMe()
        {
            if (g_me == null)
            {
                g_me = new msgServerRoomSyncObject_ctoc();
            }
            return g_me;
        }

        public msgServerRoomSyncObject_ctoc()
        {
            m_e_type = e_baseMsg_user.e_basemsg_SyncObject_ctoc;
        }

        /// <summary>
        /// The flags go out in the order pos, rot, scale, but the values go out as position, scale,
        /// rotation; handle_bit must read them in this order. With scaleChanged false, for example,
        /// the three scale floats are skipped and the rotation follows the position directly.
        /// </summary>
        public static NetOutgoingMessage write(float interpolationTime, int objid, Vector3 position, Quaternion rotation, Vector3 scale, bool isRender, objType type, bool posChanged, bool scaleChanged, bool rotChanged)
        {
            NetOutgoingMessage msg = NetBuffMgr.getMe().CreateMessage();
            msg.Write(objid);
            msg.Write(posChanged);
            msg.Write(rotChanged);
            msg.Write(scaleChanged);
            if (posChanged)
            {
                msg.Write(position.x);
                msg.Write(position.y);
                msg.Write(position.z);
            }
            if (scaleChanged)
            {
                msg.Write(scale.x);
                msg.Write(scale.y);
                msg.Write(scale.z);
            }
            if (rotChanged)
            {
                msg.Write(rotation.x);
                msg.Write(rotation.y);
                msg.Write(rotation.z);
                msg.Write(rotation.w);
            }
            // These three trailing fields are written whatever the flags are.
            msg.Write(interpolationTime);
            msg.Write((int)type);
            msg.Write(isRender);
            return msg;
        }

        public void sendto_bit(float interpolationTime, int objid, Vector3 position, Quaternion rotation, Vector3 scale, bool isRender, objType type, bool posChanged, bool scaleChanged, bool rotChanged)
        {
            sentToOther_bit(write(interpolationTime, objid, position, rotation, scale, isRender, type, posChanged, scaleChanged, rotChanged));
        }
    }

    /// <summary>
    /// 同步对象的变换（完整的一帧）
    /// </summary>
    public class msgServerRoomSyncObject : baseServerMsg
    {
        private static msgServerRoomSyncObject g_me;
        public static msgServerRoomSyncObject getMe()
        {
            if (g_me == null)
            {
                g_me = new msgServerRoomSyncObject();
            }
            return g_me;
        }

        public msgServerRoomSyncObject()
        {
            m_e_type = e_baseMsg_user.e_basemsg_SyncObject;
        }

        public void sendto(float interpolationTime, int objid, Vector3 position, Quaternion rotation, Vector3 scale, objType type)
        {
            // A full frame: isRender is forced to true and all three flags are set.
            msgServerRoomSyncObject_ctoc.getMe().sendto_bit(interpolationTime, objid, position, rotation, scale, true, type, true, true, true);
        }
    }

    /// <summary>
    /// 物理对象的同步：位置和旋转（速度和其余向量不发送）
    /// </summary>
    public class msgServerPhysicSyncObj : baseServerMsg
    {
        private static msgServerPhysicSyncObj g_me;
        public static msgServerPhysicSyncObj getMe()
        {
            if (g_me == null)
            {
                g_me = new msgServerPhysicSyncObj();
            }
            return g_me;
        }

        public msgServerPhysicSyncObj()
        {
            m_e_type = e_baseMsg_user.e_basemsg_PhysicSyncObj;
        }

        public void sendto(float interpolationTime, int objid, Vector3 position, Quaternion rotation, Vector3 velocity, objType type, Vector3 a, Vector3 b, Vector3 c, Vector3 d)
        {
            // scaleChanged is false, so the Vector3.one passed here is never written; only
            // position and rotation, plus the trailing fields, go out.
            msgServerRoomSyncObject_ctoc.getMe().sendto_bit(interpolationTime, objid, position, rotation, Vector3.one, true, type, true, false, true);
        }
    }

    /// <summary>
    /// 玩家对象的同步（中继服务器知道发送者，playid不另外发送）
    /// </summary>
    public class msgServerPlayerSyncObject : baseServerMsg
    {
        private static msgServerPlayerSyncObject g_me;
        public static msgServerPlayerSyncObject getMe()
        {
            if (g_me == null)
            {
                g_me = new msgServerPlayerSyncObject();
            }
            return g_me;
        }

        public msgServerPlayerSyncObject()
        {
            m_e_type = e_baseMsg_user.e_basemsg_PlayerSyncObject;
        }

        public void sendto(float interpolationTime, int objid, Vector3 position, Quaternion rotation, Vector3 scale, objType type, int playid)
        {
            // The same full frame as msgServerRoomSyncObject.sendto.
            msgServerRoomSyncObject_ctoc.getMe().sendto_bit(interpolationTime, objid, position, rotation, scale, true, type, true, true, true);
        }
    }

    /// <summary>
    /// 通知其他玩家删除对象（由msgRoomisDeleteObject处理）
    /// </summary>
    public class msgServerRoomDeleteObject : baseServerMsg
    {
        private static msgServerRoomDeleteObject g_me;
        public static msgServerRoomDeleteObject getMe()
        {
            if (g_me == null)
            {
                g_me = new msgServerRoomDeleteObject();
            }
            return g_me;
        }

        public msgServerRoomDeleteObject()
        {
            m_e_type = e_baseMsg_user.e_basemsg_isdeleteObj;
        }

        /// <summary>
        /// Layout: the objid int, then the flag bool, in the order the receiver must read them.
        /// </summary>
        public void sendto(int objid, bool flag)
        {
            NetOutgoingMessage msg = NetBuffMgr.getMe().CreateMessage();
            msg.Write(objid);
            msg.Write(flag);
            sentToOther_bit(msg);
        }
    }
}
