/*
 * Lets the user pinch to scale this avatar object and swipe to slide it vertically, within limits.
 * EnablePinch stores the scale range, derives vertical bounds from two child markers, then rebinds
 * the pinch and swipe listeners on this object's EasyTouch components. DisablePinch and OnDestroy
 * unhook them. Pinch scales all three axes equally and eases the position toward defaultY, while
 * swipe moves only when scaled above 1.3.
 */
using UnityEngine;
using UnityEngine.Events;
using HedgehogTeam.EasyTouch;
using DG.Tweening;

/// <summary>
/// 头像形象缩放位移控制器
/// </summary>
public class AvatarPinchMoveControl : MonoBehaviour
{
    /// <summary>
    /// Default scale range as (min, max); the parameterless EnablePinch uses it.
    /// </summary>
    public static Vector2 SCALE_LIMIT = new Vector2(1f, 3f);
    /// <summary>
    /// IsEditFacePanel is true when the current range equals this by value; while both hold (1, 3),
    /// the default range matches too.
    /// </summary>
    public static Vector2 FACE_SCALE_LIMIT = new Vector2(1f, 3f);

    private const float SCALE_SPEED = 0.1f;
    private const float MOVE_SPEED = 35;

    private GameObject top;
    private GameObject bottom;

    private QuickPinch _quickPinch;
    private QuickSwipe _quickSwipe;

    private Vector2 currLimitScale;    
    /// <summary>
    /// Vertical bounds in parent space as (bottom, top), filled by InitMoveLimit and multiplied by
    /// the x scale when clamping.
    /// </summary>
    private Vector2 currLimitMove;

    /// <summary>
    /// Absolute local y taken when EnablePinch runs; pinching eases the object back toward it.
    /// </summary>
    private float defaultY;

    private Avatar.AvatarSwipeControl _SwipeControl;
    public Avatar.AvatarSwipeControl SwipeControl
    {
        get
        {
            if (_SwipeControl == null || _SwipeControl.gameObject == null)
            {
                _SwipeControl = GetComponent<Avatar.AvatarSwipeControl>();
            }
            return _SwipeControl;
        }
    }

    public QuickPinch quickPinch
    {
        get
        {
            if (_quickPinch == null)
            {
                _quickPinch = this.GetComponent<QuickPinch>();
            }
            return _quickPinch;
        }
    }

    public QuickSwipe quickSwipe
    {
        get
        {
            if (_quickSwipe == null)
            {
                // Several QuickSwipe components may sit on this object; only the one named
                // AvatarMoveSwipe is kept, and the result stays null if none matches.
                var quickSwipes = this.GetComponents<QuickSwipe>();
                foreach (var item in quickSwipes)
                {
                    if (item.quickActionName == "AvatarMoveSwipe")
                    {
                        _quickSwipe = item;
                        break;
                    }
                }
            }

            return _quickSwipe;
        }
    }

    public void EnablePinch(Vector2 limit)
    {
        currLimitScale = limit;
        InitMoveLimit();
        // Clearing first stops repeated EnablePinch calls from stacking handlers, but also drops
        // listeners added elsewhere.
        quickPinch.onPinchAction.RemoveAllListeners();
        quickPinch.onPinchAction.AddListener(OnPinchEvent);
        quickSwipe.onSwipeAction.RemoveAllListeners();
        quickSwipe.onSwipeAction.AddListener(OnSwipeEvent);
    }

    public void EnablePinch()
    {
        EnablePinch(SCALE_LIMIT);
    }

    public void DisablePinch()
    {
        quickPinch.onPinchAction.RemoveListener(OnPinchEvent);
        quickSwipe.onSwipeAction.RemoveListener(OnSwipeEvent);
    }

