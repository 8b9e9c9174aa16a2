/*
 * Syncs player avatars, with roles split by room ownership and m_objType. A non-owner plays back
 * e_player objects and sends e_otherplayer objects. The owner plays back e_otherplayer objects and
 * sends e_player objects. Sends go through msgServerPlayerSyncObject with this client's play id,
 * paced by SendInterval in FixedUpdate, and there is no check for change.
 */
using System.Security.Cryptography;
using UnityEngine;

namespace ty
{
    class playerSyncObject : PlayerSyncObjectObjPosRotScale
    {

          public override void Update()
        {
            isdelete_loop();
            // Only objects of the matching type are moved from the buffer. Others keep whatever
            // transform they have locally.
            if (tyConfig.isRoomOwer() == false)
            {
                if (m_objType == ty.objType.e_player )
                {
                    if (_syncBuffer != null && _syncBuffer.HasKeyframes)
                    {
                        _syncBuffer.UpdatePlayback(Time.deltaTime);
                        _transform.position = _syncBuffer.Position;
                        _transform.rotation = _syncBuffer.Rotation;

                        _transform.localScale = _syncBuffer.Scale;
                    }
                }
            }
            else
            {

                if (m_objType == ty.objType.e_otherplayer)
                {
                    if (_syncBuffer.HasKeyframes)
                    {
                        _syncBuffer.UpdatePlayback(Time.deltaTime);
                        _transform.position = _syncBuffer.Position;
                        _transform.rotation = _syncBuffer.Rotation;

                        _transform.localScale = _syncBuffer.Scale;
                    }
                }


            }
        }

        void SendSyncMessage()
        {

            // Local scale is sent here, as receivers set localScale, together with this client's play id.
            msgServerPlayerSyncObject.getMe().sendto(
                                                               _timeSinceLastSync, m_objectId, _transform.position, _transform.rotation, _transform.localScale, m_objType,
                                                               tyConfig.g_ty_playid);
            
    

            _lastSentqua = _transform.rotation;
            _lastSentPosition = _transform.position;

            _timeSinceLastSync = 0;
        }


        public override void FixedUpdate()
        {
            if (tyConfig.isRoomOwer() == false)
            {
                if (m_objType == ty.objType.e_otherplayer )
                {
                    
                    // The test runs before the increment, so after a send the timer starts at 0.
                    // For example, with an interval of 0.05 and a step of 0.02 it reads 0.02,
                    // 0.04, 0.06, and the next send comes on the fourth step.
                    if ( Mathf.Approximately(_timeSinceLastSync, SendInterval) || _timeSinceLastSync > SendInterval)
                    {
                        SendSyncMessage();
                    }

                    _timeSinceLastSync += Time.deltaTime;
                }
            }
            else
            {
                // On the owner, only e_player objects send, at every interval whether or not they
                // moved.
                if ( m_objType == ty.objType.e_player)
                {
                    if (Mathf.Approximately(_timeSinceLastSync, SendInterval) || _timeSinceLastSync > SendInterval)
                    {
                        SendSyncMessage();
                    }

                    _timeSinceLastSync += Time.deltaTime;
                }
            }
        }


    }


}
