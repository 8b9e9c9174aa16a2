/*
 * Keeps a networked object's position, rotation and scale in step across clients. Each Update asks
 * tyConfig whether this client owns the room. The owner sends its transform from FixedUpdate
 * through SendUpdate and SendSyncMessage. Other clients queue received frames into _syncBuffer
 * through setFrame and play them back onto the transform. init must run once to take an object id,
 * register with syncObjectMgr and announce the object. The send path compares against the
 * base-class fields m_buffpos, m_buffrot, m_buffscale and m_isRender, which hold the last values
 * sent.
 */
using LitJson;
using UnityEngine;

namespace ty
{
    public class ServerToOtherClientSyncObjectObjPosRotScale : baseSyncObject
    {
        //对象能否同步参数
        public bool m_sycn = false;
        // 插值系统
        protected SyncBuffer_transform _syncBuffer;
        protected Transform _transform;
        // 时间和状态跟踪
        protected float _timeSinceLastSync;

        private bool m_firstsend = true;
        private int sendcount = 0;

        public float SendInterval = 0.025f; // 发送同步消息的间隔

        /// <summary>
        /// Builds the interpolation buffer and caches the transform before Start and the first
        /// Update run.
        /// </summary>
        void Awake()
        {
            _syncBuffer = new SyncBuffer_transform();
            _transform = transform;
        }

        public override void Start()
        {
            base.Start();
        }
        /// <summary>
        /// Returns false and changes nothing if the object is already initialised, or if the
        /// manager already maps the id to this object. An id of 0 asks msgRoomCreateObject for a
        /// new one.
        /// </summary>
        public override bool init(int objectid)
        {
            if(m_init == true) {
                return false;
            }
            if(objectid == 0)
            {
                objectid = msgRoomCreateObject.getMe().createObjectId();
            }
           

            //检验此对象是否已经存在
            if (syncObjectMgr.getMe().getObject(objectid) == this)
            {
                return false;
            }
            m_objectId = objectid;
            //进行一些系统数据的添加
            syncObjectMgr.getMe().addObject(this);
            // Announces the object to the room with its current transform and m_objType.
            msgServerRoomCreateObject.getMe().sendto(m_objectId, transform.position, transform.localScale, transform.rotation, m_objType);

            //标记成功
            m_init = true;
            return true;
        }

        /// <summary>
        /// The owning client drops incoming frames. Other clients queue each one with jiangetime as
        /// its interval, for Update to play back.
        /// </summary>
        public override  void setFrame(Vector3 _EndPos, Quaternion q, Vector3 s, float jiangetime)
        {
            if (m_sycn)
            {//如果是同步对象,就不进行下面处理
                return;
            }
            _syncBuffer.AddKeyframe(jiangetime, s, _EndPos, q);
            

        }

        public override void Update()
        {
            isdelete_loop();

        // Ownership is read again every frame, so a value set through setSycnState lasts only
        // until the next Update.
        if (tyConfig.isRoomOwer() == true)//房主的对象
            m_sycn = true;
        else
            m_sycn = false;

            // 在这里应用插值结果到变换
            if (m_sycn == false && _syncBuffer != null && _syncBuffer.HasKeyframes)
            {
                _syncBuffer.UpdatePlayback(Time.deltaTime);
                _transform.position = _syncBuffer.Position;
                _transform.rotation = _syncBuffer.Rotation;
                _transform.localScale = _syncBuffer.Scale;
            }
        }

        public override void FixedUpdate()
        {
            SendUpdate();
        }

        public void SendUpdate()
        {
            if(m_sycn == false)
            {
                return;
            }
            // Inside FixedUpdate, Unity's Time.deltaTime returns the fixed step. At a 0.02 step
            // the timer reads 0.02 and then 0.04, so a message goes out on the second tick.
            _timeSinceLastSync += Time.deltaTime;

            // The timer is cleared only when a message actually goes out. If SendSyncMessage
            // returns early, every later fixed tick tries again.
            if (Mathf.Approximately(_timeSinceLastSync, SendInterval) || _timeSinceLastSync > SendInterval)
            {
                SendSyncMessage();
            }
        }
        public void setSycnState(bool state) {
            m_sycn = state;
        }
        private void SendSyncMessage()
        {
            //如果是已经删除的
            if (m_isdelete)
            {
                return;
            }

            // An object without a Renderer never sends, because the renderer's enabled state is
            // part of each message.
            Renderer render = transform.gameObject.GetComponent<Renderer>();
            if (!render)
            {
                return;
            }

            float posdis = Vector3.Distance(transform.position, m_buffpos);
            float scaledis = Vector3.Distance(transform.localScale, m_buffscale);

            float angdis = Quaternion.Angle(transform.rotation, m_buffrot);
            bool samerender = m_isRender == render.enabled;
            m_sendtime_sync += Time.fixedDeltaTime;
            // An unchanged transform adds to sendcount and pins the timer to SendInterval. The
            // interval sent below is then 0.025 × 1.3 = 0.0325, unless it is reset first.
            if (posdis == 0 && angdis == 0 && scaledis == 0)
            {
                sendcount += 1;
                this._timeSinceLastSync = SendInterval;
            }
            else
            {
                sendcount = 0;
            }
            
            // After a change, messages keep going out until 60 unchanged checks in a row. Past
            // that, only movement, a render toggle or m_sendtime_sync above 0.1 causes a send.
            if (posdis != 0 || angdis != 0 || scaledis != 0 || m_sendtime_sync > 0.1 || samerender == false || sendcount < 30 * 2)
            {
                // m_sendtime_sync grows by the fixed step on every check and is cleared only above
                // 0.3. So every check while it is between 0.1 and 0.3 sends.
                if (m_sendtime_sync > 0.3)
                {
                    m_sendtime_sync = 0.0F;
                    angdis = 1F;
                    scaledis = 1F;
                    posdis = 1F;
                }

                // Forced to 1, so the rotation flag passed below is always true.
                angdis = 1;
                m_buffpos = transform.position;
                m_buffrot = transform.rotation;
                m_buffscale = transform.localScale;
                m_isRender = render.enabled;
                // A jump of more than 2 units, or more than 30 unchanged checks, sends an interval
                // of zero.
                if (posdis > 2 || sendcount > 30)
                {
                    this._timeSinceLastSync = 0.0F;
                }
                // The last three arguments report whether position, scale and rotation differed
                // from the last values sent.
                msgServerRoomSyncObject_ctoc.getMe().sendto_bit(
                    this._timeSinceLastSync*1.3f,
                    m_objectId,
                    this._transform.position, this._transform.rotation, this._transform.localScale,m_isRender,m_objType,
                                                                  (posdis != 0), (scaledis != 0) ,(angdis != 0));
                _lastSentqua = _transform.rotation;
                _lastSentPosition = _transform.position;
                _timeSinceLastSync = 0.0F;
            }

        }






    }
}
