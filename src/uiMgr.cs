/*
 * Keeps open interfaces in the order they were opened, so the last entry is the top one. Find and
 * getTopUi first prune entries equal to null. Add accepts duplicates, Remove drops only the first
 * match, and Find returns the oldest match.
 */
using System.Collections.Generic;

/// <summary>
/// 界面管理：按打开顺序记录打开着的界面
/// </summary>
public class uiMgr : Singleton<uiMgr>
{
    private List<BaseUI> m_uiList = new List<BaseUI>();

    public void Add(BaseUI ui)
    {
        m_uiList.Add(ui);
    }

    public void Remove(BaseUI ui)
    {
        m_uiList.Remove(ui);
    }

    /// <summary>
    /// 按界面名找打开着的界面（已销毁的不算）
    /// </summary>
    public BaseUI Find(string uiname)
    {
        m_uiList.RemoveAll(ui => ui == null);
        return m_uiList.Find(ui => ui.uiname == uiname);
    }

    /// <summary>
    /// 最上层界面：最后打开且还开着的，没有为 null
    /// </summary>
    public BaseUI getTopUi()
    {
        m_uiList.RemoveAll(ui => ui == null);
        return m_uiList.Count > 0 ? m_uiList[m_uiList.Count - 1] : null;
    }
}
