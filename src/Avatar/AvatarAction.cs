/*
 * Plays avatar actions. PlayAction puts an action's face and body animator controllers on the
 * avatar and lets them run. PlayActionByFrame poses the avatar at CaptureFrameNum by advancing the
 * animators and then freezing them. PlayIdleAction loads the idle controllers for the gender and
 * undoes the action's extras. Each play path copies the action's stored transform onto the
 * humanoid, turns on off-screen skinning for its meshes and places effect clones in a shared list
 * that later resets destroy. The derived class gets actions from a directory through a load
 * strategy, or pairs two characters whose start and end callbacks share counters.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using Avatar.Model;

namespace Avatar
{
    /// <summary>
    /// Holds one avatar's animators and its current action. The action object passed to a play
    /// method stays in _actionObject until the next call replaces it.
    /// </summary>
    public class AvatarAction
    {
        /// <summary>
        /// FrameCount returns this value only when it is positive. While it is 0, the length is
        /// worked out again from the body animator on every read.
        /// </summary>
        private float _frameCount = 0;
        /// <summary>
        /// Effect clones placed under the humanoid by AttachedEffect. DestroySelfEffectObj destroys
        /// and empties them, and ReplayEffect and PlayActionByFrame walk them.
        /// </summary>
        private List<GameObject> _effectObjList = new List<GameObject>();

        // 表情动画
        private Animator _emotionAnimator;
        // 身体动画
        private Animator _bodyAnimator;

        /// <summary>
        /// Last action given to PlayAction or PlayActionByFrame. The frame-number properties read
        /// it and return int.MaxValue while it is null.
        /// </summary>
        private AvatarActionObject _actionObject;
        private EmotionController _emotionController = new EmotionController();
        private const string AnimRootDir = "Animator/Avatar";
        private const string AnimAFaceIdlePath = "Animator/Avatar/A/Face/A_face_idle_control-01";
        private const string AnimABodyIdlePath = "Animator/Avatar/A/A_body_idle_control-01";
        private const string AnimBFaceIdlePath = "Animator/Avatar/B/Face/B_face_idle_control-01";
        private const string AnimBBodyIdlePath = "Animator/Avatar/B/B_body_idle_control-01";
        /// <summary>
        /// Skinned meshes whose updateWhenOffscreen was switched on by UpdateOffScreen, kept so a
        /// later call with null can switch them back off.
        /// </summary>
        private List<SkinnedMeshRenderer> _meshRenderers = new List<SkinnedMeshRenderer>();
        private bool _actionTextState;

        public bool ActionTextState
        {
            set { _actionTextState = value; }
            get { return _actionTextState; }
        }

        public Animator BodyAnimator
        {
            get { return _bodyAnimator; }
        }

        public Animator EmotionAnimator
        {
            get { return _emotionAnimator; }
        }

        public EmotionController EmotionController
        {
            get { return _emotionController; }
        }

        public AvatarAction(Animator emotionAnimator,
            Animator bodyAnimator, EmotionController emotionController)
        {
            _emotionAnimator = emotionAnimator;
            _bodyAnimator = bodyAnimator;
            _emotionController = emotionController;
        }

        /// <summary>
        /// Action length in frames at 30 frames per second; for example, a 2.5 s clip gives 75. It
        /// returns 0 when there is no body animator, no controller, or no clip whose name lacks
        /// idle.
        /// </summary>
        public float FrameCount
        {
            get
            {
                if (_frameCount > 0)
                {
                    return _frameCount;
                }

                if (_bodyAnimator == null)
                {
                    return 0;
                }

                var ctrl = _bodyAnimator.runtimeAnimatorController;
                if (ctrl == null)
                {
                    return 0;
                }

                // Clips whose name contains idle are dropped, so the fallback length comes from an
                // action clip.
                var animClips = ctrl.animationClips.Where(item => !item.name.Contains("idle")).ToList();//获取有动作动画
                if (animClips.Count <= 0)
                {
                    return 0;
                }

                // The clip now playing on layer 0 is preferred. If none is playing, the first
                // non-idle clip in the controller's list is used.
                var clipInfos = _bodyAnimator.GetCurrentAnimatorClipInfo(0);
                if (clipInfos.Length == 0)
                {
                    return animClips[0].length * 30;
                }

                return clipInfos[0].clip.length * 30;
            }
        }

        public int CaptureFrameNum
        {
            // Returns int.MaxValue when no action object is held.
            get { return _actionObject?.CaptureFrameNum ?? int.MaxValue; }
        }

        public int TextFrameNum
        {
            get
            {
                if (_actionObject == null)
                {
                    return int.MaxValue;
                }

                // A negative start frame is clamped to 0 and written back into the action object,
                // so later reads see 0 directly.
                if (_actionObject.TextFrameNum < 0)
                {
                    _actionObject.TextFrameNum = 0;
                }

                return _actionObject.TextFrameNum;
            }
        }

        public int TextEndFrameNum
        {
            get
            {
                if (_actionObject == null)
                {
                    return int.MaxValue;
                }

                // A negative end frame is replaced by the whole action length rounded down and
                // stored on the action object; for example, FrameCount 75.6 gives 75.
                if (_actionObject.TextEndFrameNum < 0)
                {
                    _actionObject.TextEndFrameNum = (int) Math.Floor(FrameCount);
                }

                return _actionObject.TextEndFrameNum;
            }
        }

        /// <summary>
        /// Starts the action in real time. Each controller on the action replaces the animator's
        /// controller, and its integer key and value are set; a null controller leaves that
        /// animator unchanged. Coroutines start only while the MonoBehaviour is active and enabled,
        /// so on an inactive host the dynamic bones are not toggled and emotion is not initialised.
        /// </summary>
        public void PlayAction(MonoBehaviour monoBehaviour, AvatarActionObject actionObject, Transform humanoid)
        {
            _actionObject = actionObject;
            if (actionObject.EmotionControl != null)
            {
                _emotionAnimator.runtimeAnimatorController = actionObject.EmotionControl;
                _emotionAnimator.enabled = true;
                _emotionAnimator.SetInteger(actionObject.EmotionKey, actionObject.EmotionValue);
            }
            if (actionObject.BodyControl != null)
            {
                _bodyAnimator.runtimeAnimatorController = actionObject.BodyControl;
                _bodyAnimator.enabled = true;
                _bodyAnimator.SetInteger(actionObject.BodyKey, actionObject.BodyValue);
            }

            if (actionObject.HumTransform != null)
            {
                ResetHumanoidTransform(actionObject.HumTransform.transform, humanoid);
            }

            // Turns the dynamic bones off until the end of the current frame and then back on,
            // across the pose and transform change made above.
            if (monoBehaviour.isActiveAndEnabled)
            {
                monoBehaviour.StartCoroutine(StopDynamicBone(humanoid));
            }

            UpdateOffScreen(humanoid);

            // AttachedEffect destroys the previous action's effects before cloning the new ones.
            AttachedEffect(actionObject, humanoid);
            
            if (monoBehaviour.isActiveAndEnabled) 
            {
                monoBehaviour.StartCoroutine(InitEmotion(actionObject, humanoid));
            }
        }

        /// <summary>
        /// Records blend shape weights before waiting one frame, then initialises the emotion
        /// controller with FrameCount. By then FrameCount can use the clip that the body animator
        /// is playing.
        /// </summary>
        IEnumerator InitEmotion(AvatarActionObject actionObject, Transform humanoid)
        {
            _emotionController.RecordBlendShapeWeight(actionObject, humanoid);
            yield return null;
            _emotionController.init(actionObject, humanoid,FrameCount);
        }

        /// <summary>
        /// Poses the avatar at CaptureFrameNum without a coroutine. Each animator is enabled,
        /// advanced by CaptureFrameNum/30 seconds, disabled, and advanced the same amount again;
        /// frame 45 gives 1.5 s per Update. The effect animators get the same treatment, and their
        /// particle systems are stopped.
        /// </summary>
        public void PlayActionByFrame(AvatarActionObject actionObject, Transform humanoid)
        {
            _actionObject = actionObject;
            if (actionObject.EmotionControl != null)
            {
                _emotionAnimator.runtimeAnimatorController = actionObject.EmotionControl;
                _emotionAnimator.enabled = true;
                _emotionAnimator.SetInteger(actionObject.EmotionKey, actionObject.EmotionValue);
                _emotionAnimator.Update(actionObject.CaptureFrameNum / 30f);
                _emotionAnimator.enabled = false;
                _emotionAnimator.Update(actionObject.CaptureFrameNum / 30f);
            }
            if (actionObject.BodyControl != null)
            {
                _bodyAnimator.runtimeAnimatorController = actionObject.BodyControl;
                _bodyAnimator.enabled = true;
                _bodyAnimator.SetInteger(actionObject.BodyKey, actionObject.BodyValue);
                _bodyAnimator.Update(actionObject.CaptureFrameNum / 30f);
                _bodyAnimator.enabled = false;
                _bodyAnimator.Update(actionObject.CaptureFrameNum / 30f);
            }
                
            if (actionObject.HumTransform != null)
            {
                ResetHumanoidTransform(actionObject.HumTransform.transform, humanoid);
            }

            UpdateOffScreen(humanoid);
            AttachedEffect(actionObject, humanoid);
            // Runs after AttachedEffect, so the loop walks the clones just attached for this
            // action.
            foreach (var obj in _effectObjList)
            {
                var animators = obj.GetComponentsInChildren<Animator>();
                foreach(var anim in animators)
                {
                    anim.Update(actionObject.CaptureFrameNum / 30f);
                    anim.enabled = false;
                    anim.Update(actionObject.CaptureFrameNum / 30f);
                }

                var particles = obj.GetComponentsInChildren<ParticleSystem>();
                foreach (var particle in particles)
                {
                    particle.Stop();
                }
            }
        }

        /// <summary>
        /// If the body controller's name already contains body_idle, only the transform, effects
        /// and emotion are reset, and the controllers and off-screen meshes are left as they are.
        /// Otherwise the idle controllers are loaded from Resources: Female selects the B paths and
        /// any other gender the A paths.
        /// </summary>
        public void PlayIdleAction(AvatarGender gender, Transform humanoid)
        {
            if(_bodyAnimator.runtimeAnimatorController != null && _bodyAnimator.runtimeAnimatorController.name.Contains("body_idle"))
            {
                ResetHumanoidTransform(null, humanoid);
                DestroySelfEffectObj();
                this.EmotionController.Clear();
                return;
            }

            var isfemale = gender == AvatarGender.Female;
            _bodyAnimator.runtimeAnimatorController =
                Resources.Load<RuntimeAnimatorController>(isfemale ? AnimBBodyIdlePath : AnimABodyIdlePath);
            _bodyAnimator.enabled = true;
            // The face idle controller is loaded only when an emotion animator exists.
            if(_emotionAnimator != null)
            {
                _emotionAnimator.runtimeAnimatorController =
                    Resources.Load<RuntimeAnimatorController>(isfemale ? AnimBFaceIdlePath : AnimAFaceIdlePath);
                _emotionAnimator.enabled = true;
            }
            ResetHumanoidTransform(null, humanoid);
            DestroySelfEffectObj();
            this.EmotionController.Clear();
            // Passing null switches updateWhenOffscreen back off on the meshes recorded by the
            // last play call.
            UpdateOffScreen(null);
        }

        /// <summary>
        /// Drops both animator references, so FrameCount returns 0 afterwards. It then clears
        /// emotion, releases the held action object, destroys the effects and restores the
        /// off-screen flags.
        /// </summary>
        public void Release()
        {
            _bodyAnimator = null;
            _emotionAnimator = null;
            this.EmotionController.Clear();
            _actionObject?.Release();
            DestroySelfEffectObj();
            UpdateOffScreen(null);
        }

        /// <summary>
        /// The humanoid being written is src, and dst supplies the values. A null dst resets src to
        /// the local origin, identity rotation and unit scale.
        /// </summary>
        private void ResetHumanoidTransform(Transform dst, Transform src)
        {
            if (dst != null)
            {
                src.localPosition = dst.localPosition;
                src.localRotation = dst.localRotation;
                src.localScale = dst.localScale;
            }
            else
            {
                src.localPosition = new Vector3(0, 0, 0);
                src.localRotation = Quaternion.identity;
                src.localScale = Vector3.one;
            }
        }

        /// <summary>
        /// Disables every DynamicBone under src and waits until the end of the frame. It then
        /// re-enables the same bones that were disabled.
        /// </summary>
        public IEnumerator StopDynamicBone(Transform src)
        {
            var bones = src.GetComponentsInChildren<DynamicBone>();
            foreach (var bone in bones)
            {
                bone.enabled = false;
            }
            yield return new WaitForEndOfFrame();
            foreach (var bone in bones)
            {
                bone.enabled = true;
            }
        }

        /// <summary>
        /// Leaves the previous effects in place when humanoid is null or its first child has no
        /// direct child named Bip001. Past that check, old effects are destroyed even if the new
        /// action carries no effect object.
        /// </summary>
        private void AttachedEffect(AvatarActionObject actionObject, Transform humanoid)
        {
            if (humanoid == null)
            {
                return;
            }

            if (humanoid.GetChild(0).Find("Bip001") == null)
            {
                return;
            }

            DestroySelfEffectObj();
            var obj = actionObject.EffectObject;
            if (obj == null)
            {
                return;
            }
            // AvatarHelper.PolishingObject receives the first child, the effect transform and the
            // list. Every object the list holds afterwards is activated.
            AvatarHelper.PolishingObject(humanoid.GetChild(0), obj.transform, _effectObjList);
            foreach (var effectObj in _effectObjList)
            {
                effectObj.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Turning each effect off and on restarts the components that begin playing when they are
        /// enabled.
        /// </summary>
        public void ReplayEffect()
        {
            foreach (var effectObj in _effectObjList)
            {
                effectObj.gameObject.SetActive(false);
                effectObj.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Destroy takes effect at the end of the frame, but the list is cleared at once, so no
        /// later call walks these objects.
        /// </summary>
        private void DestroySelfEffectObj()
        {
            foreach (var obj in _effectObjList)
            {
                UnityEngine.Object.Destroy(obj);
            }
            _effectObjList.Clear();
        }

        public void SetCamera(ActionCameraData cameraData)
        {
            // A null cameraData or a fieldOfView of 0 leaves the camera unchanged. Otherwise the
            // shared camera gets the local pose, field of view, clip planes and HDR flag copied
            // from it.
            if (cameraData == null || cameraData.fieldOfView == 0)
            {
                return;
            }
            var camera = AvCharacterCompany.Instance.FindCamera;
            camera.transform.localPosition = cameraData.localPosition;
            camera.transform.localRotation = cameraData.localRotation;
            camera.fieldOfView = cameraData.fieldOfView;
            camera.farClipPlane = cameraData.farClipPlane;
            camera.nearClipPlane = cameraData.nearClipPlane;
            camera.allowHDR = cameraData.allowHDR;
        }

        /// <summary>
        /// With a humanoid, the recorded list is replaced by that humanoid's skinned meshes, each
        /// set to keep updating off screen; earlier entries are dropped without being switched
        /// back. With null, each recorded mesh that still exists is set back to false, and the list
        /// is emptied.
        /// </summary>
        public void UpdateOffScreen(Transform humanoid = null)
        {
            //解决离屏状态下播放动画时出现动画停止的问题
            if (humanoid != null)
            {
                _meshRenderers.Clear();
                _meshRenderers.AddRange(humanoid.GetComponentsInChildren<SkinnedMeshRenderer>());
                foreach (var meshRenderer in _meshRenderers)
                {
                    meshRenderer.updateWhenOffscreen = true;
                }
            }
            else
            {
                foreach (var meshRenderer in _meshRenderers)
                {
                    // A destroyed mesh compares equal to null through Unity's object equality, so
                    // it is skipped.
                    if (meshRenderer != null)
                    {
                        meshRenderer.updateWhenOffscreen = false;
                    }
                }
                _meshRenderers.Clear();
            }
        }
    }

    /// <summary>
    /// Adds loading of actions by directory through the IAvAssetLoadStrategy given to the
    /// constructor, and static helpers that play one paired action on two characters.
    /// </summary>
    public class AvatarActionImpl : AvatarAction
    {
        readonly IAvAssetLoadStrategy _loadStrategy;
        public bool IsCaptured = false;
        public AvatarActionImpl(IAvAssetLoadStrategy loadStrategy, Animator emotionAnimator, Animator bodyAnimator, EmotionController emotionController) : base(emotionAnimator, bodyAnimator, emotionController)
        {
            _loadStrategy = loadStrategy;
        }

        /// <summary>
        /// 播放动画
        /// </summary>
        /// <param name="dir">动作目录</param>
        /// <param name="gender">播放的动作是男性动画还是女性动画</param>
        /// <param name="humanoid">人物角色</param>
        public AvatarActionObject PlayAction(MonoBehaviour monoBehaviour,string dir, AvatarGender gender, Transform humanoid)
        {
            // The base PlayAction stores the created object as the current action, and the same
            // object is returned to the caller.
            var actionObj = _loadStrategy.CreateActionObject(dir,gender);
            PlayAction(monoBehaviour,actionObj, humanoid);
            return actionObj;
        }

        public void PlayActionByFrame(string dir, AvatarGender gender, Transform humanoid)
        {
            var actionObj = _loadStrategy.CreateActionObject(dir, gender);
            PlayActionByFrame(actionObj, humanoid);
        }

        /// <summary>
        /// 静态播放方法,在游戏中按照指定设计规格设计
        /// </summary>
        public static void PlayAction(string dir, AvatarCharacterControl first,
                                AvatarCharacterControl second, bool loop = false, Action<int, AvatarCharacterControl, AvatarCharacterControl> callback = null, string extra = null, bool notMy = false)
        {
            // Builds both halves of the pair from the first character's asset service, using both
            // genders. A null result shows a tip, and neither character plays.
            var doubleObj = first.AvAssetBundleService.CreateDoubleActionObject(dir, first.Gender, second.Gender);
            if (doubleObj == null)
            {
                MessageBoxExtension.ShowTip("啊哦,好像出错了~", 30, 1.5f);
                return;
            }

            // Both handlers capture these counters. Result 0 from whichever character reports
            // first invokes callback once. For result 1, the first report from either character
            // only counts, and the second invokes callback.
            int startCount = 0;
            int endCount = 0;
            // extra goes to this character unless notMy is true, in which case the second
            // character receives it.
            first.PlayAction(doubleObj.FirstActionObject, false, (result, playCount, control) =>
            {
                switch (result)
                {
                    case 0:
                        if (startCount <= 0)
                        {
                            startCount++;
                            callback?.Invoke(result, first, second);
                        }
                        break;
                    case 1:
                        if (endCount <= 0)
                        {
                            endCount++;
                        }
                        else if (endCount <= 1)
                        {
                            callback?.Invoke(result, first, second);
                            endCount++;
                            // When looping, both characters replay, each passed true only if it
                            // sent the report that fired the end callback. Both counters then
                            // reset for the next round.
                            if (loop)
                            {
				first.Replay(control == first);
                                second.Replay(control == second);
                                startCount = 0;
                                endCount = 0;
                            }
                        }
                        break;
                }
            }, notMy ? null : extra, () =>
            {
                // Only startCount is reset here, so a later result 0 invokes callback again while
                // the end count carries on.
                startCount = 0;
            });
            // Same counting as the first handler; extra is passed here only when notMy is true.
            second.PlayAction(doubleObj.SecondActionObject, false, (result, playCount, control) =>
            {
                switch (result)
                {
                    case 0:
                        if (startCount <= 0)
                        {
                            startCount++;
                            callback?.Invoke(result, first, second);
                        }
                        break;
                    case 1:
                        if (endCount <= 0)
                        {
                            endCount++;
                        }
                        else if (endCount <= 1)
                        {
                            callback?.Invoke(result, first, second);
                            endCount++;
                            if (loop)
                            {
					first.Replay(control == first);
                                second.Replay(control == second);
                                startCount = 0;
                                endCount = 0;
                            }
                        }
                        break;
                }
            }, notMy ? extra : null, () =>
            {
                startCount = 0;
            });
        }

        /// <summary>
        /// 静态播放方法,节点截图使用
        /// </summary>
        /// <param name="extra">特效资源路径</param>
        public static void PlayActionByFrame(string dir, AvatarCharacterControl first, AvatarCharacterControl second, string extra = null)
        {
            // A null pair returns without playing anything or showing a tip.
            var doubleObj = first.AvAssetBundleService.CreateDoubleActionObject(dir, first.Gender, second.Gender);
            if (doubleObj == null)
            {
                return;
            }

            // The second half takes the first half's capture frame, so both characters freeze at
            // the same frame; only the first character receives extra.
            doubleObj.SecondActionObject.CaptureFrameNum = doubleObj.FirstActionObject.CaptureFrameNum;
            first.PlayActionByFrame(doubleObj.FirstActionObject, extra);
            second.PlayActionByFrame(doubleObj.SecondActionObject, null);
        }
    }
}
