using System;
using UnityEngine;

/// <summary>
/// 一个检测框的大小和偏移，EnterKeyRequest 按朝向把它设到 BoxCollider2D 上
/// </summary>
[Serializable]
public class BoxColliderSet
{
    public Vector2 size;
    public Vector2 offset;
}
