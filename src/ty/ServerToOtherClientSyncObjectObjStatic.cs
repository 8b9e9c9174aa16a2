/*
 * Turns the transform-syncing object into a fixed one. With Update and FixedUpdate emptied, no
 * ownership check, playback or sending happens after init.
 */
using UnityEngine;

namespace ty
{
    //只做clent的同步对同步变换不敏感的对象
    public class ServerToOtherClientSyncObjectObjStatic:ServerToOtherClientSyncObjectObjPosRotScale
    {
        public ServerToOtherClientSyncObjectObjStatic() : base()
        {
            m_tiemsenddelete = 3;
        }
        override public void Update()
        {
            return;
            
        }
    
        override public void FixedUpdate()
        {
            return;
        }
    }
}
