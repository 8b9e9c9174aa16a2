/*
 * Holds the player's saved profile (ProGameData) and the session's game state in one GlobalData
 * object that persists across scenes. LoginInit must run first: it calls LoadData, which reads the
 * profile JSON through DataMgr and the mode from Version.txt, and until then ProGameData is null.
 * Each change to coins, skin or nickname writes the whole profile back with SaveData. Coin changes
 * also go to listeners registered through RegisterGoldCoinsChange. Level and skin configs are
 * looked up in StaticDatar each time they are asked for.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using LitJson;
using ty;
using UnityEngine;

/// <summary>
/// 存档数据
/// </summary>
public class ProGameData
{
    /// <summary>
    /// 昵称
    /// </summary>
    public string NickName;

    /// <summary>
    /// 当前金币
    /// </summary>
    public int GoldCoins;

    /// <summary>
    /// 当前的皮肤
    /// </summary>
    public int CurSkin;

    /// <summary>
    /// 拥有的皮肤
    /// </summary>
    public List<int> OwnerSkins;
    /// <summary>
    /// Defaults for a newly built profile: 1000 coins, with skin 1001 both selected and owned, so
    /// SetCurSkin(1001) passes its ownership check.
    /// </summary>
    public ProGameData()
    {
        GoldCoins = 1000;
        CurSkin = 1001;
        List<int> list = new List<int>();
        list.Add(1001);
        OwnerSkins = list;
    }
}

public class GlobalData : MonoBehaviour
{
    protected static GlobalData _instance;
    public static GlobalData Instance
    {
        get
        {
            // Lazy lookup: an existing GlobalData in the scene is reused, and a new GameObject
            // named after the type is made only when none exists.
            if (_instance == null)
            {
                _instance = FindObjectOfType<GlobalData>();
                if (_instance == null)
                {
                    GameObject obj = new GameObject();
                    _instance = obj.AddComponent<GlobalData>();
                    obj.name = _instance.GetType().ToString();
                }
            }
            return _instance;
        }
    }

    protected virtual void Awake()
    {
        // Awake overwrites _instance, so the last GlobalData to wake becomes the one returned;
        // DontDestroyOnLoad keeps it through scene loads.
        _instance = this;
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// 存档信息
    /// </summary>
    public ProGameData ProGameData { get; private set; }
    /// <summary>
    /// 金币发生变化注册
    /// </summary>
    private Action<int> OnGoldCoinsChange;
    /// <summary>
    /// 当前游戏模式
    /// </summary>
    public int Mode { get; private set; }



    /// <summary>
    /// 金币发生变化注册
    /// </summary>
    /// <param name="action"></param>
    public void RegisterGoldCoinsChange(Action<int> action)
    {
        // Delegates are combined, so registering the same action twice makes it run twice per
        // change, and each -= removes one copy.
        OnGoldCoinsChange += action;
    }
    /// <summary>
    /// 金币发生变化注销
    /// </summary>
    /// <param name="action"></param>
    public void UnRegisterGoldCoinsChange(Action<int> action)
    {
        OnGoldCoinsChange -= action;
    }
    /// <summary>
    /// 当前选择的关卡
    /// </summary>
    public int CurLevelID = 1001;
   

   /// <summary>
   /// 当前关卡数据
   /// </summary>
    public LevelConfig CurLevelConfig
    {
        get
        {
            return StaticDatar.Get.GetJson<LevelConfig>()[CurLevelID];
        }
    }
    /// <summary>
    /// 当前皮肤
    /// </summary>
    public int CurSkin
    {
        get
        {
            // Reads ProGameData directly, so this throws a NullReferenceException if read before
            // LoadData has run.
            return ProGameData.CurSkin;
        }
    }

    public void LoginInit()
    {
        // The profile must be loaded before the nickname check, because that check reads
        // ProGameData.
        CurLevelID = 1001;
        LoadData();
        if (string.IsNullOrEmpty(ProGameData.NickName)) GetNickName();//没有昵称时获取昵称
    }

    public void GetNickName()
    {
        ProHttpGetName.getMe().GetName();

    }

    public void SetNickName(string nickname)
    {
        ProGameData.NickName = nickname;
        SaveData();
    }


    /// <summary>
    /// 加减金币
    /// </summary>
    /// <param name="gold"></param>
    /// <param name="add"></param>
    public void AddOrSetGoldCoin(int gold,bool add =true)
    {
        // With add=true the value is added, and a negative value subtracts (BuySkin passes
        // -price). With add=false it replaces the total. There is no floor: 100 coins plus -300
        // gives -200. Listeners get the new total before it is saved.
        if (add)
        {
            ProGameData.GoldCoins += gold;
        }
        else
        {
            ProGameData.GoldCoins = gold;
        }
        OnGoldCoinsChange?.Invoke(ProGameData.GoldCoins);
        SaveData();

    }


    /// <summary>
    /// 设置当前皮肤
    /// </summary>
    /// <param name="skinId"></param>
    public void SetCurSkin(int skinId)
    {
        // A skin id that is not owned is ignored with no feedback.
        if (ProGameData.OwnerSkins.Contains(skinId))
        {
            ProGameData.CurSkin = skinId;
            SaveData();
        }
    }
    /// <summary>
    /// 是否拥有该皮肤
    /// </summary>
    /// <param name="skinid"></param>
    /// <returns></returns>
    public bool HasSkin(int skinid)
    {
        return ProGameData.OwnerSkins.Contains(skinid);
    }
    public void BuySkin(int skinId)
    {
        // Linear scan of the skin list. On a match it selects the skin, takes away its price and
        // adds it to the owned list. Callers must check the balance and whether the skin is
        // already owned, because this method checks neither. AddOrSetGoldCoin already saves; the
        // SaveData here also persists the added skin.
        List<SkinConfig> skin = StaticDatar.Get.GetJsonList<SkinConfig>();
        for (int i = 0; i < skin.Count; i++)
        {
            if (skin[i].id == skinId)
            {
                ProGameData.CurSkin = skinId;
                AddOrSetGoldCoin(-skin[i].price);
                ProGameData.OwnerSkins.Add(skinId);
                SaveData();
            }
        }
    }

    public void LoadData()
    {
        // The profile is stored as ProGameData.json in the "本地数据" folder; Mode is loaded right
        // after it.
        ProGameData = DataMgr.getMe().LoadJson<ProGameData>("本地数据", "ProGameData.json");
        LoadMode();
    }
    public void SaveData()
    {
        DataMgr.getMe().SaveJson<ProGameData>("本地数据", ProGameData, "ProGameData.json");
    }

    public SkinConfig GetSkin(int skinid)
    {
        return StaticDatar.Get.GetJson<SkinConfig>()[skinid];
    }
    public void SetFightLevel(int id)
    {
        CurLevelID = id;
    }
    /// <summary>
    /// 是否是该关卡
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public bool IsLevel(int id)
    {
        return CurLevelID == id;
    }



    #region 修改模式
    private void LoadMode()
    {
        // Parses Version.txt from streaming assets as JSON and stores its integer "version" field
        // in Mode.
        JsonData jsondata = JsonMapper.ToObject(IOHelper.LoadJson(Application.streamingAssetsPath + "/JsonData/Version.txt"));
        Mode = (int)jsondata["version"];
    }
   
    #endregion
}
