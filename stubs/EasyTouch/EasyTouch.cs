// Stand-in for EasyTouch 5 (HedgehogTeam.EasyTouch: EasyTouch, Gesture, QuickSwipe, QuickPinch): gestures the host or a test feeds; written from the callers in src/.
using System;
using UnityEngine;
using UnityEngine.Events;

namespace HedgehogTeam.EasyTouch
{
    /// <summary>
    /// This stub declares the handler types but none of EasyTouch's static events such as On_Swipe
    /// or On_TouchStart, so no code can subscribe to a gesture through this class.
    /// </summary>
    public class EasyTouch : MonoBehaviour
    {
        /// <summary>
        /// EasyTouch also has Up, Down, the four diagonals, Other and All; a gesture in this stub
        /// can only report None, Left or Right.
        /// </summary>
        public enum SwipeDirection { None, Left, Right}

        public delegate void TouchCancelHandler(Gesture gesture);
        public delegate void Cancel2FingersHandler(Gesture gesture);
        public delegate void TouchStartHandler(Gesture gesture);
        public delegate void TouchDownHandler(Gesture gesture);
        public delegate void TouchUpHandler(Gesture gesture);
        public delegate void SimpleTapHandler(Gesture gesture);
        public delegate void DoubleTapHandler(Gesture gesture);
        public delegate void LongTapStartHandler(Gesture gesture);
        public delegate void LongTapHandler(Gesture gesture);
        public delegate void LongTapEndHandler(Gesture gesture);
        public delegate void DragStartHandler(Gesture gesture);
        public delegate void DragHandler(Gesture gesture);
        public delegate void DragEndHandler(Gesture gesture);
        public delegate void SwipeStartHandler(Gesture gesture);
        public delegate void SwipeHandler(Gesture gesture);
        public delegate void SwipeEndHandler(Gesture gesture);
        public delegate void TouchStart2FingersHandler(Gesture gesture);
        public delegate void TouchDown2FingersHandler(Gesture gesture);
        public delegate void TouchUp2FingersHandler(Gesture gesture);
        public delegate void SimpleTap2FingersHandler(Gesture gesture);
        public delegate void DoubleTap2FingersHandler(Gesture gesture);
        public delegate void LongTapStart2FingersHandler(Gesture gesture);
        public delegate void LongTap2FingersHandler(Gesture gesture);
        public delegate void LongTapEnd2FingersHandler(Gesture gesture);
        public delegate void TwistHandler(Gesture gesture);
        public delegate void TwistEndHandler(Gesture gesture);
        public delegate void PinchHandler(Gesture gesture);
        public delegate void PinchInHandler(Gesture gesture);
        public delegate void PinchOutHandler(Gesture gesture);
        public delegate void PinchEndHandler(Gesture gesture);
        public delegate void DragStart2FingersHandler(Gesture gesture);
        public delegate void Drag2FingersHandler(Gesture gesture);
        public delegate void DragEnd2FingersHandler(Gesture gesture);
        public delegate void SwipeStart2FingersHandler(Gesture gesture);
        public delegate void Swipe2FingersHandler(Gesture gesture);
        public delegate void SwipeEnd2FingersHandler(Gesture gesture);
        public delegate void EasyTouchIsReadyHandler();
        public delegate void OverUIElementHandler(Gesture gesture);
        public delegate void UIElementTouchUpHandler(Gesture gesture);
    }

    /// <summary>A camera EasyTouch picks through.</summary>
    public class ECamera
    {
    }

    /// <summary>One touch gesture, as filled in by whoever feeds it.</summary>
    public class Gesture
    {
        public Vector2 startPosition;
        public Vector2 position;
        public Vector2 deltaPosition;
        public EasyTouch.SwipeDirection swipe;
        public float deltaPinch;
        public bool isOverGui;
        public GameObject pickedUIElement;
    }

    /// <summary>Raises onSwipeAction for each swipe fed through Swipe while enabled.</summary>
    public class QuickSwipe : MonoBehaviour
    {
        [Serializable]
        public class OnSwipeAction : UnityEvent<Gesture> { }

        public string quickActionName;
        public float sensibility = 1f;
        /// <summary>
        /// Nothing in this stub invokes onSwipeAction, while the real QuickSwipe raises it for the
        /// swipes it detects.
        /// </summary>
        public OnSwipeAction onSwipeAction = new OnSwipeAction();
    }

    /// <summary>Raises onPinchAction for each pinch fed through Pinch while enabled.</summary>
    public class QuickPinch : MonoBehaviour
    {
        [Serializable]
        public class OnPinchAction : UnityEvent<Gesture> { }
        /// <summary>
        /// Nothing in this stub invokes onPinchAction, while the real QuickPinch raises it for the
        /// pinches it detects.
        /// </summary>
        public OnPinchAction onPinchAction = new OnPinchAction();
    }
}
