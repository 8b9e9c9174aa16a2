/*
 * Every frame this component reshapes a child box collider to suit the facing direction, then
 * casts five fans of short rays against platformMask from points just inside that box, keeping the
 * first hit of each fan. Three fans point forward (center, left edge, right edge), and one points
 * to each side, turned 90 degrees from the facing. Request then picks a single stored hit by fixed
 * priority and calls Respond on the Net_BaseRespond found on that hit's collider. Request sees the
 * hits from the most recent Update. orientation and raycastOrigins are shared by every casting
 * method.
 */
using UnityEngine;

public partial class Net_EnterKeyRequest : MonoBehaviour
{
    /// <summary>
    /// Center fan settings: ray count, spacing between neighbouring rays, a spacing multiplier that
    /// this fan applies only when facing up or down, and the debug draw color.
    /// </summary>
    [Header("前方中间")]
    [Range(1, 5)]
    public int forwardCenterRayNum = 3;
    [Range(0, 1)]
    public float forwardCenterRayInterval = 0.15f;
    [Range(0.01f, 3)]
    public float forwardCenterRayMulti = 1;
    [ColorUsage(true)]
    public Color forwardCenterColor;
    [Header("前方左边")]
    [Range(1, 5)]
    public int forwardLeftRayNum = 3;
    [Range(0, 1)]
    public float forwardLeftRayInterval = 0.15f;
    [Range(0.01f, 3)]
    public float forwardLeftRayMulti = 1;
    [ColorUsage(true)]
    public Color forwardLeftColor;
    [Header("前方右边")]
    [Range(1, 5)]
    public int forwardRightRayNum = 3;
    [Range(0, 1)]
    public float forwardRightRayInterval = 0.15f;
    [Range(0.01f, 3)]
    public float forwardRightRayMulti = 1;
    [ColorUsage(true)]
    public Color forwardRightColor;
    /// <summary>
    /// Left side fan: it casts toward the player's left relative to the current facing, not toward
    /// world left.
    /// </summary>
    [Range(1, 5)]
    [Header("左侧")]
    public int leftRayNum = 3;
    [Range(0, 1)]
    public float leftRayInterval = 0.15f;
    [Range(0.01f, 3)]
    public float leftRayMulti = 1;
    [ColorUsage(true)]
    public Color leftCenterColor;
    [Range(1, 5)]
    [Header("右侧")]
    public int rightRayNum = 3;
    [Range(0, 1)]
    public float rightRayInterval = 0.15f;
    [Range(0.01f, 3)]
    public float rightRayMulti = 1;
    [ColorUsage(true)]
    public Color rightCenterColor;
    /// <summary>
    /// Every fan uses this as the cast's maximum distance and as the length of its debug ray.
    /// </summary>
    [Header("射线长度")]
    public float rayDistance = 0.3f;
    /// <summary>
    /// Holds the orientation from the last SetBox() check. Starting at down matches the Forward
    /// layout Awake applies, so the first Update changes the box only when orientation is not down.
    /// </summary>
    Vector2 lastDir = Vector2.down;
    private BoxCollider2D boxCollider;

    [Header("能检测到的层")]
    public LayerMask platformMask;
    public LayerMask triggerMask;

    //在循环中捕获的射线
    private RaycastHit2D _forwardRaycastHitsThisFrame_Center;
    private RaycastHit2D _forwardRaycastHitsThisFrame_Left;
    private RaycastHit2D _forwardRaycastHitsThisFrame_Right;

    /// <summary>
    /// Each hit field holds the first hit of its fan. Update resets them to default values, which
    /// have no collider and test as false, so a fan that misses this frame leaves nothing behind.
    /// </summary>
    private RaycastHit2D _leftRaycastHitsThisFrame_Center;

    private RaycastHit2D _rightRaycastHitsThisFrame_Center;
    private Net_PlayerEntity player;
    void Awake()
    {
        platformMask = LayerMask.GetMask("Default");
        player = GetComponent<Net_PlayerEntity>();
        // Needs a child named EnterKeyBox that carries a BoxCollider2D. If there is none, Find
        // returns null and this line throws.
        boxCollider = transform.Find("EnterKeyBox").GetComponent<BoxCollider2D>();
        // The box layout is applied before origins are computed, so the first origins match the
        // Forward size and offset.
        SetBox(Forward);
        CalculateRayOrigins();
    }

