/*
 * Holds per-player match data across scene loads. A single instance, found or created on first
 * use, stores up to tyConfig.g_playsize entries keyed by player id. It flags when that count is
 * reached and answers lookups by id or by side.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 玩家配置数据，一局游戏开始的时候保存数据，用于对局中显示玩家数据
/// </summary>
public class Net_RoomData : MonoBehaviour
{
    protected static Net_RoomData _instance;

    public static Net_RoomData Instance
    {
        get
        {
            // Looks for an existing scene instance first; a new object named after the type is
            // made only when none exists.
            if (_instance == null)
            {
                _instance = FindObjectOfType<Net_RoomData>();
                if (_instance == null)
                {
                    GameObject obj = new GameObject();
                    _instance = obj.AddComponent<Net_RoomData>();
                    obj.name = _instance.GetType().ToString();
                }
            }

            return _instance;
        }
    }

    public bool PiPeiSuccess;
    /// <summary>
    /// 总数据是否已经设置成功
    /// </summary>
    public bool SetDataSuccess;
    public Dictionary<int,Data> datas=new Dictionary<int, Data>();
    public class Data
    {
        public int playerid;
        public string nickname;
        public int skinid;
        public bool left;

        public override string ToString()
        {
            return string.Format("playerid:{0},nickname:{1},skinid:{2} \n", playerid, nickname, skinid);
        }
    }
    protected virtual void Awake()
    {
        //保证场景切换的时候该对象不被摧毁
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// 添加玩家数据
    /// </summary>
    /// <param name="playerid">玩家id</param>
    /// <param name="nickname">玩家昵称</param>
    /// <param name="skinid">玩家外观</param>
    /// <param name="left">是否在左边</param>
    public void Add(int playerid, string nickname, int skinid, bool left)
    {
        // When the room is full, every call is rejected, even one that would only replace an
        // existing player's entry.
        if (datas.Count >= ty.tyConfig.g_playsize)
        {
            Log.LogMsg("房间数据已有两个！");
            return;
        }


        Data d = new Data()
        {
            playerid = playerid,
            nickname = nickname,
            skinid = skinid,
            left = left,
        };
        // A repeated player id replaces the entry without raising the count.
        if (datas.ContainsKey(playerid))
        {
            datas[playerid] = d;
        }
        else
        {
            datas.Add(playerid, d);
        }


        // SetDataSuccess becomes true when the count reaches g_playsize and stays true until
        // Clear.
        if (datas.Count >=ty.tyConfig.g_playsize)
        {
            SetDataSuccess = true;
        }

    }

    public string RoomDataStr()
    {
        string data = "";
        // Concatenates each entry's line in dictionary order; the side flag is not included.
        foreach (var item in datas.Values)
        {
            data += item.ToString();
        }
        return data;
    }

    /// <summary>
    /// 获取指定玩家的数据
    /// </summary>
    /// <param name="playerid"></param>
    /// <returns></returns>
    public Data GetData(int playerid)
    {
        Data d=new Data();
        // TryGetValue writes the default on a miss, so the new Data is discarded and null is
        // returned after logging.
        if (!datas.TryGetValue(playerid, out d))
        {
            Log.LogMsg("没有找到玩家数据："+playerid);
        }
        return d;
    }

    public Data GetLeft()
    {
        Data d=new Data();
        // Returns the first entry marked left in enumeration order, or an empty Data with playerid
        // 0 when there is none; GetRight does the same for entries not marked left.
        foreach (var item in datas.Values)
        {
            if (item.left)
            {
                d = item;
                break;
            }
        }
        return d;
    }

    public Data GetRight()
    {
        Data d = new Data();
        foreach (var item in datas.Values)
        {
            if (!item.left)
            {
                d = item;
                break;
            }
        }
        return d;
    }

    /// <summary>
    /// 清空
    /// </summary>
    public void Clear()
    {
        // Resets both flags and removes all entries, so Add can fill the room again.
        PiPeiSuccess = false;
        SetDataSuccess = false;
        datas.Clear();
    }
}
