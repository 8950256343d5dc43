/*
 * Sets the inertia of the ScrollRect on this object. While the list moves, it replaces the list's
 * velocity once with the speed stored in APPInit's static fields, then zeroes those fields.
 */
using UnityEngine;
using UnityEngine.UI;
public class SmoothScrollView : MonoBehaviour
{
        private ScrollRect _inputObject;

        private void Awake()
        {
            _inputObject = GetComponent<ScrollRect>();
            if (_inputObject == null)
            {
                Debug.LogError("没有找到滚动列表");
                // Throws when the same GameObject has no ScrollRect, which stops this component's
                // setup.
                throw new MissingComponentException();
            }
            
            _inputObject.decelerationRate = 0.08f;
        }

        private void LateUpdate()
        {
            // Runs only while the list already has a nonzero velocity, so a stored speed waits
            // until the list starts moving.
            if (isActiveAndEnabled && _inputObject !=null && _inputObject.velocity != Vector2.zero)
            {
                if (APPInit.currentXVelocity != 0 || APPInit.currentYVelocity != 0)
                {
                    Debug.Log("unity速度"+_inputObject.velocity);
                    _inputObject.velocity = new Vector2(APPInit.currentXVelocity, APPInit.currentYVelocity);
                    // Zeroing the fields makes each stored speed apply once, not every frame.
                    APPInit.currentXVelocity = 0;
                    APPInit.currentYVelocity = 0;
                    Debug.Log("原生速度"+_inputObject.velocity);
                }
            }
        }
    }
