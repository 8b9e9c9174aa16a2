/*
 * Holds the key-navigation state for one panel. init stores the owning BaseUI, m_buttonlist lists
 * the NodeInfo entries and m_key is the one in focus. Here every direction hook returns false and
 * loop and OnKeyUP do nothing, so subclasses supply the behaviour.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 界面按键导航基类：m_buttonlist 里的按钮由方向键切换焦点 m_key，回车执行其回调
/// </summary>
public class BasekeyState
{
    /// <summary>
    /// 一个可导航的按钮
    /// </summary>
    public class NodeInfo
    {
        public Selectable node;
        /// <summary>
        /// There are two callback slots, one taking no argument and one receiving the node's
        /// Selectable.
        /// </summary>
        public Action func;
        public Action<Selectable> func1;

        /// <summary>
        /// 获得焦点
        /// </summary>
        public virtual void EnterKey(Selectable node)
        {
        }

        /// <summary>
        /// 失去焦点
        /// </summary>
        public virtual void ExitKey(Selectable node)
        {
        }
    }

    public BaseUI m_gameobject;
    public NodeInfo m_key;
    public List<NodeInfo> m_buttonlist = new List<NodeInfo>();
    public bool buttonAudio;
    public bool m_move;

    public virtual void init(BaseUI gameObject)
    {
        m_gameobject = gameObject;
    }

    public virtual void OnKeyUP(KeyCode _KeyCode)
    {
    }

    protected virtual void loop()
    {
    }

    /// <summary>
    /// All four direction hooks answer false unless a subclass overrides them.
    /// </summary>
    protected virtual bool up()
    {
        return false;
    }

    protected virtual bool down()
    {
        return false;
    }

    protected virtual bool left()
    {
        return false;
    }

    protected virtual bool right()
    {
        return false;
    }
}
