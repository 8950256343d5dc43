/*
 * Controls whether avatar rotation swipes take effect. Start finds the QuickSwipe component whose
 * action name matches, and OnSwipeEvent then sets its sensibility, so OnSwipeEvent relies on Start
 * having found a match.
 */
using UnityEngine;
using DG.Tweening;

namespace Avatar
{
    public class AvatarSwipeControl : MonoBehaviour
    {
        private HedgehogTeam.EasyTouch.QuickSwipe _quickSwipe;
        public bool scrollElementCanSwipe;
        private float _lastAngleY;

        private void Start()
        {
            var components= GetComponents<HedgehogTeam.EasyTouch.QuickSwipe>();
            foreach (var com  in components)
            {
                if (com.quickActionName == "AvatarRotationSwipe")
                {
                    _quickSwipe = com;
                    break;
                }
            }
        }

        public void OnSwipeEvent()
        {
            // Sensibility becomes 0 only when the pointer is over AvatarRect and
            // scrollElementCanSwipe is false; with the pointer there and the flag true, swipes
            // still rotate.
            if (!AppUtils.IsPointerOverGameObject("AvatarRect") || scrollElementCanSwipe)
            {
                _quickSwipe.sensibility = 1;
            }
            else
            {
                _quickSwipe.sensibility = 0;
            }
        }

        public void ResetRotation()
        {
            this.transform.DOLocalRotate(Vector3.zero, 0.2f);
        }
    }
}
