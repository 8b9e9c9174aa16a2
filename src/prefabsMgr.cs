/*
 * Lazily creates one shared PrefabsMgr and offers helpers that load a GameObject prefab from
 * Resources by path and instantiate it at a given position and rotation. createPrefab returns the
 * instance as Instantiate leaves it, while the other helpers also set its parent to null so it
 * sits at the scene root.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
//预设管理器
class PrefabsMgr
{
    /// <summary>
    /// Created on the first getMe call and reused afterwards.
    /// </summary>
    static PrefabsMgr g_me = null;
    public static PrefabsMgr getMe()
    {
        if (g_me == null)
        {
            g_me = new PrefabsMgr();
        }
        return g_me;
    }
    //创建预设
    public GameObject createPrefab(string path, Vector3 position, Quaternion rotation)
    {
        return GameObject.Instantiate(Resources.Load<GameObject>(path), position, rotation);
    }
    public GameObject createPrefabInRoot(string path, Vector3 position, Quaternion rotation)
    {
        GameObject g = GameObject.Instantiate(Resources.Load<GameObject>(path), position, rotation);
        g.transform.SetParent(null);
        return g;
    }
    public GameObject createSpinePrefab(string path, Vector3 position, Quaternion rotation)
    {
        // The path is relative to Prefabs/spine/, so "hero" loads Prefabs/spine/hero.
        GameObject g = GameObject.Instantiate(Resources.Load<GameObject>("Prefabs/spine/"+path), position, rotation);
        g.transform.SetParent(null);
        return g;
    }
    public GameObject createPrefabObj(string path, Vector3 position, Quaternion rotation)
    {
        GameObject g = GameObject.Instantiate(Resources.Load<GameObject>(path), position, rotation);
        g.transform.SetParent(null);
        return g;
    }
}
