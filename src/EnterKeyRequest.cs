/*
 * Each frame, casts five fans of short 2D rays from the edges of a child box collider, aimed by
 * the facing in orientation, and keeps the first hit of each fan. Request later turns one of those
 * hits into an interaction by calling Respond on the hit object's BaseRespond. Update resizes the
 * box through SetBox only when the facing changes. It then rebuilds the ray origins from the box
 * bounds, clears the five stored hits and recasts, so Request always sees the hits of the most
 * recent Update. Three forward fans cover the front centre and both front corners, and two side
 * fans look to the player's own left and right.
 */
using DG.Tweening;
using UnityEngine;

public partial class EnterKeyRequest : MonoBehaviour
{
    #region 
    /// <summary>
    /// Each group sets how many parallel rays one fan casts, their spacing in world units, and the
    /// debug colour passed to DrawRay.
    /// </summary>
    [Range(1, 5), Header("前方中间")]
    public int forwardCenterRayNum = 3;
    [Range(0f, 1f)]
    public float forwardCenterRayInterval = 0.15f;
    /// <summary>
    /// A Multi value scales the spacing only when its fan runs along the top or bottom edge of the
    /// box; fans running along a vertical edge use the interval unscaled.
    /// </summary>
    [Range(0.01f, 3f)]
    public float forwardCenterRayMulti = 1f;
    [ColorUsage(true)]
    public Color forwardCenterColor;
    [Range(1, 5), Header("前方左边")]
    public int forwardLeftRayNum = 3;
    [Range(0f, 1f)]
    public float forwardLeftRayInterval = 0.15f;
    [Range(0.01f, 3f)]
    public float forwardLeftRayMulti = 1f;
    [ColorUsage(true)]
    public Color forwardLeftColor;
    [Range(1, 5), Header("前方右边")]
    public int forwardRightRayNum = 3;
    [Range(0f, 1f)]
    public float forwardRightRayInterval = 0.15f;
    [Range(0.01f, 3f)]
    public float forwardRightRayMulti = 1f;
    [ColorUsage(true)]
    public Color forwardRightColor;
    [Range(1, 5), Header("左侧")]
    public int leftRayNum = 3;
    [Range(0f, 1f)]
    public float leftRayInterval = 0.15f;
    [Range(0.01f, 3f)]
    public float leftRayMulti = 1f;
    [ColorUsage(true)]
    public Color leftCenterColor;
    [Range(1, 5), Header("右侧")]
    public int rightRayNum = 3;
    [Range(0f, 1f)]
    public float rightRayInterval = 0.15f;
    [Range(0.01f, 3f)]
    public float rightRayMulti = 1f;
    [ColorUsage(true)]
    public Color rightCenterColor;


    /// <summary>
    /// Used both as the tested ray length and as the length of the drawn debug line, so the two
    /// match.
    /// </summary>
    [Header("射线长度")]
    public float rayDistance = 0.3f;
    private BoxCollider2D boxCollider;

    /// <summary>
    /// Awake replaces this with the Default layer, so a value set in the inspector does not reach
    /// the raycasts.
    /// </summary>
    [Header("能检测到的层")]
    public LayerMask platformMask = 0;
    public LayerMask triggerMask = 0;

    /// <summary>
    /// Each hit field is reset to a default RaycastHit2D every Update; a default hit converts to
    /// false, which is how Request tells an empty fan from a fan that hit something.
    /// </summary>
    private RaycastHit2D _forwardRaycastHitsThisFrame_Center;//只保存碰撞到的碰撞体头一个
    private RaycastHit2D _forwardRaycastHitsThisFrame_Left;//只保存碰撞到的碰撞体头一个
    private RaycastHit2D _forwardRaycastHitsThisFrame_Right;//只保存碰撞到的碰撞体头一个
    private RaycastHit2D _leftRaycastHitsThisFrame_Center;//只保存碰撞到的碰撞体头一个
    private RaycastHit2D _rightRaycastHitsThisFrame_Center;//只保存碰撞到的碰撞体头一个

    private PlayerEntity player;
    #endregion

