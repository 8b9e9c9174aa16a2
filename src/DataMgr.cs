/*
 * Reads and writes LitJson files at Application.persistentDataPath/folder/fileName, through one
 * shared instance that getMe creates on first use.
 */
using System.IO;
using LitJson;
using UnityEngine;

/// <summary>
/// 本地存档：persistentDataPath/文件夹/文件 里的 json
/// </summary>
public class DataMgr
{
    static DataMgr g_dataMgr;
    public static DataMgr getMe()
    {
        if (g_dataMgr == null)
        {
            g_dataMgr = new DataMgr();
        }
        return g_dataMgr;
    }

    /// <summary>
    /// 读档，文件不存在时返回新对象
    /// </summary>
    public T LoadJson<T>(string folder, string fileName) where T : new()
    {
        string path = Path.Combine(Application.persistentDataPath, folder, fileName);
        if (!File.Exists(path))
        {
            // When no file exists, a default-constructed T is returned, so a first run needs no
            // save file.
            return new T();
        }
        return JsonMapper.ToObject<T>(File.ReadAllText(path));
    }

    /// <summary>
    /// 存档，文件夹不存在时创建
    /// </summary>
    public void SaveJson<T>(string folder, T data, string fileName)
    {
        string dir = Path.Combine(Application.persistentDataPath, folder);
        // CreateDirectory does nothing if the folder already exists.
        Directory.CreateDirectory(dir);
        // The whole file is replaced on every save.
        File.WriteAllText(Path.Combine(dir, fileName), JsonMapper.ToJson(data));
    }
}
