/*
 * Loads JSON config tables from StreamingAssets and caches one parsed table per type.
 * StaticDatar.GetJson<T> uses T's full type name as the file name, reads the file with a blocking
 * WWW load and wraps it in a JsonDic<T>. JsonDic<T> maps each top-level key to a row deserialized
 * as T and keeps key order for index access. ClearAllStaticDatas drops the cache, so the next
 * request reads the files again.
 */
using System.Collections.Generic;
using LitJson;
using System;
using UnityEngine;
using System.Linq;
using System.Collections;
using System.Text;


public class JsonDic<T>
{
    /// <summary>
    /// The key list and the row list are filled together in the constructor, so position i in each
    /// describes the same row.
    /// </summary>
    private List<string> jsonKeyList = new List<string>();
    private Dictionary<string, T> jsonDataDic = new Dictionary<string, T>();
    private List<T> jsonDataList = new List<T>();

    private int _size;
    public List<T> DataList
    {
        get
        {
            // The constructor already fills the list; this rebuild runs only if the field is null.
            if (jsonDataList == null)
            {
                Debug.Log("DataList>>>>:" + this.GetType().ToString());
                jsonDataList = new List<T>();
                for (int i = 0; i < _size; i++)
                {
                    jsonDataList.Add(ElementAt(i));

                }

            }
            return jsonDataList;
        }
    }
    public Dictionary<string, T> DataDic
    {
        get
        {
            return jsonDataDic;
        }
    }
    public int Count
    {
        get
        {
            return _size;
        }
    }
    public List<string> Keys
    {
        get
        {
            return this.jsonKeyList;
        }
    }

    public JsonDic(string _data)
    {
        // GetJson's empty fallback passes "{}", a JSON object with no rows, so Count is 0.
        JsonData d = JsonMapper.ToObject(_data);

        // The top level must be a JSON object keyed by id, e.g. {"1":{...},"2":{...}}: Keys
        // becomes ["1","2"], and d[i] is read in that same order.
        _size = d.Count;
        foreach (string key in ((IDictionary)d).Keys)
        {
            jsonKeyList.Add(key);
        }
        for (int i = 0; i < d.Count; i++)
        {
            // Each row is written back to JSON and mapped onto T, whose fields are filled from
            // properties of the same name.
            T tv = JsonMapper.ToObject<T>(JsonMapper.ToJson(d[i]));
            jsonDataDic.Add(jsonKeyList[i], tv);
            jsonDataList.Add(tv);
        }
    }

    public T ElementAt(int index)
    {
        // Past the last row this returns default(T) instead of throwing.
        if (jsonKeyList.Count <= index)
        {
            return default(T);
        }
        return GetElement(jsonKeyList[index]);
    }

    /// <summary>
    /// 获取数据
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    public T GetElement(int key)
    {
        // Keys are compared as strings, so GetElement(1) finds "1" but not "01".
        return GetElement(key.ToString());
    }

    public T GetElement(string key)
    {
        if (jsonDataDic.ContainsKey(key))
        {
            return jsonDataDic[key];
        }
        else
        {
            //任务配置表数据和任务表数据不同步
            if (_size > 0)
            {
                // A missing id logs an error and falls back to the first row; only an empty table
                // yields default(T).
                Debug.LogError(string.Format("配置表[{0}]不存在id:{1},返回第一行数据", typeof(T), key));
                return this.ElementAt(0);
            }
            else
            {
                Debug.LogError(string.Format("配置表[{0}]数据为空：", typeof(T)));
                return default(T);
            }
        }
    }
    public T this[int id]
    {
        get
        {
            return this.GetElement(id.ToString());
        }
    }
    public T this[string id]
    {
        get
        {
            return GetElement(id);
        }
    }
    public string ToJson(int key)
    {
        return ToJson(key.ToString());
    }

    public string ToJson(string key)
    {
        // Unlike GetElement, an unknown key throws KeyNotFoundException here.
        return JsonMapper.ToJson(jsonDataDic[key]);
    }
}


public class StaticDatar
{
    private static StaticDatar _instance;
    public static StaticDatar Get
    {
        get
        {
            if (_instance == null)
            {
                _instance = new StaticDatar();
            }
            return _instance;
        }
    }
    public string filePath = Application.streamingAssetsPath + "/StaticDatar/Json/";

    Dictionary<string, object> m_dic = new Dictionary<string, object>();

    private StaticDatar()
    {

    }

    public void ClearAllStaticDatas()
    {
        m_dic.Clear();
    }

    public List<T> GetJsonList<T>() where T : new()
    {
        return GetJson<T>().DataList;
    }

    public JsonDic<T> GetJson<T>() where T : new()
    {
        // typeof(T).ToString() includes the namespace, so Foo in namespace Bar is read from
        // Bar.Foo.json.
        string name = typeof(T).ToString();
        if (m_dic.ContainsKey(name))
        {
            return m_dic[name] as JsonDic<T>;
        }
        string json = LoadJson(name);
        // An empty load is not cached, so every later call reads the file again and logs again.
        if (string.IsNullOrEmpty(json))
        {
            Debug.LogError("配置表为空：" + name);

            return new JsonDic<T>("{}");
        }

        JsonDic<T> _datar = new JsonDic<T>(json);
        m_dic.Add(name, _datar);
        return _datar;
    }

    public string LoadJson(string name)
    {
        WWW www = new WWW(filePath + name + ".json");
        // Spins until the request finishes, blocking the calling thread for the whole read.
        while (!www.isDone)
        {

        }
        string result = Encoding.UTF8.GetString(Encoding.UTF8.GetBytes(www.text));
        www.Dispose();
        return result;
    }
}
