/*
 * Syncs a transform with the room owner as the only sender. The owner sends position, rotation and
 * scale through msgServerRoomSyncObject when the transform has changed or about a second has
 * passed, at most once per SendInterval. Other clients buffer frames from setFrame and apply them
 * in Update. init registers the object and announces its creation.
 */
using UnityEngine;

namespace ty
{
    public class syncFrame_posrotscale
    {
        public float m_fNextGameTime;
    };

    public class baseSyncObjectObjPosRotScale : baseSyncObject
    {
        /// <summary>
        /// With a 0.02 fixed step, a moving object sends on every step.
        /// </summary>
        public float SendInterval = 0.02f;
        SyncBuffer_transform _syncBuffer;
        Transform _transform;
        float _timeSinceLastSync;

        void Awake()
        {
            _syncBuffer = new SyncBuffer_transform();
            _transform = transform;
        }
        public  override void Start()
        {
            base.Start();
        }


        /// <summary>
        /// Returns false if already initialized or already mapped to this instance. An id of 0
        /// allocates one, and m_objType must be set first because the creation message carries it.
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





        public override void setFrame(Vector3 _EndPos, Quaternion q, Vector3 s,
                                      float jiangetime)

        {
            // Arguments go in the order time, scale, position, rotation.
            _syncBuffer.AddKeyframe(jiangetime,s,_EndPos ,q );

           
        }

        public override void Update()
        {
            if (tyConfig.isRoomOwer() == false)
            {

                if (_syncBuffer.HasKeyframes)
                {
                    _syncBuffer.UpdatePlayback(Time.deltaTime);
                    _transform.position = _syncBuffer.Position;
                    _transform.rotation = _syncBuffer.Rotation;
                    _transform.localScale = _syncBuffer.Scale;
                }
            }else if (Input.GetKeyDown(KeyCode.Space))
            {

                // Sends, moves to a random x and z in [-6, 6] at height 2 with the rotation reset,
                // then sends again so receivers see the jump.
                SendSyncMessage();
                Vector3 ps = new Vector3(UnityEngine.Random.Range(-6f, 6f), 2, UnityEngine.Random.Range(-6f, 6f));
                transform.position = ps;
                transform.rotation = Quaternion.identity;
                SendSyncMessage();
            }

        }

        public override void FixedUpdate()
        {
            if (tyConfig.isRoomOwer() == false)
            {

                return;
            }
            _timeSinceLastSync += Time.deltaTime;
            m_sendtime_sync += Time.fixedDeltaTime;

            // Change is measured against the values stored by SendSyncMessage.
            float pdis = UnityEngine.Vector3.Distance(transform.position, _lastSentPosition);
            float scdis = UnityEngine.Vector3.Distance(transform.localScale, _lastSendScale);
            float rotdis = UnityEngine.Quaternion.Angle(transform.rotation, _lastSentqua);

            // A resting object enters this block once m_sendtime_sync passes 1. With a 0.02 step
            // that is about 51 steps, and by then _timeSinceLastSync is over the interval, so a
            // keep-alive is sent.
            if ((pdis > 0 ||
                rotdis > 0 ||
                scdis > 0)
            ||
             m_sendtime_sync > 1) 


                {
                  
                    // Cleared whenever the block is entered, even when the interval test below
                    // then skips the send.
                    m_sendtime_sync = 0;
                // Approximately covers a float sum such as 0.02 added up that may miss
                // SendInterval by rounding.
                if (Mathf.Approximately(_timeSinceLastSync, SendInterval) || _timeSinceLastSync > SendInterval)
                {
                    SendSyncMessage();
                }
            }

        }

        void SendSyncMessage()
        {
            msgServerRoomSyncObject.getMe().sendto(
                                                   _timeSinceLastSync, m_objectId, _transform.position, _transform.rotation, _transform.localScale, m_objType);

            _lastSentqua = _transform.rotation;
            _lastSentPosition = _transform.position;
            // Storing scale too lets FixedUpdate detect scale-only changes.
            _lastSendScale = _transform.localScale;
            _timeSinceLastSync = 0;
        }

    }
}
