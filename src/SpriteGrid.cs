using ty;
using UnityEngine;

/// <summary>
/// 制作对象容器
/// </summary>
public class SpriteGrid : MonoBehaviour
{
}
