/*
 * Synced objects register by id in the shared syncObjectMgr and announce their creation to the
 * room. A successful init runs once per object: an id of 0 draws a fresh id from
 * msgRoomCreateObject, the object is stored under it, and a create message carries its current
 * position, scale, rotation and type. Objects marked for deletion count down a timer in Update and
 * destroy themselves, and OnDestroy unregisters them only if the registry still maps their id to
 * them. syncFrame_end holds the last received pose.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ty
{
    /// <summary>
    /// 最近一次收到的同步帧，消息里没有的部分沿用它
    /// </summary>
    public class syncFrame_end
    {
        public Vector3 _EndPos;
        /// <summary>
        /// Defaults of unit scale and identity rotation leave an object unscaled and unrotated
        /// until a frame supplies them.
        /// </summary>
        public Vector3 _EndScale = Vector3.one;
        public Quaternion _EndRot = Quaternion.identity;
    }

    /// <summary>
    /// 网络同步对象：Start时取得对象id（房主和客户端按相同顺序分配，场景里的对象两端id相同；
    /// 由消息创建的对象先用房主的id调用init），登记到syncObjectMgr并把创建消息发给其他玩家
    /// </summary>
    public class baseSyncObject : MonoBehaviour
    {
        public int m_objectId;
        public objType m_objType;
        public bool m_init;
        public bool m_isdelete;
        public bool m_isRender;
        public Vector3 m_buffpos;
        public Quaternion m_buffrot = Quaternion.identity;
        public Vector3 m_buffscale;
        public float m_sendtime_sync;
        /// <summary>标记删除后多久销毁（秒）</summary>
        public float m_tiemsenddelete;
        public syncFrame_end _syncFrame_end_back = new syncFrame_end();

        protected Vector3 _lastSentPosition;
        protected Quaternion _lastSentqua;
        protected Vector3 _lastSendScale;
        protected Vector3 _lastSentVelocity;
        protected Vector2 _input;

        public virtual void Start()
        {
            // Passing 0 requests a new id; an object already set up with an id from a message
            // stops at the m_init check and keeps that id.
            init(0);
        }

        public virtual void Update()
        {
            isdelete_loop();
        }

        public virtual void FixedUpdate()
        {
        }

        public virtual bool init(int objectid)
        {
            if (m_init == true)
            {
                // Repeated init calls return false without sending anything.
                return false;
            }
            if (objectid == 0)
            {
                objectid = msgRoomCreateObject.getMe().createObjectId();
            }
            if (syncObjectMgr.getMe().getObject(objectid) == this)
            {
                // Returns false and leaves m_init unset when this object is already stored under
                // the id.
                return false;
            }
            m_objectId = objectid;
            // Any other object already stored under this id is replaced.
            syncObjectMgr.getMe().addObject(this);
            msgServerRoomCreateObject.getMe().sendto(m_objectId, transform.position, transform.localScale, transform.rotation, m_objType);
            m_init = true;
            return true;
        }

        public virtual void setFrame(Vector3 _EndPos, Quaternion q, Vector3 s, float jiangetime)
        {
            // The base version applies the pose at once and ignores jiangetime.
            transform.position = _EndPos;
            transform.rotation = q;
            transform.localScale = s;
        }

        /// <summary>
        /// 标记删除的对象在m_tiemsenddelete秒后销毁
        /// </summary>
        public void isdelete_loop()
        {
            if (!m_isdelete)
            {
                return;
            }
            // Counts down by frame time: 0.5 seconds at 60 frames per second destroys after about
            // 30 frames, and a value of 0 or less destroys on the first Update after marking.
            m_tiemsenddelete -= Time.deltaTime;
            if (m_tiemsenddelete <= 0)
            {
                Destroy(gameObject);
            }
        }

        void OnDestroy()
        {
            // The guarded removal keeps a different object that has since taken the same id.
            syncObjectMgr.getMe().removeObject(m_objectId, this);
        }
    }

    /// <summary>
    /// 房间里的同步对象，按对象id登记
    /// </summary>
    public class syncObjectMgr
    {
        private static syncObjectMgr g_me;
        public static syncObjectMgr getMe()
        {
            if (g_me == null)
            {
                g_me = new syncObjectMgr();
            }
            return g_me;
        }

        public Dictionary<int, baseSyncObject> m_roomObjMap = new Dictionary<int, baseSyncObject>();

        public baseSyncObject getObject(int objid)
        {
            baseSyncObject obj;
            // An unknown id leaves obj null, so callers get null.
            m_roomObjMap.TryGetValue(objid, out obj);
            return obj;
        }

        public void addObject(baseSyncObject obj)
        {
            m_roomObjMap[obj.m_objectId] = obj;
        }

        public void removeObject(int objid)
        {
            m_roomObjMap.Remove(objid);
        }

        /// <summary>只在登记的还是这个对象时移除</summary>
        public void removeObject(int objid, baseSyncObject obj)
        {
            baseSyncObject cur;
            if (m_roomObjMap.TryGetValue(objid, out cur) && ReferenceEquals(cur, obj))
            {
                m_roomObjMap.Remove(objid);
            }
        }

        public void DestroyObject(int objid)
        {
            baseSyncObject obj = getObject(objid);
            // The entry is removed first, so the later OnDestroy finds nothing to remove;
            // Object.Destroy takes effect at the end of the frame.
            m_roomObjMap.Remove(objid);
            if (obj)
            {
                Object.Destroy(obj.gameObject);
            }
        }

        public void clear()
        {
            // Only drops the references; the GameObjects stay in the scene.
            m_roomObjMap.Clear();
        }
    }
}
