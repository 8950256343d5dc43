/*
 * Watches layer 0 of a child Animator every frame and reports when the current clip starts and
 * ends through ActionClipAction. The callback gets 0 for a start or 1 for an end, along with a
 * running play count. Start finds the Animator and sets it up, and Update polls it. Loop decides
 * whether an ended clip is replayed from the beginning or its end is reported only once.
 */
using System;
using UnityEngine;
using XLua;

namespace Avatar {
    [Hotfix]
    public class AnimLoopControl : MonoBehaviour {
        /// <summary>
        ///     动作程序回调
        /// </summary>
        private Action<int, int> _actionClipAction;

        /// <summary>
        ///     动作播放次数
        /// </summary>
        private int _actionPlayCount;

        /// <summary>
        ///     是否循环
        /// </summary>
        private bool _loop;

        private Animator _animator;
        /// <summary>
        /// Baseline that is subtracted from the normalized time: 0 while a pass runs, and
        /// float.MaxValue after a non-looping end.
        /// </summary>
        private float _lastTime;
        /// <summary>
        /// Keeps the start callback to once per pass; only a looping replay clears it.
        /// </summary>
        private bool _throughStart;


        public Action<int, int> ActionClipAction {
            get => _actionClipAction;
            set => _actionClipAction = value;
        }

 

        public bool Loop {
            get => _loop;
            set => _loop = value;
        }

        private void ResolveClipActionInvoke() {
            if (_animator == null)
            {
                return;
            }
            var state = _animator.GetCurrentAnimatorStateInfo(0);

            var currentNormalizedTime = state.normalizedTime;
            // A start is only seen when the normalized time is at or below the baseline of 0, such
            // as on the frame right after playback begins at 0; if the first polled frame is
            // already past 0, that pass reports no start.
            if (currentNormalizedTime - _lastTime <= 0 && _throughStart == false) {
                NorrovelDebug.InfoLightblue("开始");
                _actionPlayCount++;
                _throughStart = true;
                ActionClipAction?.Invoke(0, _actionPlayCount);
            }

            // _lastTime is zero until the end fires, so this reads as normalized time reaching
            // 1.0 or more, e.g. 1.02 - 0 >= 1.
            if (currentNormalizedTime - _lastTime >= 1.0f) {
                NorrovelDebug.InfoGreen("结束");
                ActionClipAction?.Invoke(1, _actionPlayCount);
                // Without Loop, _lastTime is moved out of reach so the end callback fires once.
                if (Loop) {
                    _lastTime = 0;
                    // Replaying the same state by its hash at time 0 puts the normalized time back
                    // to 0, so on the next frame the start check fires and the count goes up.
                    _animator.Play(state.shortNameHash, 0, 0);
                    _throughStart = false;
                } else {
                    _lastTime = float.MaxValue;
                }
            }
        }

        private void Start() {
            _animator = transform.GetComponentInChildren<Animator>();
            _animator.runtimeAnimatorController = ResLoader.Load<RuntimeAnimatorController>("Animator/Test/B_body_angry_test_control");
            _animator.enabled = true;
            _animator.SetInteger("action",1);


        }

        private void Update() {
          ResolveClipActionInvoke();
        }
    }
}
