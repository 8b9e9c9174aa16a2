using UnityEngine;

/// <summary>
/// 交互响应
/// </summary>
public abstract class BaseRespond : MonoBehaviour
{
    /// <summary>
    /// 响应
    /// </summary>
    /// <param name="entityId"></param>
    public abstract void Respond(int entityId);
}
