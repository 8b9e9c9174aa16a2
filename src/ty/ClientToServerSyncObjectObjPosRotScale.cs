/*
 * Keeps one transform in step between room members. When this client is not the room owner, m_sycn
 * is true and it sends its position, rotation, scale and renderer state. When it is the owner, it
 * plays back keyframes that setFrame buffered onto the transform. init registers the object with
 * syncObjectMgr and announces its creation, and OnDestroy announces its deletion and unregisters
 * it. Update recomputes m_sycn every frame, and FixedUpdate paces calls to SendSyncMessage, which
 * decides on each call whether change, elapsed time or a repeat count justify a send.
 */
using System.Security.Cryptography;
using UnityEngine;

namespace ty
{
    public class ClientToServerSyncObjectObjPosRotScale : baseSyncObject
    {
        /// <summary>
        /// Seconds between send attempts in FixedUpdate. With a 0.02 fixed step the timer reads
        /// 0.02, 0.04, 0.06, so a send is tried on every third step.
        /// </summary>
        public float SendInterval = 0.05f;

   

        /// <summary>
        /// Holds received keyframes. Created in Awake and read in Update.
        /// </summary>
        protected SyncBuffer_transform _syncBuffer;
        protected Transform _transform;
        protected float _timeSinceLastSync;
        /// <summary>
        /// True means this instance sends and false means it plays back. Update overwrites it every
        /// frame from room ownership, so a value set through setSycnState lasts only until then.
        /// </summary>
        public bool m_sycn;
        /// <summary>
        /// Makes the first send that passes the early checks report position, rotation and scale as
        /// all changed.
        /// </summary>
        bool m_firstsend = true;

        void Awake()
        {
            _syncBuffer = new SyncBuffer_transform();
            _transform = transform;

        }

        public override void Start()
        {
            base.Start();
        }


        void OnDestroy()
        {
            // Tells the room the object is deleted before it leaves the local manager.
            msgServerRoomDeleteObject.getMe().sendto(m_objectId, true);
            syncObjectMgr.getMe().removeObject(m_objectId);

        }

        /// <summary>
        /// Returns false if the object is already initialized, or if the manager already maps this
        /// id to this same instance. An id of 0 asks msgRoomCreateObject for a new one. The
        /// creation message carries the current transform and m_objType, so m_objType must be set
        /// before this call.
        /// </summary>
        public override bool init(int objectid)
        {
            if (m_init == true)
            {
                return false;
            }
            if (objectid == 0)
            {
                objectid = msgRoomCreateObject.getMe().createObjectId();

            }
            if (syncObjectMgr.getMe().getObject(objectid) == this)
            {

                return false;
            }
     


            m_objectId = objectid;
            syncObjectMgr.getMe().addObject(this);
            msgServerRoomCreateObject.getMe().sendto(m_objectId, transform.position, transform.localScale, transform.rotation, m_objType);
             
           


            m_init = true;
            return true;
        }

        // 相当于客户端从服务器接收回来的同步数据
        public override void setFrame(Vector3 _EndPos, Quaternion q, Vector3 s,
                                     float jiangetime)

        {
            // While this instance is the sender, incoming frames are dropped so they cannot
            // overwrite the locally driven transform.
            if (m_sycn)
            {
                return;
            }

            // Arguments go in the order time, scale, position, rotation.
            _syncBuffer.AddKeyframe(jiangetime,  s,_EndPos , q);


        }

        public override void Update()
        {
            isdelete_loop();

            // Ownership is read fresh every frame, so the role can flip at runtime.
            if (tyConfig.isRoomOwer()==false)
            {
                m_sycn = true;
            } else

            {
                m_sycn = false;
            }

            if (!m_sycn)
            {

                // With no keyframes the transform is left as it is.
                if (_syncBuffer != null && _syncBuffer.HasKeyframes)
                {
                    _syncBuffer.UpdatePlayback(Time.deltaTime);
                    _transform.position = _syncBuffer.Position;
                    _transform.rotation = _syncBuffer.Rotation;

                    _transform.localScale = _syncBuffer.Scale;
                 
                }
            }else if (Input.GetKeyDown(KeyCode.Space))
            {
                // Sends the current state, moves to a random x and z in [-6, 6] at height 2 with
                // the rotation reset, then sends again so receivers get both the old and new pose.
                SendSyncMessage();
                Vector3 ps = new Vector3(UnityEngine.Random.Range(-6f, 6f), 2, UnityEngine.Random.Range(-6f, 6f));
                transform.position = ps;
                transform.rotation = Quaternion.identity;
                SendSyncMessage();
            }
        }

