/*
 * Moves a hero marker across a UI map along a list of path nodes and reports its progress.
 * SetRoadPath stores the path. Update pops the next node into MoveTo whenever no target is active.
 * LateUpdate steps the anchored position toward that target and clamps it so it never overshoots.
 * ActiveListener gets TYPE_WALK with each frame's displacement, TYPE_WALK_TURN on reaching a node
 * with more to follow, and TYPE_ARRIVE at the last node. A targetPoint of Vector2.zero means "no
 * current target", and both Update and LateUpdate key off it.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChapterHeroItem : MonoBehaviour
{
    public const byte TYPE_WAITING = 0;
    public const byte TYPE_WALK = 1;
    public const byte TYPE_WALK_TURN = 2;
    public const byte TYPE_ARRIVE = 3;
    // Animator名称
    private const string KeyIsWalk = "IsMove";
    [SerializeField]
    protected RectTransform operationNode;
    [SerializeField]
    protected float speed = 300;
    [SerializeField]
    protected Animator heroAnim;

    private List<AStarNode> paths = null;
    private Vector2 direction = Vector2.zero;
    private Vector2 targetPoint = Vector2.zero;
    private RectTransform selfRect;
    public System.Action<byte, Vector2> ActiveListener;

    /// <summary>
    /// Only MoveTo (TYPE_WALK) and StopWalk (TYPE_WAITING) assign Status; the turn and arrive codes
    /// are only ever passed to the listener.
    /// </summary>
    public byte Status { get; private set; }

    private void Start()
    {
        selfRect = transform as RectTransform;
    }

    /// <summary>
    /// A one-node path fires TYPE_ARRIVE with a zero delta and moves nothing. Otherwise the
    /// caller's list is kept and changed in place: its last entry is dropped without being walked
    /// to, and Update uses up the rest from the end toward index 0. The list must hold at least one
    /// node, since an empty one reaches RemoveAt(-1), which throws.
    /// </summary>
    public void SetRoadPath(List<AStarNode> paths)
    {
        if (paths.Count == 1)
        {
            if (paths.Count == 1)
            {
                if (ActiveListener != null)
                    ActiveListener(TYPE_ARRIVE, Vector2.zero);
            }
        }
        else
        {
            heroAnim.SetBool(KeyIsWalk, true);
            heroAnim.speed = 2;

            targetPoint = Vector2.zero;
            paths.RemoveAt(paths.Count - 1);
            this.paths = paths;
        }
    }

    public void MoveTo(Vector2 targetPoint)
    {
        // Facing comes from the current anchored position, so this needs selfRect, which Start
        // sets.
        Vector2 deta = targetPoint - this.selfRect.anchoredPosition;
        SetDirection(deta);
        this.targetPoint.x = targetPoint.x;
        this.targetPoint.y = targetPoint.y;
        Status = TYPE_WALK;
    }

    public void SetDirection(Vector2 dir)
    {
        this.direction = dir.normalized;
        float radun = Mathf.Asin(this.direction.y);
        float angle = radun * Mathf.Rad2Deg;
        // Yaw is measured from straight up and grows toward +x, within [-180, 180]: (0,1) gives 0,
        // (1,0) gives 90, (0,-1) gives 180 and (-1,0) gives -90.
        if (this.direction.y >= 0)
        {
            if (this.direction.x >= 0)
            {
                angle = 90 - angle;
            }
            else
            {
                angle = angle - 90;
            }
        }
        else
        {
            if (this.direction.x >= 0)
            {
                angle = 90 - angle;
            }
            else
            {
                angle = -90 + angle;
            }
        }
        Vector3 euler = this.heroAnim.transform.localEulerAngles;
        euler.y = angle;
        // Roll in z peaks at ±10 for sideways motion and falls to 0 for straight up or down; for
        // direction (0.707, 0.707) yaw is 45 and z = Lerp(0, 10, 0.5) = 5.
        if (angle <= -90)
        {
            euler.z = Mathf.Lerp(0, -10, (180 + angle) / 90);
        }
        else if (angle >= 90)
        {
            euler.z = Mathf.Lerp(0, 10, (180 - angle) / 90);
        }
        else
        if (angle >= 0)
        {
            euler.z = Mathf.Lerp(0, 10, (angle) / 90);
        }
        else if (angle < 0)
        {
            euler.z = Mathf.Lerp(0, -10, (-angle) / 90);
        }
        else
        {
            euler.z = 0;
        }
        this.heroAnim.transform.localEulerAngles = euler;
    }

    public void StopWalk()
    {
        targetPoint = Vector2.zero;
        paths = null;
        this.heroAnim.speed = 1;
        this.heroAnim.SetBool(KeyIsWalk, false);
        this.heroAnim.SetBool("IsAttack", false);
        this.heroAnim.SetBool("IsDie", false);
        Status = TYPE_WAITING;
    }

    void Update()
    {
        // Update runs before LateUpdate, so a node popped here is already stepped toward in the
        // same frame.
        if (paths != null && targetPoint == Vector2.zero && paths.Count > 0)
        {
            var p = paths[paths.Count - 1];
            paths.RemoveAt(paths.Count - 1);
            MoveTo(ChapterAStarNode.GetPostion(p));
            if (paths.Count == 0)
            {
                paths = null;
            }
        }
    }

    void LateUpdate()
    {
        if (targetPoint == Vector2.zero)
        {
            return;
        }

        // Each frame moves speed * deltaTime along the unit direction, e.g. 300 * 0.02 = 6 units;
        // the per-axis checks below snap an axis onto the target once it is passed.
        Vector2 deta = this.speed * Time.deltaTime * this.direction;
        Vector2 anchoutPos = this.selfRect.anchoredPosition;
        anchoutPos += deta;
        if (deta.x > 0)
        {
            anchoutPos.x = anchoutPos.x >= this.targetPoint.x ? this.targetPoint.x : anchoutPos.x;
        }
        else
        {
            anchoutPos.x = anchoutPos.x <= this.targetPoint.x ? this.targetPoint.x : anchoutPos.x;
        }

        if (deta.y > 0)
        {
            anchoutPos.y = anchoutPos.y >= this.targetPoint.y ? this.targetPoint.y : anchoutPos.y;
        }
        else
        {
            anchoutPos.y = anchoutPos.y <= this.targetPoint.y ? this.targetPoint.y : anchoutPos.y;
        }
        Vector2 def = anchoutPos - this.selfRect.anchoredPosition;
        this.selfRect.anchoredPosition = anchoutPos;
        // Arrival needs both axes within 0.001. With no nodes left the walk stops and TYPE_ARRIVE
        // fires; otherwise TYPE_WALK_TURN fires and Update picks the next node on the following
        // frame.
        if (Mathf.Abs(anchoutPos.x - this.targetPoint.x) < 0.001f && Mathf.Abs(anchoutPos.y - this.targetPoint.y) < 0.001f)
        {
            targetPoint = Vector2.zero;
            if (paths == null)
            {
                StopWalk();
                if (ActiveListener != null)
                    ActiveListener(TYPE_ARRIVE, def);
            }else
            {
                if (ActiveListener != null)
                    ActiveListener(TYPE_WALK_TURN, def);
            }
        }
        else
        {
            if (ActiveListener != null)
                ActiveListener(TYPE_WALK, def);
        }
    }
}
