/*
 * Handles key presses for UI navigation with sounds added on top of the base key state. Escape
 * calls the UI object's back handler. Each arrow key plays a click when sounds are on, sets
 * m_move, and is passed to the UI object and then to the base direction method. Return confirms:
 * the switch sound plays whenever a focused key exists, but its callbacks run only if its node is
 * active, enabled and interactable.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
/// <summary>
/// 按键音效
/// </summary>
public class ProBasekeyState : BasekeyState
{
    public override void init(BaseUI gameObject)
    {
        base.init(gameObject);
        // Turns on the button sounds that every arrow and Return branch checks.
        buttonAudio = true;
    }
    /// <summary>
    /// 按键按下放开
    /// </summary>
    /// <param name="_KeyCode"></param>
    public override void OnKeyUP(KeyCode _KeyCode)
    {
        if (_KeyCode == KeyCode.Escape)
        {
            m_gameobject.onBack();
        }
        else if (_KeyCode == KeyCode.UpArrow)
        {
            //播放音效
            if (buttonAudio)
            {
                Singleton<AudioManager>.Instance.Play(ProConst.Audio_ButtonAudio, false, "effect");
            }
            m_move = true;
            m_gameobject.Up();
            up();
        }
        else if (_KeyCode == KeyCode.DownArrow)
        {
            //播放音效
            if (buttonAudio)
            {
                Singleton<AudioManager>.Instance.Play(ProConst.Audio_ButtonAudio, false, "effect");
            }
            m_move = true;
            m_gameobject.Down();
            down();

        }
        else if (_KeyCode == KeyCode.LeftArrow)
        {
            // In this branch m_move is set before the sound plays, while the other arrow keys set
            // it afterwards; the outcome is the same.
            m_move = true;
            //播放音效
            if (buttonAudio)
            {
                Singleton<AudioManager>.Instance.Play(ProConst.Audio_ButtonAudio, false, "effect");
            }
            m_gameobject.Left();
            left();
        }
        else if (_KeyCode == KeyCode.RightArrow)
        {
            //播放音效
            if (buttonAudio)
            {
                Singleton<AudioManager>.Instance.Play(ProConst.Audio_ButtonAudio, false, "effect");
            }
            m_move = true;
            m_gameobject.Right();
            right();
        }
        else if (KeyCode.Return == _KeyCode)
        {
            // Ok is sent to the UI object even when no key is focused.
            m_gameobject.Ok();
            if (m_key != null)
            {
                //播放音效
                if (buttonAudio)
                {
                    Singleton<AudioManager>.Instance.Play(ProConst.Audio_ButtonChangeAudio, false, "effect");
                }
                // When both callbacks are set, both run: func first, then func1 with the node.
                if (m_key.node.IsActive() == true && m_key.node.enabled == true && m_key.node.IsInteractable() == true)
                {
                    if (m_key.func != null)
                    {
                        m_key.func();
                    }

                    if (m_key.func1 != null)
                    {
                        m_key.func1(m_key.node);
                    }

                }


            }
        }
    }
}
