/*
 * Invokes OnClickUp after EventTrigger's own handlers whenever a pointer is released over this
 * sprite; the required BoxCollider2D is what the pointer raycasts hit.
 */
using UnityEngine;

using UnityEngine.EventSystems;
using UnityEngine.Events;

[RequireComponent(typeof(BoxCollider2D))]
public class SpriteButton : EventTrigger
{
    /// <summary>
    /// 鼠标左键点击事件委托
    /// </summary>
    public UnityEvent OnClickUp;

    public override void OnPointerUp(PointerEventData eventData)
    {
        base.OnPointerUp(eventData);
        OnClickUp?.Invoke();
    }

}