        public override void FixedUpdate()
        {
            if (m_sycn == false)
            {
                return;
            }
            _timeSinceLastSync += Time.deltaTime;


            // The timer is reset only when SendSyncMessage actually sends. After a skipped send it
            // stays above SendInterval, and a send is tried on every fixed step.
            if (Mathf.Approximately(_timeSinceLastSync, SendInterval) || _timeSinceLastSync > SendInterval)
            {
                SendSyncMessage();
            }

        }

        public void setSycnState(bool state)
        {
            m_sycn = state;
        }

        int sendcount = 0;
        void SendSyncMessage()
        {
            if (m_isdelete)
            {
                return;

            }

            // Objects without a Renderer are never sent.
            if (_transform.gameObject.GetComponent<Renderer>() == null)
            {
                return;
            }

               // Measures change against the values stored at the last send, not against
               // _lastSent*.
               float pdis =UnityEngine.Vector3.Distance(transform.position, m_buffpos);
               float scdis = UnityEngine.Vector3.Distance(transform.localScale, m_buffscale);
               float rotdis= UnityEngine.Quaternion.Angle(transform.rotation,  m_buffrot);

               // True while the renderer's enabled state matches the state recorded at the last
               // send.
               bool isrender = m_isRender == _transform.gameObject.GetComponent<Renderer>().enabled;
               m_sendtime_sync += Time.fixedDeltaTime;

               // Counts calls where at least one component is unchanged, and resets once all three
               // changed. Because of the sendcount<3 test below, a resting object still sends on
               // the first two such calls.
               if (pdis == 0 || rotdis == 0 || scdis == 0)
               {
                   sendcount++;
               }
               else
               {
                   sendcount = 0;
               }


            if (m_firstsend)
            {
                m_firstsend = false;
                scdis = 1;
                rotdis = 1;
                pdis = 1;
            }

            // Any changed component, a renderer toggle or an early repeat sends. Once
            // m_sendtime_sync passes 0.11, every call sends until it passes 0.3 and is cleared
            // below.
            if (pdis != 0 || 
                rotdis != 0 ||
                scdis != 0 ||
m_sendtime_sync >0.11|| !isrender||sendcount<3)

            {



                if (m_sendtime_sync > 0.3)
                {
                    // 如果一直没有数据变化，提高刷新率
                    m_sendtime_sync = 0;
                    scdis = 1;
                    rotdis = 1;
                    pdis = 1;
                }

                // The rotation flag is always set in the message.
                rotdis = 1;
                // A jump of more than 2 units sends an interval of 0 instead of the elapsed time.
                if (pdis> 2)
                {
                    // 调整目标的位置，上一个位置位置保留
                    _timeSinceLastSync = 0;
                  
                }


                // Baselines are updated before sending, so the next call measures change from this
                // send.
                m_buffpos = transform.position;
                m_buffrot = transform.rotation;
                m_buffscale =  transform.localScale;
                m_isRender = _transform.gameObject.GetComponent<Renderer>().enabled;
                // The last three flags mark position, scale and rotation as changed. A component
                // is flagged if it moved or was forced to 1 above.
                msgServerRoomSyncObject_ctoc.getMe().sendto_bit(
                _timeSinceLastSync, m_objectId, _transform.position, _transform.rotation, _transform.localScale, m_isRender, m_objType,pdis!=0 , scdis != 0,rotdis != 0);

                _lastSentqua = _transform.rotation;
                _lastSentPosition = _transform.position;

                _timeSinceLastSync = 0;
            }
        }


    }

}