    /// <summary>
    /// Starts as down, matching both orientation's default and the Forward box applied in Awake, so
    /// SetBox() leaves the box alone until the facing first differs from down.
    /// </summary>
    private Vector2 lastDir = Vector2.down;
    public Vector2 orientation = Vector2.down; //朝向
    private void Awake()
    {
        platformMask = LayerMask.GetMask("Default");
        player = GetComponent<PlayerEntity>();
        // transform.Find returns null when no child named EnterKeyBox exists, and this line then
        // throws.
        boxCollider = transform.Find("EnterKeyBox").GetComponent<BoxCollider2D>();
        // The box shape is set before the origins are computed because the origins are taken from
        // the box's bounds.
        SetBox(Forward);
        CalculateRayOrigins();
    }
    #region 按下回车
    /// <summary>
    /// 检查前方，如果可以交互，就交互
    /// </summary>
    /// <param name="entityid"></param>
    /// <returns> 是否交互成功</returns>
    public bool Request(int entityid)
    {
        // The priority order is fixed. A centre forward hit wins first. If both forward corner
        // fans hit, the one whose collider centre is closer to the box centre is taken, with ties
        // going left, so 0.4 against 0.6 picks left. After that comes a single corner hit, then
        // the left side fan, then the right. Only the chosen hit is checked for a BaseRespond, so
        // a lower-priority hit is never tried even when the chosen one has none.
        RaycastHit2D raycastHit = new RaycastHit2D();
        if (_forwardRaycastHitsThisFrame_Center)//回车映射射线中间碰撞到一个
        {
            raycastHit = _forwardRaycastHitsThisFrame_Center;
        }
        else if (_forwardRaycastHitsThisFrame_Left && _forwardRaycastHitsThisFrame_Right)
        {
            var leftDis = Vector3.Distance(_forwardRaycastHitsThisFrame_Left.collider.bounds.center, boxCollider.bounds.center);
            var rightDis = Vector3.Distance(_forwardRaycastHitsThisFrame_Right.collider.bounds.center, boxCollider.bounds.center);
            raycastHit = leftDis <= rightDis ? _forwardRaycastHitsThisFrame_Left : _forwardRaycastHitsThisFrame_Right;
        }
        else if (_forwardRaycastHitsThisFrame_Left)
        {
            raycastHit = _forwardRaycastHitsThisFrame_Left;
        }
        else if (_forwardRaycastHitsThisFrame_Right)
        {
            raycastHit = _forwardRaycastHitsThisFrame_Right;
        }
        else if (_leftRaycastHitsThisFrame_Center)//左侧碰撞
        {
            raycastHit = _leftRaycastHitsThisFrame_Center;
        }
        else if (_rightRaycastHitsThisFrame_Center)
        {
            raycastHit = _rightRaycastHitsThisFrame_Center;
        }


        // If no fan hit, raycastHit is still the default value, converts to false, and the method
        // returns false.
        if (raycastHit)
        {
            // GetComponent looks only on the hit collider's own GameObject.
            BaseRespond script = raycastHit.collider.GetComponent<BaseRespond>();
            if (script)
            {
                // Success here means a BaseRespond was found and Respond was called with the
                // caller's entity id.
                script.Respond(entityid);
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// The order of steps matters. The box is resized first, then the origins are rebuilt from its
    /// bounds. The previous frame's hits are cleared so that a collider now out of range is not
    /// reused, and only then are the fans recast.
    /// </summary>
    private void Update()
    {
        //在 Update 中绘制射线
        SetBox();
        CalculateRayOrigins();
        _forwardRaycastHitsThisFrame_Center = new RaycastHit2D();
        _forwardRaycastHitsThisFrame_Left = new RaycastHit2D();
        _forwardRaycastHitsThisFrame_Right = new RaycastHit2D();
        _leftRaycastHitsThisFrame_Center = new RaycastHit2D();
        _rightRaycastHitsThisFrame_Center = new RaycastHit2D();

        ForwardRayCenter();
        ForwardRayLeft();
        ForwardRayRight();
        LeftRayCenter();
        RightRayCenter();
    }
    #region 射线检测
    /// <summary>
    /// This fan is centred on the forward edge's midpoint. For example, with 3 rays, interval 0.15
    /// and multi 1 while facing up, rayInterval is 0.3. The first ray then starts 0.15 left of
    /// upCenter and the step is 0.15, giving rays at -0.15, 0 and +0.15. The loop stops at the
    /// first hit, so the lowest-index ray that hits is the one kept.
    /// </summary>
    private void ForwardRayCenter()//玩家前方检测  中间
    {
        var start = Vector2.zero;
        var rayInterval = forwardCenterRayInterval * (forwardCenterRayNum - 1);
        Vector2 step = Vector2.zero;
        Vector2 dir;

        if (orientation == Vector2.up)
        {
            rayInterval *= forwardCenterRayMulti;
            start = raycastOrigins.upCenter;
            float xposi = start.x - rayInterval / 2;
            start = new Vector2(xposi, start.y);
            step = new Vector2(forwardCenterRayInterval * forwardCenterRayMulti, 0);
        }
        else if (orientation == Vector2.right)
        {
            start = raycastOrigins.middleRight;
            float yposi = start.y - rayInterval / 2;
            start = new Vector2(start.x, yposi);
            step = new Vector2(0, forwardCenterRayInterval);
        }
        else if (orientation == Vector2.left)
        {
            start = raycastOrigins.middleLeft;
            float yposi = start.y - rayInterval / 2;
            start = new Vector2(start.x, yposi);
            step = new Vector2(0, forwardCenterRayInterval);
        }
        else
        {
            // Any orientation that is not exactly up, right or left, including non-cardinal
            // vectors, is handled as down.
            rayInterval *= forwardCenterRayMulti;
            start = raycastOrigins.downCenter;
            float xposi = start.x - rayInterval / 2;
            start = new Vector2(xposi, start.y);
            step = new Vector2(forwardCenterRayInterval * forwardCenterRayMulti, 0);
        }
        // dir has length rayDistance for the drawn line; Raycast is also given rayDistance as its
        // maximum distance.
        dir = orientation * rayDistance;
        for (int i = 0; i < forwardCenterRayNum; i++)
        {
            DrawRay(start + i * step, dir, forwardCenterColor);
            RaycastHit2D result = Physics2D.Raycast(start + i * step, dir, rayDistance, platformMask);
            if (result)
            {
                _forwardRaycastHitsThisFrame_Center = result;
                break;
            }
        }
    }
    /// <summary>
    /// This fan starts at the front corner on the player's own left and steps inward along the
    /// front edge. Facing up it starts at upLeft and steps right; facing right, at upRight stepping
    /// down; facing left, at downLeft stepping up; facing down, at downRight stepping left. With 3
    /// rays at 0.15, the rays sit 0, 0.15 and 0.30 from the corner, so on a narrow box they can
    /// overlap the centre fan.
    /// </summary>
    private void ForwardRayLeft()//玩家前方检测  左侧
    {
        var start = Vector2.zero;
        var rayInterval = forwardLeftRayInterval * (forwardLeftRayNum - 1);
        Vector2 step = Vector2.zero;

        if (orientation == Vector2.up)
        {
            rayInterval *= forwardLeftRayMulti;
            start = raycastOrigins.upLeft;
            step = new Vector2(forwardLeftRayInterval * forwardLeftRayMulti, 0);
        }
        else if (orientation == Vector2.right)
        {
            start = raycastOrigins.upRight;
            step = new Vector2(0, -1 * forwardLeftRayInterval);
        }
        else if (orientation == Vector2.left)
        {
            start = raycastOrigins.downLeft;
            step = new Vector2(0, forwardLeftRayInterval);
        }
        else
        {
            rayInterval *= forwardCenterRayMulti;
            start = raycastOrigins.downRight;
            step = new Vector2(-1 * forwardLeftRayInterval * forwardLeftRayMulti, 0);
        }
        var dir = orientation * rayDistance;
        for (int i = 0; i < forwardLeftRayNum; i++)
        {
            DrawRay(start + i * step, dir, forwardLeftColor);
            RaycastHit2D result = Physics2D.Raycast(start + i * step, dir, rayDistance, platformMask);
            if (result)
            {
                _forwardRaycastHitsThisFrame_Left = result;
                break;
            }
        }
    }
    /// <summary>
    /// Mirrors ForwardRayLeft from the player's right-hand front corner. Facing up it starts at
    /// upRight stepping left; right, at downRight stepping up; left, at upLeft stepping down; down,
    /// at downLeft stepping right.
    /// </summary>
    private void ForwardRayRight()//玩家前方检测  右侧
    {
        var start = Vector2.zero;
        var rayInterval = forwardRightRayInterval * (forwardRightRayNum - 1);
        Vector2 step = Vector2.zero;

        if (orientation == Vector2.up)
        {
            rayInterval *= forwardCenterRayMulti;
            start = raycastOrigins.upRight;
            step = new Vector2(-1 * forwardRightRayInterval * forwardRightRayMulti, 0);
        }
        else if (orientation == Vector2.right)
        {
            start = raycastOrigins.downRight;
            step = new Vector2(0, forwardRightRayInterval);
        }
        else if (orientation == Vector2.left)
        {
            start = raycastOrigins.upLeft;
            step = new Vector2(0, -1 * forwardRightRayInterval);
        }
        else
        {
            rayInterval *= forwardRightRayMulti;
            start = raycastOrigins.downLeft;
            step = new Vector2(forwardRightRayInterval * forwardRightRayMulti, 0);
        }
        var dir = orientation * rayDistance;
        for (int i = 0; i < forwardRightRayNum; i++)
        {
            DrawRay(start + i * step, dir, forwardRightColor);
            RaycastHit2D result = Physics2D.Raycast(start + i * step, dir, rayDistance, platformMask);
            if (result)
            {
                _forwardRaycastHitsThisFrame_Right = result;
                break;
            }
        }
    }
    /// <summary>
    /// Casts toward the player's own left rather than the screen's left: facing up casts left,
    /// right casts up, left casts down and down casts right. The fan is centred on the midpoint of
    /// that side of the box and spaced the same way as ForwardRayCenter.
    /// </summary>
    private void LeftRayCenter()//左侧检测
    {
        var start = Vector2.zero;
        var rayInterval = leftRayInterval * (leftRayNum - 1);
        Vector2 step = Vector2.zero;
        Vector2 dir;

        if (orientation == Vector2.up)
        {
            dir = Vector2.left;
            start = raycastOrigins.middleLeft;
            float yposi = start.y - rayInterval / 2;
            start = new Vector2(start.x, yposi);
            step = new Vector2(0, leftRayInterval);
        }
        else if (orientation == Vector2.right)
        {
            dir = Vector2.up;
            rayInterval *= leftRayMulti;
            start = raycastOrigins.upCenter;
            float xposi = start.x - rayInterval / 2;
            start = new Vector2(xposi, start.y);
            step = new Vector2(leftRayInterval * leftRayMulti, 0);
        }
        else if (orientation == Vector2.left)
        {
            dir = Vector2.down;
            rayInterval *= leftRayMulti;
            start = raycastOrigins.downCenter;
            float xposi = start.x - rayInterval / 2;
            start = new Vector2(xposi, start.y);
            step = new Vector2(leftRayInterval * leftRayMulti, 0);
        }
        else
        {
            dir = Vector2.right;
            start = raycastOrigins.middleRight;
            float yposi = start.y - rayInterval / 2;
            start = new Vector2(start.x, yposi);
            step = new Vector2(0, leftRayInterval);
        }
        dir *= rayDistance;
        for (int i = 0; i < leftRayNum; i++)
        {
            DrawRay(start + i * step, dir, leftCenterColor);
            RaycastHit2D result = Physics2D.Raycast(start + i * step, dir, rayDistance, platformMask);
            if (result)
            {
                _leftRaycastHitsThisFrame_Center = result;
                break;
            }
        }
    }
    /// <summary>
    /// Mirrors LeftRayCenter toward the player's own right: facing up casts right, right casts
    /// down, left casts up and down casts left.
    /// </summary>
    private void RightRayCenter()//右侧检测
    {
        var start = Vector2.zero;
        var rayInterval = rightRayInterval * (rightRayNum - 1);
        Vector2 step = Vector2.zero;
        Vector2 dir;

        if (orientation == Vector2.up)
        {
            dir = Vector2.right;
            start = raycastOrigins.middleRight;
            float yposi = start.y - rayInterval / 2;
            start = new Vector2(start.x, yposi);
            step = new Vector2(0, rightRayInterval);
        }
        else if (orientation == Vector2.right)
        {
            dir = Vector2.down;
            rayInterval *= rightRayMulti;
            start = raycastOrigins.downCenter;
            float xposi = start.x - rayInterval / 2;
            start = new Vector2(xposi, start.y);
            step = new Vector2(rightRayInterval * rightRayMulti, 0);
        }
        else if (orientation == Vector2.left)
        {
            dir = Vector2.up;
            rayInterval *= rightRayMulti;
            start = raycastOrigins.upCenter;
            float xposi = start.x - rayInterval / 2;
            start = new Vector2(xposi, start.y);
            step = new Vector2(rightRayInterval * rightRayMulti, 0);
        }
        else
        {
            dir = Vector2.left;
            start = raycastOrigins.middleLeft;
            float yposi = start.y - rayInterval / 2;
            start = new Vector2(start.x, yposi);
            step = new Vector2(0, rightRayInterval);
        }
        dir *= rayDistance;
        for (int i = 0; i < rightRayNum; i++)
        {
            DrawRay(start + i * step, dir, rightCenterColor);
            RaycastHit2D result = Physics2D.Raycast(start + i * step, dir, rayDistance, platformMask);
            if (result)
            {
                _rightRaycastHitsThisFrame_Center = result;
                break;
            }
        }
    }
    #endregion

    #endregion


    /// <summary>
    /// Reacts only to a change of facing, using the Forward shape for vertical facings and the Side
    /// shape for horizontal ones. Any other vector updates lastDir but leaves the box as it was.
    /// </summary>
    private void SetBox()
    {
        if (lastDir != orientation)
        {
            lastDir = orientation;
            if (orientation == Vector2.up || orientation == Vector2.down)
            {
                SetBox(Forward);
                return;
            }
            if (orientation == Vector2.left || orientation == Vector2.right)
            {
                SetBox(Side);
                return;
            }
        }
    }
    /// <summary>
    /// Copies the set's size and offset onto the child collider.
    /// </summary>
    private void SetBox(BoxColliderSet set)
    {
        boxCollider.size = set.size;
        boxCollider.offset = set.offset;
    }
    private void DrawRay(Vector3 start, Vector3 dir, Color color)
    {
        Debug.DrawRay(start, dir, color);
    }
    #region 射线相关
    /// <summary>
    /// Bounds.Expand(-0.05f) shrinks the size by 0.05, moving each edge 0.025 inward, so rays start
    /// just inside the box. The points are in world space, like collider bounds, which is why
    /// Update rebuilds them every frame as the player moves.
    /// </summary>
    private void CalculateRayOrigins()
    {
        Bounds bounds = boxCollider.bounds;
        bounds.Expand(-.05f);

        raycastOrigins.upLeft = new Vector2(bounds.min.x, bounds.max.y);
        raycastOrigins.upCenter = new Vector2(bounds.min.x + bounds.size.x / 2, bounds.max.y);
        raycastOrigins.upRight = bounds.max;

        raycastOrigins.middleLeft = new Vector2(bounds.min.x, bounds.min.y + bounds.size.y / 2);
        raycastOrigins.middleCenter = bounds.center;
        raycastOrigins.middleRight = new Vector2(bounds.max.x, bounds.min.y + bounds.size.y / 2);

        raycastOrigins.downLeft = bounds.min;
        raycastOrigins.downCenter = new Vector2(bounds.min.x + bounds.size.x / 2, bounds.min.y);
        raycastOrigins.downRight = new Vector2(bounds.max.x, bounds.min.y);
    }

    #endregion
}
