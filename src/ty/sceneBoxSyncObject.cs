/*
 * Marks a baseSyncObject as a scene box by setting m_objType to e_scenebox before base.Start runs.
 */
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using UnityEngine;

namespace ty
{
    class sceneBoxSyncObject : baseSyncObject
    {
        public override void Start()
        {
            // 注意，必须得放到这里才能被emit
            m_objType = ty.objType.e_scenebox;
            base.Start();
        }


    }


}
