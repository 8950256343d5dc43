/*
 * Drives the InterpolatedTransform on the same GameObject by calling its LateFixedUpdate on each
 * physics step, after fetching the component once in Start.
 */
using UnityEngine;

namespace Game2.Utils
{
    public class InterpolatedTransformUpdater : MonoBehaviour
    {
        private InterpolatedTransform _interpolatedTransform;

        private void Start()
        {
            _interpolatedTransform = GetComponent<InterpolatedTransform>();
        }

        private void FixedUpdate()
        {
            _interpolatedTransform.LateFixedUpdate();
        }
    }
}
