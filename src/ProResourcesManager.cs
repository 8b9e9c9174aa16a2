/*
 * Loads prefabs from Resources and instantiates them, with an optional list of spare instances for
 * each path that Create takes from before making a new one. Load checks a path-to-prefab
 * dictionary first and otherwise calls Resources.Load; a missing prefab is logged and null is
 * returned. The four Create overloads differ only in the position, rotation and parent passed to
 * Instantiate. Each Clear method empties one dictionary and then asks Unity to unload assets that
 * nothing references.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
///资源管理器
/// </summary>
public class ProResourcesManager : Singleton<ProResourcesManager>
{
    /// <summary>
    /// 实例化资源记录
    /// </summary>
    private Dictionary<string, List<GameObject>> m_instantiateCaches = new Dictionary<string, List<GameObject>>();
    /// <summary>
    /// 加载资源记录
    /// </summary>
    private Dictionary<string, GameObject> m_loadCaches = new Dictionary<string, GameObject>();
    /// <summary>
    /// 清除实例化资源记录
    /// </summary>
    public void ClearInstantiateCache()
    {
        m_instantiateCaches.Clear();
        // Clearing only forgets the spare instances; it does not destroy them.
        Resources.UnloadUnusedAssets();
    }
    /// <summary>
    /// 清除加载资源记录
    /// </summary>
    public void ClearLoadCache()
    {
        m_loadCaches.Clear();
        // The dictionary is emptied first so that it no longer holds references to the prefabs it
        // kept.
        Resources.UnloadUnusedAssets();
    }
    /// <summary>
    /// 创建资源
    /// </summary>
    public GameObject Create(string path, bool cache = false)
    {
        GameObject _go = null;
        if (cache)
        {
            // With cache set, an empty list is created for a new path, so the count check below
            // always finds a list.
            if (!m_instantiateCaches.ContainsKey(path))
            {
                m_instantiateCaches.Add(path, new List<GameObject>());
            }
            if (m_instantiateCaches[path].Count > 0)
            {
                // Takes the first spare instance; List.Remove deletes that same first occurrence.
                _go = m_instantiateCaches[path][0];
                m_instantiateCaches[path].Remove(_go);
            }
            else
            {
                // When no spare is left, a fresh instance is made, and it is not added to the list
                // here.
                _go = Load(path);
                _go = GameObject.Instantiate(_go);
            }
        }
        else
        {
            // Without cache, the spare lists are neither read nor changed.
            _go = Load(path);
            _go = GameObject.Instantiate(_go);
        }
        return _go;
    }
    /// <summary>
    /// 创建资源
    /// </summary>
    public GameObject Create(string path, Vector3 pos, Quaternion rot, bool cache = false)
    {
        GameObject _go = null;
        if (cache)
        {
            if (!m_instantiateCaches.ContainsKey(path))
            {
                m_instantiateCaches.Add(path, new List<GameObject>());
            }
            if (m_instantiateCaches[path].Count > 0)
            {
                _go = m_instantiateCaches[path][0];
                m_instantiateCaches[path].Remove(_go);
            }
            else
            {
                _go = Load(path);
                _go = GameObject.Instantiate(_go, pos, rot);
            }
        }
        else
        {
            _go = Load(path);
            _go = GameObject.Instantiate(_go, pos, rot);
        }
        return _go;
    }
    /// <summary>
    /// 创建资源
    /// </summary>
    public GameObject Create(string path, Transform parent, bool cache = false)
    {
        GameObject _go = null;
        if (cache)
        {
            if (!m_instantiateCaches.ContainsKey(path))
            {
                m_instantiateCaches.Add(path, new List<GameObject>());
            }
            if (m_instantiateCaches[path].Count > 0)
            {
                _go = m_instantiateCaches[path][0];
                m_instantiateCaches[path].Remove(_go);
            }
            else
            {
                _go = Load(path);
                _go = GameObject.Instantiate(_go, parent);
            }
        }
        else
        {
            _go = Load(path);
            _go = GameObject.Instantiate(_go, parent);
        }
        return _go;
    }
    /// <summary>
    /// 创建资源
    /// </summary>
    public GameObject Create(string path, Vector3 position, Quaternion rotation, Transform parent, bool cache = false)
    {
        GameObject _go = null;
        if (cache)
        {
            if (!m_instantiateCaches.ContainsKey(path))
            {
                m_instantiateCaches.Add(path, new List<GameObject>());
            }
            if (m_instantiateCaches[path].Count > 0)
            {
                _go = m_instantiateCaches[path][0];
                m_instantiateCaches[path].Remove(_go);
            }
            else
            {
                _go = Load(path);
                _go = GameObject.Instantiate(_go, position, rotation, parent);
            }
        }
        else
        {
            _go = Load(path);
            _go = GameObject.Instantiate(_go, position, rotation, parent);
        }
        return _go;
    }

    /// <summary>
    /// 加载资源
    /// </summary>
    public GameObject Load(string path)
    {
        GameObject _go = null;
        if (!m_loadCaches.ContainsKey(path))
        {
            // On a miss Resources.Load is called, and its result is not stored in the dictionary
            // here.
            _go = Resources.Load<GameObject>(path);
        }
        else
        {
            _go = m_loadCaches[path];
        }
        // A null here makes the Instantiate calls in Create throw, because Unity rejects a null
        // original.
        if (_go == null)
        {
            Debug.Log("未找到预制体：" + path);
        }
        return _go;
    }
}
