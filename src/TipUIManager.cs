/*
 * Creates tip prefabs under the scene's Canvas, finding each one by its type name, and can pool
 * them per type. Open either loads path plus the type name or takes a pooled instance, then calls
 * OnEnter. Close calls OnExit and then either deactivates the instance into its type's pool or
 * destroys it. Pooling only applies when both Open and Close are called with cache set to true for
 * the same type.
 */
using System.Collections.Generic;
using UnityEngine;

public class TipUIManager : Singleton<TipUIManager>
{
    private Transform canvas;

    public string path = "Prefabs/UI/Tip/";

    private Dictionary<string, List<BaseTipUI>> m_tipUIDic = new Dictionary<string, List<BaseTipUI>>();

    protected override void Awake()
    {
        base.Awake();
        // The Canvas is looked up once by name. If no GameObject named Canvas exists, Find returns
        // null and reading .transform throws.
        canvas = GameObject.Find("Canvas").transform;
    }

    /// <summary>
    /// note:若是缓存，要调用 Close方法进行关闭,缓存支持ui的多继承
    /// </summary>
    public T Open<T>(bool cache = false) where T : BaseTipUI
    {
        T t = default(T);

        // Type.ToString gives the full type name, including any namespace, and that name is both
        // the pool key and the resource file name.
        string name = typeof(T).ToString();
        if (cache)
        {
            if (!m_tipUIDic.ContainsKey(name)) m_tipUIDic.Add(name, new List<BaseTipUI>());

            if (m_tipUIDic[name].Count <= 0)
            {
                t = ProResourcesManager.Instance.Create(path+name, canvas).GetComponent<T>();
                if (!t) Debug.LogError("TipUI没找到:" + path + name);
            }
            else
            {
                // Reuse takes the first pooled instance and removes it from the list, so a given
                // instance is handed out by only one Open at a time.
                t = ( m_tipUIDic[name][0]) as T;
                m_tipUIDic[name].Remove(t);
            }
        }
        else
        {
            t = ProResourcesManager.Instance.Create(path + name, canvas).GetComponent<T>();
            if (!t) Debug.LogError("TipUI没找到:" + path + name);
        }

        if (t) t.OnEnter();

        return t;
    }

    public void Close<T>(T t, bool cache = false) where T : BaseTipUI
    {
        t.OnExit();

        if (cache)
        {
            t.gameObject.SetActive(false);
            // The pool key comes from the argument's static type T. The list exists only after
            // Open has been called with cache true for that type; otherwise the dictionary indexer
            // throws KeyNotFoundException.
            m_tipUIDic[typeof(T).ToString()].Add(t);
        }
        else
        {
            GameObject.Destroy(t.gameObject);
        }
    }

}
