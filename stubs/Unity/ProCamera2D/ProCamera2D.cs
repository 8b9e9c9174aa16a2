// Stand-in for ProCamera2D (Com.LuisPedroFonseca.ProCamera2D): the camera component takes targets; headless, there is no camera to move.
using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D
{
    public class CameraTarget
    {
    }

    public class ProCamera2D : MonoBehaviour
    {
        public CameraTarget AddCameraTarget(Transform targetTransform, float targetInfluenceH = 1f, float targetInfluenceV = 1f, float duration = 0f, Vector2 targetOffset = default(Vector2))
        {
            return new CameraTarget();
        }
    }
}
