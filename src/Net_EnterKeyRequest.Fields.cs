/*
 * Adds to Net_EnterKeyRequest a facing direction, one detection box for facing up or down and
 * another for facing left or right, and a private set of nine ray origins: the corners, edge
 * midpoints and centre of the box.
 */
using UnityEngine;

public partial class Net_EnterKeyRequest
{
    /// <summary>
    /// The facing starts as Vector2.down, (0, -1), so the character faces down before it first
    /// moves.
    /// </summary>
    public Vector2 orientation = Vector2.down; //朝向

    [Header("上下朝向的检测框")]
    public BoxColliderSet Forward = new BoxColliderSet();
    [Header("左右朝向的检测框")]
    public BoxColliderSet Side = new BoxColliderSet();

    private RaycastOrigins raycastOrigins;

    /// <summary>
    /// 检测框四角、四边中点和中心，射线从这里发出
    /// </summary>
    private struct RaycastOrigins
    {
        public Vector2 upLeft;
        public Vector2 upCenter;
        public Vector2 upRight;
        public Vector2 middleLeft;
        public Vector2 middleCenter;
        public Vector2 middleRight;
        public Vector2 downLeft;
        public Vector2 downCenter;
        public Vector2 downRight;
    }
}
