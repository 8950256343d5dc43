/*
 * Turns swipe handling on the shown stage's Character object on or off whenever a press begins
 * over UI. On such a press, Update disables every QuickSwipe on that character if the press lands
 * inside this object's RectTransform and ignore is false, and enables them otherwise. With no UI
 * camera, it disables them. Presses that start off UI leave the components as they were.
 */
using UnityEngine;
using HedgehogTeam.EasyTouch;

namespace Avatar
{
    public class AvatarSwipeOnOffControl : MonoBehaviour
    {
        public bool ignore;

        void GetQuickSwipeComponent(bool enable)
        {
            // The null-conditional chain leaves the array null when there is no shown stage or no
            // Character child, and then nothing is changed.
            QuickSwipe[] quickSwipe = AvCharacterCompany.Instance.FindShowStage()?.Find("Character")?.GetComponents<QuickSwipe>();
            if (quickSwipe != null)               
            {
                foreach (var item in quickSwipe)
                {
                    item.enabled = enable;
                }
            }
        }

        void Update()
        {
            if (Input.GetMouseButtonDown(0))
            {
                // Uses the first touch's finger id when a touch is active, otherwise the mouse pointer.
                if (UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject(Input.touchCount > 0 ? Input.GetTouch(0).fingerId : -1))
                {
                    var uiCam = UIAdapter.Camera;
                    if (uiCam == null)
                    {
                        GetQuickSwipeComponent(false);
                        return;
                    }
                    // Setting ignore makes a press inside this rect count as outside, so swipes
                    // stay enabled.
                    if (RectTransformUtility.RectangleContainsScreenPoint(transform.GetComponent<RectTransform>(), Input.mousePosition, uiCam) && !ignore)
                    {
                        GetQuickSwipeComponent(false);
                    }
                    else
                    {
                        GetQuickSwipeComponent(true);
                    }
                }
            }
        }
    }
}