    public void OnSwipeEvent(Gesture gesture)
    {
        // Over AvatarRect, unless the swipe control allows scrolling, sensitivity is set to 0 and
        // the move is skipped; otherwise it goes back to 1.
        if (AppUtils.IsPointerOverGameObject("AvatarRect") && !SwipeControl.scrollElementCanSwipe)
        {
            _quickSwipe.sensibility = 0;
            return;
        }
        else
        {
            _quickSwipe.sensibility = 1;
        }

        // An avatar at or below 1.3 scale stays put.
        if (this.transform.localScale.y > 1.3f)
        {
            // A 100 px drag on a 1000 px screen at 0.02 s gives 0.1 * 0.02 * 35 = 0.07, tripled to
            // 0.21 outside the face panel.
            float deltaY = gesture.deltaPosition.y / Screen.height * Time.deltaTime * MOVE_SPEED * (IsEditFacePanel ? 1 : 3);
            float newY = this.transform.localPosition.y + deltaY;
            float scale_x = this.transform.localScale.x;
            // Bounds grow with the x scale, so at scale 2 the allowed range doubles.
            newY = Mathf.Clamp(newY, currLimitMove.x * scale_x, currLimitMove.y * scale_x);
            // x and z are reset to 0 on every move.
            var newPos = new Vector3(0, newY, 0);

            this.transform.localPosition = newPos;
        }
    }

    public void OnPinchEvent(Gesture gesture)
    {
        // deltaPinch 50 at 0.02 s adds 50 * 0.02 * 0.1 = 0.1 to each axis before clamping to
        // currLimitScale.
        float deltaScale = gesture.deltaPinch * Time.deltaTime * SCALE_SPEED;
        Vector3 deltaVector = this.transform.localScale;

        deltaVector.x += deltaScale;
        deltaVector.y += deltaScale;
        deltaVector.z += deltaScale;
        deltaVector.x = Mathf.Clamp(deltaVector.x, currLimitScale.x, currLimitScale.y);
        deltaVector.y = Mathf.Clamp(deltaVector.y, currLimitScale.x, currLimitScale.y);
        deltaVector.z = Mathf.Clamp(deltaVector.z, currLimitScale.x, currLimitScale.y);
        this.transform.localScale = deltaVector;


        var newPos = new Vector3(0, defaultY, 0);
        // Each pinch frame covers 10 * deltaTime of the gap to (0, defaultY, 0), so zooming
        // gradually recentres the avatar.
        this.transform.localPosition = Vector3.Lerp(this.transform.localPosition, newPos, Time.deltaTime * 10);
    }

    private void OnDestroy()
    {
        quickPinch.onPinchAction.RemoveAllListeners();
        quickSwipe.onSwipeAction.RemoveAllListeners();
    }

    /// <summary>
    /// 初始化移动范围上下限
    /// </summary>
    private void InitMoveLimit()
    {
        if (top == null)
        {
            var topTemp = this.transform.Find("top");
            if (topTemp != null)
            {
                top = topTemp.gameObject;
            }
            else
            {
                // A missing marker is created at the scene root, then parented below.
                top = new GameObject("top");
            }
        }

        if (bottom == null)
        {
            var bottomTemp = this.transform.Find("bottom");
            if (bottomTemp != null)
            {
                bottom = bottomTemp.gameObject;
            }
            else
            {
                bottom = new GameObject("bottom");
            }
        }

        top.transform.SetParent(this.transform);
        bottom.transform.SetParent(this.transform);

        // top sits at this object's origin and bottom 0.85 * defaultY below it; a local y of -200
        // puts bottom at local -170.
        defaultY = Mathf.Abs(this.transform.localPosition.y);
        top.transform.localPosition = new Vector3(0, 0, 0);
        bottom.transform.localPosition = new Vector3(0, -defaultY * 0.85f, 0);

        // Converted into the parent's space, where localPosition lives, so bottom's y becomes the
        // lower bound and top's the upper.
        var topPos = this.transform.parent.InverseTransformPoint(top.transform.position);
        var bottomPos = this.transform.parent.InverseTransformPoint(bottom.transform.position);


        currLimitMove.x = bottomPos.y;
        currLimitMove.y = topPos.y;
    }

    private bool IsEditFacePanel
    {
        get
        {
            // Compares by value, so any limit equal to FACE_SCALE_LIMIT counts.
            if (currLimitScale.x == FACE_SCALE_LIMIT.x && currLimitScale.y == FACE_SCALE_LIMIT.y)
            {
                return true;
            }
            return false;
        }
    }

    void onDestroy()
    {
        Debug.LogError("AvatarPinchMoveControl onDestroy");
    }
}
