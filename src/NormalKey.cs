/*
 * Moves a single selected key among the buttons in m_buttonlist in response to directional input,
 * and keeps its highlight in step. Each of up, down, left and right first filters the other
 * buttons to those that are active, interactable and on the requested side. It then keeps only
 * those within 40 degrees of that direction and selects the nearest one. A move calls ExitKey on
 * the old key before EnterKey on the new one. It returns false and changes nothing when no button
 * qualifies. loop shows the Image1 child on the selected key and hides it on the other buttons.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class NormalKey : ProBasekeyState
{
    /// <summary>
    /// Set to the key left behind on each successful move; a failed move leaves it unchanged.
    /// </summary>
    private BasekeyState.NodeInfo previously;//此键移开之前

    /// <summary>
    /// Set to the newly selected key on each successful move, so it matches m_key afterwards.
    /// </summary>
    private BasekeyState.NodeInfo current;   //此键被选择之后

    /// <summary>
    /// Walks the whole list on every call, so only the selected button ends with Image1 active; if
    /// m_key or its node is null, every button's Image1 is hidden.
    /// </summary>
    protected override void loop()
    {
        for (int i = 0; i < m_buttonlist.Count; i++)
        {
            if (m_key != null && m_key.node != null && m_key.node == m_buttonlist[i].node)
            {
                if (m_buttonlist[i] != null)
                {
                    GameObject go = m_key.node.transform.Find("Image1").gameObject;
                    if (go != null)
                    {
                        go.SetActive(true);
                    }
                }
            }
            else
            {
                GameObject go = m_buttonlist[i].node.transform.Find("Image1").gameObject;
                if (go != null)
                {
                    go.SetActive(false);
                }
            }
        }
    }

    protected override bool up()
    {
        //根据角度大小找出符合条件的值。
        Dictionary<float, BasekeyState.NodeInfo> dists = new Dictionary<float, BasekeyState.NodeInfo>();
        for (int i = 0; i < m_buttonlist.Count; i++)
        {
            if (m_buttonlist[i] != m_key && m_buttonlist[i].node.IsActive() &&
                (m_key.node.transform.position.y <= m_buttonlist[i].node.transform.position.y)
                && m_buttonlist[i].node.GetComponent<Selectable>().interactable)
            {
                // The offset points from the candidate back to the current key, so a button
                // straight above gives 180 degrees against Vector2.up; the Vector2 conversion
                // drops z.
                float angle = Vector2.Angle(m_key.node.transform.position - m_buttonlist[i].node.transform.position, Vector2.up);
                // Keeps candidates within 40 degrees of straight up. Example with the current key
                // at (0,0): a button at (10,100) gives about 174 and is kept, while one at
                // (100,50) gives about 117 and is skipped.
                if (angle > 140 && angle <= 180)
                {
                    float dist = Vector2.Distance(m_buttonlist[i].node.transform.position, m_key.node.transform.position);
                    // Distance is the dictionary key, so among buttons at exactly equal distance
                    // the first in list order is kept and the rest are dropped.
                    if (!dists.ContainsKey(dist))
                    {
                        dists.Add(dist, m_buttonlist[i]);
                    }
                }
            }
        }
        //如果dists内为空，说明已经没有可滑动的方向了，返回false
        if (dists.Count <= 0)
            return false;
        // The old key is recorded and told to exit before m_key is replaced.
        previously = m_key;
        m_key.ExitKey(m_key.node);
        // Seeds the minimum with any entry, and the loop then keeps the smallest distance, so the
        // dictionary's enumeration order does not change the result.
        float num = dists.Keys.First();
        m_key = dists[num];

        foreach (var key in dists.Keys)
        {
            if (num > key)
            {
                num = key;
                m_key = dists[key];
            }
        }
        current = m_key;
        m_key.EnterKey(m_key.node);
        return true;
    }

    protected override bool down()
    {
        //根据角度大小找出符合条件的值。
        Dictionary<float, BasekeyState.NodeInfo> dists = new Dictionary<float, BasekeyState.NodeInfo>();//距离数值和对应的值
        for (int i = 0; i < m_buttonlist.Count; i++)
        {
            if (m_buttonlist[i] != m_key && m_buttonlist[i].node.IsActive() &&
                (m_key.node.transform.position.y >= m_buttonlist[i].node.transform.position.y)
                && m_buttonlist[i].node.GetComponent<Selectable>().interactable)
            {
                // Mirror of up: a button straight below makes the offset point upward, giving 180
                // against Vector2.down, and only angles above 140 pass.
                float angle = Vector2.Angle(m_key.node.transform.position - m_buttonlist[i].node.transform.position, Vector2.down);
                if (angle > 140 && angle <= 180)
                {
                    // From here on the same rules as up apply: the first button wins equal
                    // distances and the nearest wins overall.
                    float dist = Vector2.Distance(m_buttonlist[i].node.transform.position, m_key.node.transform.position);
                    if (!dists.ContainsKey(dist))
                    {
                        dists.Add(dist, m_buttonlist[i]);
                    }
                }
            }
        }
        //如果dists内为空，说明已经没有可滑动的方向了，返回false
        if (dists.Count <= 0)
            return false;
        previously = m_key;
        m_key.ExitKey(m_key.node);
        float num = dists.Keys.First();
        m_key = dists[num];

        foreach (var key in dists.Keys)
        {
            if (num > key)
            {
                num = key;
                m_key = dists[key];
            }
        }
        current = m_key;
        m_key.EnterKey(m_key.node);
        return true;
    }

    protected override bool left()
    {
        //根据角度大小找出符合条件的值。
        Dictionary<float, BasekeyState.NodeInfo> dists = new Dictionary<float, BasekeyState.NodeInfo>();
        for (int i = 0; i < m_buttonlist.Count; i++)
        {
            if (m_buttonlist[i] != m_key && m_buttonlist[i].node.IsActive() &&
                (m_key.node.transform.position.x >= m_buttonlist[i].node.transform.position.x)
                && m_buttonlist[i].node.GetComponent<Selectable>().interactable)
            {
                // A button straight to the left gives 180 against Vector2.left; the x filter above
                // already excludes buttons to the right of the current key.
                float angle = Vector2.Angle(m_key.node.transform.position - m_buttonlist[i].node.transform.position, Vector2.left);
                if (angle > 140 && angle <= 180)
                {
                    float dist = Vector2.Distance(m_buttonlist[i].node.transform.position, m_key.node.transform.position);
                    if (!dists.ContainsKey(dist))
                    {
                        dists.Add(dist, m_buttonlist[i]);
                    }
                }
            }
        }
        //如果dists内为空，说明已经没有可滑动的方向了，返回false
        if (dists.Count <= 0)
            return false;
        previously = m_key;
        m_key.ExitKey(m_key.node);
        float num = dists.Keys.First();
        m_key = dists[num];

        foreach (var key in dists.Keys)
        {
            if (num > key)
            {
                num = key;
                m_key = dists[key];
            }
        }
        current = m_key;
        m_key.EnterKey(m_key.node);
        return true;
    }

    protected override bool right()
    {
        //根据角度大小找出符合条件的值。
        Dictionary<float, BasekeyState.NodeInfo> dists = new Dictionary<float, BasekeyState.NodeInfo>();
        for (int i = 0; i < m_buttonlist.Count; i++)
        {
            if (m_buttonlist[i] != m_key && m_buttonlist[i].node.IsActive() &&
                (m_key.node.transform.position.x <= m_buttonlist[i].node.transform.position.x)
                && m_buttonlist[i].node.GetComponent<Selectable>().interactable)
            {
                // Mirror of left, measured against Vector2.right, for buttons at or to the right
                // of the current x.
                float angle = Vector2.Angle(m_key.node.transform.position - m_buttonlist[i].node.transform.position, Vector2.right);
                if (angle > 140 && angle <= 180)
                {
                    float dist = Vector2.Distance(m_buttonlist[i].node.transform.position, m_key.node.transform.position);
                    if (!dists.ContainsKey(dist))
                    {
                        dists.Add(dist, m_buttonlist[i]);
                    }
                }
            }
        }
        //如果dists内为空，说明已经没有可滑动的方向了，返回false
        if (dists.Count <= 0)
            return false;
        previously = m_key;
        m_key.ExitKey(m_key.node);
        float num = dists.Keys.First();
        m_key = dists[num];

        foreach (var key in dists.Keys)
        {
            if (num > key)
            {
                num = key;
                m_key = dists[key];
            }
        }
        current = m_key;
        m_key.EnterKey(m_key.node);
        return true;
    }
}
