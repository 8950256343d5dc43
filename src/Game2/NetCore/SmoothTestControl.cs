/*
 * Moves a CharacterController back and forth along x between -7 and 10 at a fixed 100 Hz step
 * while rendering is capped at 30 fps. Each step also logs Unity's memory figures, which makes it
 * a rough test of how smooth movement looks and how much memory is used.
 */
using Game2.NetCore.Handler;
using UnityEngine;
using UnityEngine.Profiling;

namespace Game2.NetCore
{
    public class SmoothTestControl : MonoBehaviour
    {
        private long _lastTestTime;
        
        private bool _left = true;

        private CharacterController _characterController;

        private void Start()
        {
            // A 0.01 s step gives 100 FixedUpdate calls per second, so the 0.05 move per step is 5
            // units per second.
            Time.fixedDeltaTime = 0.01f;
            _characterController = GetComponent<CharacterController>();
            Application.targetFrameRate = 30;
        }

        private void UpdateLogic()
        {
            // True moves toward +x until x reaches 10, and false moves toward -x until x reaches
            // -7, which flips it back.
            if (!_left)
            {
                // The full 17-unit run from 10 to -7 takes 340 steps, about 3.4 seconds.
                _characterController.Move(new Vector3(-0.05f, 0, 0));
                if (_characterController.transform.position.x <= -7)
                {
                    _left = true;
                }
            }
            else
            {
                _characterController.Move(new Vector3(0.05f, 0, 0));
                if (_characterController.transform.position.x >= 10)
                {
                    _left = false;
                }
            }
        }

        private void FixedUpdate()
        {
            // Byte counts divided by 1024 twice give megabytes.
            Debug.Log("Total Reserved memory by Unity: " + Profiler.GetTotalReservedMemoryLong() / 1024f / 1024f + "MBytes");
            Debug.Log("- Allocated memory by Unity: " + Profiler.GetTotalAllocatedMemoryLong() / 1024f / 1024f + "MBytes");
            Debug.Log("- Reserved but not allocated: " + Profiler.GetTotalUnusedReservedMemoryLong() / 1024f / 1024f + "MBytes");

            long millisecond = RawSendHandler.GetMillisecond();
            if (_lastTestTime <= 0)
            {
                _lastTestTime = millisecond;
            }
            _lastTestTime = millisecond;
            UpdateLogic();
        }
    }
}
