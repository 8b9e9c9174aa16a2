/*
 * Keeps one baseState per StateType and tracks which one is current, forwarding each update call
 * to it. States must be registered with addState before changeState or changeState_Ex can select
 * them. A switch asks the current state through ExternalEvent and the target through
 * InternalEvent, and the current pointer moves only when the target accepts. init, shutdown and
 * initState have empty bodies.
 */
using System.Collections.Generic;
using UnityEngine;
//接受者状态
public class baseStateMgr
{
    /// <summary>
    /// Registered states keyed by their e_Type.
    /// </summary>
    private Dictionary<StateType, baseState> m_Ai_map_1 = new Dictionary<StateType, baseState>();
    private baseState m_cur_RoleAiState = null; //主角_当前状态
    public basePlayer _player;
    /// <初始化>
    /// 初始化
    /// </初始化>
    public void init()
    {
    }

    /// <停止>
    /// 关闭
    /// </停止>
    public void shutdown()
    {

    }
    public bool update()
    {
        if (m_cur_RoleAiState != null)
        {
            // The state's bool result is discarded, so this always returns true.
            m_cur_RoleAiState.update();
        }
        return true;
    }

    //初始化动作
    public void initState()
    {

    }
    //添加状态
    public void addState(baseState data)
    {
        if (data == null)
        {
            return;
        }
        // Dictionary.Add throws if a state with the same e_Type is already registered.
        m_Ai_map_1.Add(data.e_Type, data);
    }
    public baseState getState(StateType type)
    {
        baseState ret;
        // ret stays null when the type was never added.
        m_Ai_map_1.TryGetValue(type, out ret);
        return ret;
    }
    public bool changeState_Ex(StateType key, string data)
    {
        if (m_cur_RoleAiState != null)
        {
            // The current state is told about the request, but unlike in changeState its answer is
            // ignored.
            m_cur_RoleAiState.ExternalEvent(key, data);
        }
        baseState out_v;
        m_Ai_map_1.TryGetValue(key, out out_v);
        // An unregistered key counts as success and leaves the current state unchanged.
        if(out_v == null)return true;
        //当前技能状态发生行为
        if (out_v.InternalEvent(key, data))
        {
            m_cur_RoleAiState = out_v;
            return true;
        }
        // Also true when the target refused, so callers cannot tell whether the switch happened.
        return true;
    }
    /// <行为>
    /// 发生行为
    /// </行为>
    /// <param name="in_data">参数</param>
    public bool changeState(StateType key,string in_data)
    {
        //获取状态
        baseState out_v;
        m_Ai_map_1.TryGetValue(key, out out_v);
        if (out_v == null)
        {
            logMgr.log("  changeState!  没有這个状态:"+key);
            return false;
        }
        //let在之前的状态中ES 有可能不许执行后续行为
        if (m_cur_RoleAiState != null && !m_cur_RoleAiState.ExternalEvent(key, in_data))
        {
            // The current state vetoed the request; nothing changes.
            return false;
        }
        //现在离开状态IS
        if (!out_v.InternalEvent())
        {
            logMgr.log("changeState!");
            return false;
        }
        //开始IS状态 失败就让其进入之前的状态
        if (out_v.InternalEvent(key, in_data))
        {
            m_cur_RoleAiState = out_v;
        }
        else
        {
            // On refusal the previous state gets InternalEvent again with the same key and data
            // and stays current.
            if (m_cur_RoleAiState != null)
            {
                m_cur_RoleAiState.InternalEvent(key, in_data);
            }
            return false;
        }
        return true;

    }
    public StateType getCurStateType()
    {
        // Before any successful switch there is no current state, so e_none is reported.
        if (m_cur_RoleAiState == null) return StateType.e_none;
        return m_cur_RoleAiState.e_Type;
    }
}