    /// <summary>
    /// Takes the forward center hit first. Otherwise, if both forward edges hit, it takes the one
    /// whose collider's bounds center is nearer the box center. For example, distances of 0.2
    /// (left) and 0.4 (right) pick left, and ties also pick left. After that come a lone forward
    /// edge, then the left fan, then the right fan. Returns true only when the chosen collider has
    /// a Net_BaseRespond. A lower-priority hit is not tried if the chosen one lacks that component.
    /// </summary>
    public bool Request(int entityid)
    {
        // A default RaycastHit2D has no collider and converts to false, so falling through every
        // branch leads to a false return.
        RaycastHit2D raycastHit2D = new RaycastHit2D();
        if (_forwardRaycastHitsThisFrame_Center)
        {
            raycastHit2D = _forwardRaycastHitsThisFrame_Center;
        }
        else if (_forwardRaycastHitsThisFrame_Left && _forwardRaycastHitsThisFrame_Right)
        {
            float distLeft = Vector3.Distance(_forwardRaycastHitsThisFrame_Left.collider.bounds.center, boxCollider.bounds.center);
            float distRight = Vector3.Distance(_forwardRaycastHitsThisFrame_Right.collider.bounds.center, boxCollider.bounds.center);
            raycastHit2D = (distLeft <= distRight) ? _forwardRaycastHitsThisFrame_Left : _forwardRaycastHitsThisFrame_Right;
        }
        else if (_forwardRaycastHitsThisFrame_Left)
        {
            raycastHit2D = _forwardRaycastHitsThisFrame_Left;
        }
        else if (_forwardRaycastHitsThisFrame_Right)
        {
            raycastHit2D = _forwardRaycastHitsThisFrame_Right;
        }
        else if (_leftRaycastHitsThisFrame_Center)
        {
            raycastHit2D = _leftRaycastHitsThisFrame_Center;
        }
        else if (_rightRaycastHitsThisFrame_Center)
        {
            raycastHit2D = _rightRaycastHitsThisFrame_Center;
        }
        if (raycastHit2D)
        {
            var baseReponse = raycastHit2D.collider.GetComponent<Net_BaseRespond>();
            if (baseReponse)
            {
                baseReponse.Respond(entityid);
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Order matters: the box is resized before origins are taken from its bounds, and stale hits
    /// are cleared before the five casts refill them.
    /// </summary>
    void Update()
    {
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

    /// <summary>
    /// Centers the fan on the facing edge. With the defaults (3 rays, 0.15 interval), delt is 0.3.
    /// Facing up with a multiplier of 1, the start is upCenter.x - 0.15 and rays sit at -0.15, 0
    /// and +0.15. Facing left or right, the multiplier is ignored and the spread runs along y.
    /// </summary>
    private void ForwardRayCenter()
    {
        Vector2 start = new Vector2();
        float delt = forwardCenterRayInterval * (forwardCenterRayNum - 1);
        Vector2 szDir = Vector2.zero;
        if (orientation == Vector2.up)
        {
            delt *= forwardCenterRayMulti;
            start = raycastOrigins.upCenter;
            float x = start.x - delt / 2;
            start = new Vector2(x, start.y);
            szDir = new Vector2(forwardCenterRayInterval * (forwardCenterRayMulti), 0);
        }
        else if (orientation == Vector2.right)
        {
            start = raycastOrigins.middleRight;
            float y = start.y - delt / 2;
            start = new Vector2(start.x, y);
            szDir = new Vector2(0, forwardCenterRayInterval);
        }
        else if (orientation == Vector2.left)
        {
            start = raycastOrigins.middleLeft;
            float y = start.y - delt / 2;
            start = new Vector2(start.x, y);
            szDir = new Vector2(0, forwardCenterRayInterval);
        }
        else
        {
            delt *= forwardCenterRayMulti;
            start = raycastOrigins.downCenter;
            float x = start.x - delt / 2;
            start = new Vector2(x, start.y);
            szDir = new Vector2(forwardCenterRayInterval * (forwardCenterRayMulti), 0);
        }
        // orientation is expected to be one of the four unit vectors, which gives the drawn ray a
        // length of rayDistance.
        Vector2 dir = orientation * rayDistance;
        // Rays are tried in order from the start point, and the loop stops at the first hit, so a
        // nearer-indexed ray wins even if a later one would hit something closer.
        for (int i = 0; i < forwardCenterRayNum; i++)
        {
            DrawRay(start + i * szDir, dir, forwardCenterColor);
            RaycastHit2D raycastHit = Physics2D.Raycast(start + i * szDir, dir, rayDistance, platformMask);
            if (raycastHit)
            {
                _forwardRaycastHitsThisFrame_Center = raycastHit;
                break;
            }
        }
    }

    /// <summary>
    /// Starts at the box corner on the player's left for the current facing and steps inward along
    /// that edge. Facing right, it starts at upRight and steps down by the interval. Facing down,
    /// it starts at downRight and steps toward -x.
    /// </summary>
    private void ForwardRayLeft()
    {
        Vector2 start = new Vector2();
        float delt = forwardLeftRayInterval * (forwardLeftRayNum - 1);
        Vector2 szDir = Vector2.zero;
        if (orientation == Vector2.up)
        {
            delt *= forwardLeftRayMulti;
            start = raycastOrigins.upLeft;
            szDir = new Vector2(forwardLeftRayInterval * forwardLeftRayMulti, 0);
        }
        else if (orientation == Vector2.right)
        {
            start = raycastOrigins.upRight;
            szDir = new Vector2(0, -1 * forwardLeftRayInterval);
        }
        else if (orientation == Vector2.left)
        {
            start = raycastOrigins.downLeft;
            szDir = new Vector2(0, forwardLeftRayInterval);
        }
        else
        {
            delt *= forwardCenterRayMulti;
            start = raycastOrigins.downRight;
            szDir = new Vector2(-1 * forwardLeftRayInterval * forwardLeftRayMulti, 0);
        }
        Vector2 dir = orientation * rayDistance;
        for (int i = 0; i < forwardLeftRayNum; i++)
        {
            DrawRay(start + i * szDir, dir, forwardLeftColor);
            RaycastHit2D raycastHit = Physics2D.Raycast(start + i * szDir, dir, rayDistance, platformMask);
            if (raycastHit)
            {
                _forwardRaycastHitsThisFrame_Left = raycastHit;
                break;
            }
        }
    }
    /// <summary>
    /// Mirror of the forward-left fan: it starts at the corner on the player's right for the
    /// current facing. Facing up, it starts at upRight and steps toward -x. Facing right, it starts
    /// at downRight and steps up.
    /// </summary>
    private void ForwardRayRight()
    {
        Vector2 start = new Vector2();
        float delt = forwardRightRayInterval * (forwardRightRayNum - 1);
        Vector2 szDir = Vector2.zero;
        if (orientation == Vector2.up)
        {
            delt *= forwardCenterRayMulti;
            start = raycastOrigins.upRight;
            szDir = new Vector2(-1 * forwardRightRayInterval * forwardRightRayMulti, 0);
        }
        else if (orientation == Vector2.right)
        {
            start = raycastOrigins.downRight;
            szDir = new Vector2(0, forwardRightRayInterval);
        }
        else if (orientation == Vector2.left)
        {
            start = raycastOrigins.upLeft;
            szDir = new Vector2(0, -1 * forwardRightRayInterval);
        }
        else
        {
            delt *= forwardRightRayMulti;
            start = raycastOrigins.downLeft;
            szDir = new Vector2(forwardRightRayInterval * forwardRightRayMulti, 0);
        }
        Vector2 dir = orientation * rayDistance;
        for (int i = 0; i < forwardRightRayNum; i++)
        {
            DrawRay(start + i * szDir, dir, forwardRightColor);
            RaycastHit2D raycastHit = Physics2D.Raycast(start + i * szDir, dir, rayDistance, platformMask);
            if (raycastHit)
            {
                _forwardRaycastHitsThisFrame_Right = raycastHit;
                break;
            }
        }
    }

    /// <summary>
    /// The cast direction is the facing turned 90 degrees counter-clockwise: up gives left, right
    /// gives up, left gives down and down gives right. The fan is centered on that side's middle
    /// point. The multiplier scales spacing only when the fan spreads along x.
    /// </summary>
    private void LeftRayCenter()
    {
        Vector2 start = new Vector2();
        float delt = leftRayInterval * (leftRayNum - 1);
        Vector2 szDir = Vector2.zero;
        Vector2 dir;
        if (orientation == Vector2.up)
        {
            dir = Vector2.left;
            start = raycastOrigins.middleLeft;
            float y = start.y - delt / 2;
            start = new Vector2(start.x, y);
            szDir = new Vector2(0, leftRayInterval);
        }
        else if (orientation == Vector2.right)
        {
            dir = Vector2.up;
            delt *= leftRayMulti;
            start = raycastOrigins.upCenter;
            float x = start.x - delt / 2;
            start = new Vector2(x, start.y);
            szDir = new Vector2(leftRayInterval * leftRayMulti, 0);
        }
        else if (orientation == Vector2.left)
        {
            dir = Vector2.down;
            delt *= leftRayMulti;
            start = raycastOrigins.downCenter;
            float x = start.x - delt / 2;
            start = new Vector2(x, start.y);
            szDir = new Vector2(leftRayInterval * leftRayMulti, 0);
        }
        else
        {
            dir = Vector2.right;
            start = raycastOrigins.middleRight;
            float y = start.y - delt / 2;
            start = new Vector2(start.x, y);
            szDir = new Vector2(0, leftRayInterval);
        }
        dir *= rayDistance;
        for (int i = 0; i < leftRayNum; i++)
        {
            DrawRay(start + i * szDir, dir, leftCenterColor);
            RaycastHit2D raycastHit = Physics2D.Raycast(start + i * szDir, dir, rayDistance, platformMask);
            if (raycastHit)
            {
                _leftRaycastHitsThisFrame_Center = raycastHit;
                break;
            }
        }
    }

    /// <summary>
    /// The cast direction is the facing turned 90 degrees clockwise: up gives right, right gives
    /// down, left gives up and down gives left. Otherwise it matches LeftRayCenter.
    /// </summary>
    private void RightRayCenter()
    {
        Vector2 start = new Vector2();
        float delt = rightRayInterval * (rightRayNum - 1);
        Vector2 szDir = Vector2.zero;
        Vector2 dir;
        if (orientation == Vector2.up)
        {
            dir = Vector2.right;
            start = raycastOrigins.middleRight;
            float y = start.y - delt / 2;
            start = new Vector2(start.x, y);
            szDir = new Vector2(0, rightRayInterval);
        }
        else if (orientation == Vector2.right)
        {
            dir = Vector2.down;
            delt *= rightRayMulti;
            start = raycastOrigins.downCenter;
            float x = start.x - delt / 2;
            start = new Vector2(x, start.y);
            szDir = new Vector2(rightRayInterval * rightRayMulti, 0);
        }
        else if (orientation == Vector2.left)
        {
            dir = Vector2.up;
            delt *= rightRayMulti;
            start = raycastOrigins.upCenter;
            float x = start.x - delt / 2;
            start = new Vector2(x, start.y);
            szDir = new Vector2(rightRayInterval * rightRayMulti, 0);
        }
        else
        {
            dir = Vector2.left;
            start = raycastOrigins.middleLeft;
            float y = start.y - delt / 2;
            start = new Vector2(start.x, y);
            szDir = new Vector2(0, rightRayInterval);
        }
        dir *= rayDistance;

        for (int i = 0; i < rightRayNum; i++)
        {
            DrawRay(start + i * szDir, dir, rightCenterColor);
            RaycastHit2D raycastHit = Physics2D.Raycast(start + i * szDir, dir, rayDistance, platformMask);
            if (raycastHit)
            {
                _rightRaycastHitsThisFrame_Center = raycastHit;
                break;
            }
        }
    }

    /// <summary>
    /// Resizes only when orientation has changed since the last call. Up and down use Forward, left
    /// and right use Side. Any other value, such as zero, still updates lastDir but leaves the box
    /// as it was.
    /// </summary>
    private void SetBox()
    {
        if (lastDir != orientation)
        {
            lastDir = orientation;
            if (orientation == Vector2.up || orientation == Vector2.down)
            {
                SetBox(Forward);
            }
            else if (orientation == Vector2.left || orientation == Vector2.right)
            {
                SetBox(Side);
            }
        }
    }

    private void SetBox(BoxColliderSet set)
    {
        // size and offset are in the collider's local space, so the world result also depends on
        // the transform's scale.
        boxCollider.size = set.size;
        boxCollider.offset = set.offset;
    }

    private void DrawRay(Vector3 start, Vector3 dir, Color color)
    {
        // Debug.DrawRay draws only in the editor's Scene view, or in the Game view when gizmos are
        // enabled, and has no effect on casting.
        Debug.DrawRay(start, dir, color);
    }
    /// <summary>
    /// Fills raycastOrigins with nine points (corners, edge midpoints and center) on the collider's
    /// world bounds after they are shrunk slightly.
    /// </summary>
    private void CalculateRayOrigins()
    {
        var bounds = boxCollider.bounds;
        // Expand(-0.05f) reduces each size by 0.05, moving each edge 0.025 inward. A 1×1 box
        // centered at the origin yields points on -0.475..0.475.
        bounds.Expand(-0.05f);
        raycastOrigins.upLeft = new Vector2(bounds.min.x, bounds.max.y);
        raycastOrigins.upCenter = new Vector2(bounds.min.x + bounds.size.x / 2, bounds.max.y);
        raycastOrigins.upRight = bounds.max;

        raycastOrigins.middleLeft = new Vector2(bounds.min.x, bounds.min.y + bounds.size.y / 2);
        raycastOrigins.middleCenter = bounds.center;
        raycastOrigins.middleRight = new Vector2(bounds.max.x, bounds.min.y + bounds.size.y / 2);

        //BottomCorners
        raycastOrigins.downLeft = bounds.min;
        raycastOrigins.downCenter = new Vector2(bounds.min.x + bounds.size.x / 2, bounds.min.y);
        raycastOrigins.downRight = new Vector2(bounds.max.x, bounds.min.y);

    }
}
