/*
 * Keeps an NGUI scroll view snapped so that one child item sits at the centre of its panel. On
 * enable and after every drag, Recenter finds the open ClimbTowerItem child nearest the panel
 * centre. If the drag was long enough, it can step one child further instead. The private CenterOn
 * then either springs or jumps the panel to that child. OpenItem queues an item and its data;
 * about one second later Update fills the item and springs the panel onto it. The scroll view is
 * found and cached on the first Recenter, and mCenteredObject remembers the last child centred.
 */
using UnityEngine;

public class ClimbTowerCenterOnChild : MonoBehaviour
{
    public delegate void OnCenterFinish();

    /// <summary>
    /// Drag distance in panel-touch units beyond which Recenter moves one child past the nearest
    /// one; zero turns page stepping off.
    /// </summary>
    public float nextPageThreshold = 0f;

    /// <summary>
    /// Spring strength handed to SpringPanel.Begin for animated centring.
    /// </summary>
    public float springStrength = 8f;

    /// <summary>
    /// Event notification to trigger when the centering operation is complete.
    /// </summary>

    public SpringPanel.OnFinished onFinished;
    /// <summary>
    /// Invoked as soon as a target is chosen, before the panel starts moving, so listeners see the
    /// new centeredObject.
    /// </summary>
    public OnCenterFinish onCenterFinish;
    UIScrollView mScrollView;
    GameObject mCenteredObject;
    ClimbTowerItem _item;
    int _index;
    com.game.data.SysThroughVo _vo;

    /// <summary>
    /// Delay in seconds set by OpenItem; Update turns it into the absolute showTime and resets it
    /// to zero.
    /// </summary>
    float nextTime = 0;
    float showTime = 0;

    /// <summary>
    /// Game object that's currently centered.
    /// </summary>

    public GameObject centeredObject { get { return mCenteredObject; } }

    void OnEnable() { Recenter(); }

    void OnDragFinished()
    {
        // Recenter disables the component when no scroll view exists, so this check stops drag
        // callbacks once that has happened.
        if (enabled) Recenter();
    }

    void OnValidate()
    {
        // Recenter compares against both +threshold and -threshold, so a negative editor value is
        // folded to positive.
        nextPageThreshold = Mathf.Abs(nextPageThreshold);
    }

    public void Recenter()
    {
        if (mScrollView == null)
        {
            // The lookup runs only until a scroll view is cached; later calls reuse mScrollView.
            mScrollView = NGUITools.FindInParents<UIScrollView>(gameObject);
            if (mScrollView == null)
            {
                Debug.LogWarning(GetType() + " requires " + typeof(UIScrollView) + " on a parent object in order to work", this);
                // Disabling also stops OnEnable and OnDragFinished from retrying the lookup on
                // every drag.
                enabled = false;
                return;
            }
            else
            {
                // Assigning rather than adding replaces any drag-finished handler the scroll view
                // or its scroll bars already had.
                mScrollView.onDragFinished = OnDragFinished;

                if (mScrollView.horizontalScrollBar != null)
                    mScrollView.horizontalScrollBar.onDragFinished = OnDragFinished;

                if (mScrollView.verticalScrollBar != null)
                    mScrollView.verticalScrollBar.onDragFinished = OnDragFinished;
            }
        }

        if (mScrollView.panel == null) return;

        // Calculate the panel's center in world coordinates
        Vector3[] corners = mScrollView.panel.worldCorners;
        // NGUI worldCorners are ordered bottom-left, top-left, top-right, bottom-right, so
        // averaging entries 0 and 2 gives the centre.
        Vector3 panelCenter = (corners[2] + corners[0]) * 0.5f;

        // Offset this value by the momentum
        Vector3 pickingPoint = panelCenter - mScrollView.currentMomentum * (mScrollView.momentumAmount * 0.1f);
        // Momentum is cleared so the scroll view's own drift does not fight the spring that
        // follows.
        mScrollView.currentMomentum = Vector3.zero;

        // Keep track of the closest object
        float min = float.MaxValue;
        Transform closest = null;

        // Determine which child is closest to the center
        Transform trans = transform;

        int closestIndex = 0;

        for (int i = 0, imax = trans.childCount; i < imax; ++i)
        {
            Transform t = trans.GetChild(i);

            ClimbTowerItem item = t.GetComponent<ClimbTowerItem>();

            // Children without a ClimbTowerItem or whose item is not open are never picked as
            // nearest, however close they are.
            if (item == null || !item.IsOpen)
                continue;

            float sqrDist = Vector3.SqrMagnitude(t.position - pickingPoint);

            if (sqrDist < min)
            {
                min = sqrDist;
                closest = t;
                closestIndex = i;
                // Updated on every closer match, so after the loop it holds the layer of the
                // nearest open item, before any page step.
                ClimbTowerItem.OnCenterIndex = item.ThroughVo.layer;
            }
        }

        // Page stepping applies only when the drag did not change the nearest child, that is, when
        // the nearest child is still the one already centred.
        if (nextPageThreshold > 0f && UICamera.currentTouch != null && mCenteredObject != null && mCenteredObject.transform == trans.GetChild(closestIndex))
        {
            Vector2 totalDelta = UICamera.currentTouch.totalDelta;

            float totalMove = 0f;

            switch (mScrollView.movement)
            {
                case UIScrollView.Movement.Horizontal:
                    totalMove = totalDelta.x;
                    break;
                case UIScrollView.Movement.Vertical:
                    totalMove = totalDelta.y;
                    break;
                default:
                    totalMove = totalDelta.magnitude;
                    break;
            }

            // A positive move beyond the threshold selects the previous sibling and a negative one
            // selects the next. For example, with a threshold of 50, a horizontal totalDelta.x of
            // 80 on child 3 moves to child 2, while -80 moves to child 4. Children at either end
            // stay put.
            if (totalMove > nextPageThreshold)
            {
                if (closestIndex > 0)
                {
                    closest = trans.GetChild(closestIndex - 1);
                }
            }
            else if (totalMove < -nextPageThreshold)
            {
                if (closestIndex < trans.childCount - 1)
                {
                    closest = trans.GetChild(closestIndex + 1);
                }
            }
        }

        // Center the object
        CenterOn(closest, panelCenter);
    }

