/*
 * Opens and closes panels by name. ShowOrHide asks uiMgr for an open instance through getMe. When
 * opening, it loads the prefab from Resources, instantiates it under the parent (Canvas by
 * default), names it and registers it with uiMgr. When closing, it lets onExit veto, and only then
 * unregisters and destroys the panel. Because the name given at opening is the lookup key, getMe
 * finds only panels opened through ShowOrHide.
 */
using UnityEngine;

/// <summary>
/// 界面基类：界面预制体在 Prefabs/UI/界面名，打开时生成在 "Canvas" 下，由 uiMgr 记录打开顺序
/// </summary>
public class BaseUI : MonoBehaviour
{
    /// <summary>
    /// 界面名
    /// </summary>
    public string uiname;
    /// <summary>
    /// 此界面在最上层时禁止玩家按键（战斗界面自己设为 false）
    /// </summary>
    public bool DisableKeys = true;

    /// <summary>
    /// 打开或关闭界面
    /// </summary>
    /// <param name="uiname">界面名</param>
    /// <param name="flag">true 打开，false 关闭</param>
    /// <param name="parent">父节点，null 为 Canvas</param>
    /// <param name="reopen">已打开时关掉重开（结算界面每次都要用新数据走 Start）</param>
    /// <returns>打开的界面，关闭时为 null</returns>
    public static BaseUI ShowOrHide(string uiname, bool flag, Transform parent = null, bool reopen = false)
    {
        BaseUI ui = getMe(uiname);
        if (!flag)
        {
            // Closing a panel that is not open simply returns null.
            if (ui != null && ui.onExit())
            {
                // The panel is removed from uiMgr before it is destroyed, so later lookups stop
                // returning it.
                Singleton<uiMgr>.Instance.Remove(ui);
                Destroy(ui.gameObject);
            }
            return null;
        }
        if (ui != null)
        {
            if (!reopen)
            {
                // Without reopen, an already-open panel is returned as it is, and Start does not
                // run again.
                return ui;
            }
            // Reopening closes the old instance first, so the new one is freshly instantiated and
            // its Start runs again.
            ShowOrHide(uiname, false);
        }
        GameObject prefab = Resources.Load<GameObject>("Prefabs/UI/" + uiname);
        if (prefab == null)
        {
            Debug.LogError("未找到界面预制体：" + uiname);
            return null;
        }
        if (parent == null)
        {
            // GameObject.Find only returns an active object named Canvas.
            parent = GameObject.Find("Canvas").transform;
        }
        GameObject go = Instantiate(prefab, parent);
        // Renaming drops Unity's "(Clone)" suffix, so the object's name matches the panel name.
        go.name = uiname;
        ui = go.GetComponent<BaseUI>();
        ui.uiname = uiname;
        Singleton<uiMgr>.Instance.Add(ui);
        return ui;
    }

    /// <summary>
    /// 打开着的界面，没打开为 null
    /// </summary>
    public static BaseUI getMe(string uiname)
    {
        return Singleton<uiMgr>.Instance.Find(uiname);
    }

    public virtual void Start()
    {
    }

    public virtual void OnDestroy()
    {
    }

    /// <summary>
    /// 进入界面
    /// </summary>
    public virtual void onEnter()
    {
    }

    /// <summary>
    /// 退出界面，返回 false 则不关闭
    /// </summary>
    public virtual bool onExit()
    {
        // By default, every panel allows itself to be closed.
        return true;
    }

    #region 按键导航
    public virtual void onBack()
    {
    }

    public virtual void Up()
    {
    }

    public virtual void Down()
    {
    }

    public virtual void Left()
    {
    }

    public virtual void Right()
    {
    }

    public virtual void Ok()
    {
    }
    #endregion
}
