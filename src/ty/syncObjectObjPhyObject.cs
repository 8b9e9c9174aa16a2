/*
 * Syncs a physics-driven object. The room owner sets the Rigidbody velocity from _input on each
 * fixed step and sends position, rotation and velocity through msgServerPhysicSyncObj when either
 * value differs from what was last sent and SendInterval has passed. Other clients feed received
 * frames into the SyncBuffer component, and Update copies its position and rotation onto the
 * transform. Awake fetches the Rigidbody and SyncBuffer from the same GameObject, so both must be
 * present. init registers the object and announces its creation as in the other sync objects.
 */
using UnityEngine;




using Newtonsoft.Json.Linq;
using Newtonsoft.Json;

namespace ty
{
    // server to client sync

    public class syncFrame_phy
    {
        public float m_fNextGameTime;
    };

    public class baseSyncObjectPhyObj : baseSyncObject
    {

        const float SendInterval = 0.1f;
        /// <summary>
        /// Multiplies input into velocity. Input (1, 0) with a 0.02 step gives velocity (0.04, 0,
        /// 0).
        /// </summary>
        const float MovementAcceleration = 2.0f;
        Rigidbody _rigidbody;
        SyncBuffer _syncBuffer;
        Transform _transform;


        float _timeSinceLastSync;



        void Awake()
        {
            _rigidbody = GetComponent<Rigidbody>();
            _syncBuffer = GetComponent<SyncBuffer>();
            _transform = transform;
        }

        public  override void Start()
        {
            base.Start();
        }

        public baseSyncObjectPhyObj()
        {
            _input = Vector2.zero;
        }


        /// <summary>
        /// Same registration rules as the other sync objects: already initialized, or mapped to
        /// this same instance, returns false, and an id of 0 gets a new id.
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
        public void setFrame(Vector3 _EndPos, Quaternion q, Vector3 s, Vector3 angle, Vector3 a, Vector3 a_angle,
                                    float jiangetime)

        {
            // Buffers all seven values, though CmdSync sends zero vectors for the last four.
            _syncBuffer.AddKeyframe(jiangetime, _EndPos, q, s, angle, a, a_angle );
        }

        public override void Update()
        {
            if (tyConfig.isRoomOwer() == false)
            {


                // Only position and rotation are applied, and scale is not copied.
                if (_syncBuffer.HasKeyframes)
                {
                  _syncBuffer.UpdatePlayback(Time.deltaTime);

                    _transform.position = _syncBuffer.Position;
                    _transform.rotation = _syncBuffer.Rotation;
                }
            }
        }

        // Physics is handled in FixedUpdate
        public override void FixedUpdate()
        {

            // Only the owner simulates and sends. Non-owners leave the Rigidbody alone here.
            if (tyConfig.isRoomOwer() == true)
            {
                _rigidbody.velocity = new Vector3(_input.x, 0, _input.y) * MovementAcceleration * Time.deltaTime;
                _timeSinceLastSync += Time.deltaTime;



              // The timer keeps growing while nothing changes, so the first change after an idle
              // period passes the interval test at once and sends.
              if (_rigidbody.velocity != _lastSentVelocity ||
                  _rigidbody.position != _lastSentPosition )
                {

                    if (Mathf.Approximately(_timeSinceLastSync, SendInterval) || _timeSinceLastSync > SendInterval)
                    {
                        SendSyncMessage();
                    }
                }
            }
        }

        void SendSyncMessage()
        {
             {
                CmdSync(_timeSinceLastSync, _rigidbody.position, _rigidbody.rotation, _rigidbody.velocity);

                _lastSentVelocity = _rigidbody.velocity;
                _lastSentPosition = _rigidbody.position;
                // Resetting here starts the next interval from this send.
                _timeSinceLastSync = 0;
            }
        }

        void CmdSync(float interpolationTime, Vector3 position, Quaternion rotation, Vector3 velocity)
        {


            // The four trailing vectors are always zero from this class.
            msgServerPhysicSyncObj.getMe().sendto(
                                                        interpolationTime, m_objectId,
                                             position, rotation, velocity, m_objType,
                                             Vector3.zero, Vector3.zero, Vector3.zero, Vector3.zero);




        }


    }


}