    /// <summary>
    /// Works in the panel's local space so the offset matches panel localPosition. A null target or
    /// a missing panel clears mCenteredObject and moves nothing.
    /// </summary>
    void CenterOn(Transform target, Vector3 panelCenter, bool instant = false)
    {
        if (target != null && mScrollView != null && mScrollView.panel != null)
        {
            Transform panelTrans = mScrollView.panel.cachedTransform;
            mCenteredObject = target.gameObject;

            if (onCenterFinish != null)
            {
                onCenterFinish();
            }

            // Figure out the difference between the chosen child and the panel's center in local coordinates
            Vector3 cp = panelTrans.InverseTransformPoint(target.position);
            Vector3 cc = panelTrans.InverseTransformPoint(panelCenter);
            // Example: if the child is at local (120, 0) and the centre at (20, 0), the offset is
            // (100, 0), so the panel moves to x minus 100 and the child lands in the centre.
            Vector3 localOffset = cp - cc;

            // Offset shouldn't occur if blocked
            if (!mScrollView.canMoveHorizontally) localOffset.x = 0f;
            // Axes the scroll view cannot move along are zeroed so centring never shifts the panel
            // in a locked direction. Z is always dropped.
            if (!mScrollView.canMoveVertically) localOffset.y = 0f;
            localOffset.z = 0f;

            // Spring the panel to this calculated position
            if (!instant)
            {
                // The spring's onFinished is replaced with this component's onFinished on every
                // call.
                SpringPanel.Begin(mScrollView.panel.cachedGameObject,
                    panelTrans.localPosition - localOffset, springStrength).onFinished = onFinished;
            }
            else
            {
                // Moving the panel and adding the same offset to clipOffset keeps the clip window
                // over the content, so the view jumps without a visible shift of the clip area.
                panelTrans.localPosition -= localOffset;
                Vector2 po = mScrollView.panel.clipOffset;
                po.x += localOffset.x;
                po.y += localOffset.y;
                mScrollView.panel.clipOffset = po;
            }
        }
        else mCenteredObject = null;
    }

    void Update()
    {
        if (nextTime > 0)
        {
            // Converting the relative delay into an absolute time on the next frame means
            // OpenItem's one-second wait counts from the first Update after the call.
            showTime = Time.time + nextTime;
            nextTime = 0;
        }

        // Fires once: _item is cleared afterwards. Until the delay has passed, showTime is still
        // in the past from any earlier run, so the check relies on nextTime having been converted
        // first in this same frame.
        if (_item != null && Time.time >= showTime)
        {
            _item.Set(_vo);
            // Uses the public overload with instant false, so the panel springs onto the newly
            // filled item.
            CenterOn(_item.transform, false);

            _item = null;
        }
    }

    /// <summary>
    /// Calling this again before the delay runs out replaces the pending item and data and restarts
    /// the one-second wait.
    /// </summary>
    public void OpenItem(ClimbTowerItem item, int index, com.game.data.SysThroughVo vo)
    {
        nextTime = 1;

        _item = item;
        _index = index;
        _vo = vo;
    }

    /// <summary>
    /// Manually center on the specified target.
    /// </summary>

    public void CenterOn(Transform target, bool instant)
    {
        // Recenter both caches the scroll view and centres on the nearest child, so the target
        // centring below overrides that first move.
        if (mScrollView == null || mScrollView.panel == null)
            Recenter();

        if (mScrollView != null && mScrollView.panel != null)
        {
            Vector3[] corners = mScrollView.panel.worldCorners;
            Vector3 panelCenter = (corners[2] + corners[0]) * 0.5f;

            CenterOn(target, panelCenter, instant);
        }
    }
}
