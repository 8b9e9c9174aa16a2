/*
 * Tallies network traffic per type string for debugging. setdata divides each length by 1000 and
 * adds it both to a running total and to that type's entry. loop_count logs every entry when the
 * total passes 0.5, then resets both, so the figures only cover calls since the previous
 * loop_count. getMe lazily creates one shared instance, and turning m_debug off makes setdata and
 * loop_count do nothing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 网络流量分析
/// </summary>
class netAnalysis
{

    private static netAnalysis g_me;

    private string fullPath;
    private Dictionary<string, double> m_liuliang = new Dictionary<string, double>();
   public bool m_debug = true;
    public static netAnalysis getMe()
    {
        if (g_me == null)
        {
            g_me = new netAnalysis();
        }
        return g_me;
    }
    float mzongliu;//liu liang
    public void setdata(string type, float len) {
        if (!m_debug) return;
        len /= 1000;
        mzongliu += len;
        // getdata inserts a zero entry for a type it has not seen, so the first sum starts from 0.
        double tmp = getdata(type) + len;
        AddOrReplace(m_liuliang,type, tmp);

    }

  public  System.Collections.Generic.IDictionary<Tkey, Tvalue> AddOrReplace<Tkey, Tvalue>(System.Collections.Generic.IDictionary<Tkey, Tvalue> dic, Tkey key, Tvalue value)
    {
        if (!dic.ContainsKey(key))
            dic.Add(key, value);
        else
            dic[key] = value;
        return dic;
    }
    public double getdata(string type) {
        double tmp = 0;
        if (!m_liuliang.TryGetValue(type, out tmp))
        {
            m_liuliang.Add(type, 0);
            tmp = 0;
        }
        
        return tmp;
    }
    public void loop_count()
    {
        if (!m_debug) return;
        // Example: setdata("a",300) then setdata("b",300) gives 0.3+0.3 = 0.6, which passes 0.5
        // and logs both entries; a single 300 would not.
        if (mzongliu > 0.5f)
        {
            logMgr.log("包太大 mzongliu : "+mzongliu);
            logMgr.log("m_liuliang.Count : "+ m_liuliang.Count);
            pritf(); 
        }
        // This clear runs after the check whether or not anything was logged, so unlogged counts
        // are discarded too.
        m_liuliang.Clear();
        mzongliu = 0;
    }
    public void pritf() {
        
        foreach (string type in m_liuliang.Keys)
        {
            logMgr.log("type:" + type + "liuliang:" + m_liuliang[type]);
        }

    }


}
