/*
 * Static pass-through to Resources.Load, typed by the caller.
 */
using UnityEngine;

/// <summary>
/// 资源加载（Resources 下的路径，不带扩展名）
/// </summary>
public class ResourcesManager
{
    public static T Load<T>(string path) where T : Object
    {
        return Resources.Load<T>(path);
    }
}
