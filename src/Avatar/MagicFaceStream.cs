/*
 * Runs a staged "magic face" visual sequence of Trail, Boom, Water and Character on this
 * GameObject. Each public step method spawns effect prefabs as children, or animates the child
 * named "My", and records the step in _lastStreamStep. Update then polls that step every frame and
 * raises the matching callback, either from Animator progress or from elapsed wall-clock
 * milliseconds. Only the Character step ends on its own by returning to None; the caller moves on
 * by invoking the next step method. BgMall and Camera must be set before Trail or Boom, and
 * Release tears everything down.
 */
using UnityEngine;

namespace Avatar
{
    /// <summary>
    /// 魔幻脸
    /// </summary>
    public class MagicFaceStream : MonoBehaviour
    {
        private const string MagicPrefab = "FX/Prefab/";

        /// <summary>
        /// 划动
        /// </summary>
        private const string MagicTrailEffect = "FX/Prefab/MagicTrailEffect";

        /// <summary>
        /// 爆炸
        /// </summary>
        private const string MagicBoomEffect = "FX/Prefab/MagicBoomEffect";

        /// <summary>
        /// 魔术师
        /// </summary>
        private const string MagicWaterEffect = "FX/Prefab/MagicWaterEffect";

        /// <summary>
        /// 底图
        /// </summary>
        private const string MagicPicture = "FX/Prefab/MagicBPictureEffect";

        /// <summary>
        /// 底图
        /// </summary>
        private const string MagicPictureMax = "FX/Prefab/MagicBPictureEffectMax";

        /// <summary>
        /// Resources path loaded onto BgMall's material when UpdateBgMall runs with useNormal left
        /// true.
        /// </summary>
        private const string Bg = "UI/Avatar/avatar_dt_btn_fenxiang";

        private Animator _lastAnimator;
        /// <summary>
        /// Holds seconds during Trail, taken from the clip length, but milliseconds during Boom and
        /// Water, where it is compared against Timestamp differences.
        /// </summary>
        private float _animTotalTime;
        /// <summary>
        /// Together with _arrivalFaceCenter2, this makes each of the two Trail thresholds fire only
        /// once per loop pass.
        /// </summary>
        private bool _arrivalFaceCenter1;
        private bool _arrivalFaceCenter2;
        /// <summary>
        /// Keeps OnShowBottomBarAction to a single call per Character run.
        /// </summary>
        private bool _arrivalMove;

        private MagicStreamStep _lastStreamStep;
        /// <summary>
        /// Millisecond Timestamp at which the current Boom or Water period started. Update moves it
        /// forward each time a period completes.
        /// </summary>
        private long _lastTime;
        private Material _renderTextureMat;

        /// <summary>
        /// 背景img
        /// </summary>
        public Transform BgMall;

        /// <summary>
        /// Raised twice per pass of the Trail loop, at 2.27 s and at 6.6 s into the clip.
        /// </summary>
        public System.Action OnTrailFinishAction { get; set; }

        public System.Action OnBoomFinishAction { get; set; }

        public System.Action OnWaterFinishAction { get; set; }

        public System.Action OnFinalFinishAction { get; set; }

        /// <summary>
        /// 显示底bar动作
        /// </summary>
        public System.Action OnShowBottomBarAction { get; set; }

        /// <summary>
        /// 时间戳
        /// </summary>
        private long Timestamp
        {
            // Milliseconds since 1970-01-01 UTC. Ticks count 100 ns units, so dividing by 10000
            // gives ms; a gap of 29,000,000 ticks is 2900 ms.
            get
            {
                var dt = System.DateTime.Now;
                dt = dt.ToUniversalTime();
                var timespan = (long) (dt.Ticks - new System.DateTime(1970, 1, 1).Ticks) / 10000;
                return timespan;
            }
        }

        public Camera Camera { get; set; }

        public void Trail()
        {
            // The empty default name matches every effect path, so all earlier effect clones are
            // removed first.
            DestroyAllExcept();

            ToMagicTrailEffect();
            _lastStreamStep = MagicStreamStep.Trail;
            
            // The background is hidden here and shown again only by Boom.
            BgMall.gameObject.SetActive(false);
            Camera.allowHDR = false;
        }

        /// <summary>
        /// A null or empty path returns without touching any state. Otherwise the texture is loaded
        /// from the file and the Texture overload runs.
        /// </summary>
        public void Boom(string localFullName = null)
        {
            if (string.IsNullOrEmpty(localFullName))
            {
                return;
            }

            Boom(new FileLoadStrategy().LoadTexture(localFullName) as Texture2D);
        }

        public void Boom(Texture texture)
        {
            DestroyAllExcept();
            // Passing false swaps the background texture to the mask texture instead of Bg.
            UpdateBgMall(false);

            ToMagicPictureEffect(texture);
            ToMagicBoomEffect();

            BgMall.gameObject.SetActive(true);
            Camera.allowHDR = true;
            _lastTime = Timestamp;
            _lastStreamStep = MagicStreamStep.Boom;
            // 2900 ms, so OnBoomFinishAction fires roughly every 2.9 s for as long as the step
            // stays Boom.
            _animTotalTime = 2.9f * 1000;
        }

        public void Water()
        {
            // Effects from Boom are not cleared first, so the water effect joins them.
            ToMagicWaterEffect();

            _lastTime = Timestamp;
            _lastStreamStep = MagicStreamStep.Water;
            // 700 ms between OnWaterFinishAction calls.
            _animTotalTime = 0.7f * 1000;
        }

        /// <summary>
        /// 魔术师
        /// </summary>
        public void Character()
        {
            ToCharacterEffect();
            // Restores the Bg texture on the background.
            UpdateBgMall();
            _arrivalMove = false;
            _lastStreamStep = MagicStreamStep.Character;
        }

        /// <summary>
        /// 停
        /// </summary>
        public void Release()
        {
            DestroyAllExcept();
            OnTrailFinishAction = null;
            OnBoomFinishAction = null;
            OnWaterFinishAction = null;
            OnFinalFinishAction = null;
            _lastStreamStep = MagicStreamStep.None;

            // The child "My" must exist, otherwise gameObject is read from a null Transform.
            // Removing its Animator means the next Character call adds a new one.
            var my = transform.Find("My").gameObject;
            var animator = my.GetComponent<Animator>();
            if (animator != null)
            {
                DestroyImmediate(animator);
            }

            Resources.UnloadUnusedAssets();
        }

        /// <summary>
        /// A string's Contains check with "" is always true, so the default clears all five effect
        /// kinds. A non-empty name clears only the effects whose path contains that name.
        /// </summary>
        private void DestroyAllExcept(string prefabName = "")
        {
            if (MagicTrailEffect.Contains(prefabName))
            {
                DestroyPrefab("MagicTrailEffect(Clone)");
            }

            if (MagicBoomEffect.Contains(prefabName))
            {
                DestroyPrefab("MagicBoomEffect(Clone)");
            }

            if (MagicWaterEffect.Contains(prefabName))
            {
                DestroyPrefab("MagicWaterEffect(Clone)");
            }

            if (MagicPicture.Contains(prefabName))
            {
                DestroyPrefab("MagicBPictureEffect(Clone)");
            }

            if (MagicPictureMax.Contains(prefabName))
            {
                DestroyPrefab("MagicBPictureEffectMax(Clone)");
            }
        }

        /// <summary>
        /// The name is searched among direct children; Unity names an instantiated copy after its
        /// prefab with "(Clone)" appended, which is how the step methods' instances are found.
        /// </summary>
        private void DestroyPrefab(string prefabName)
        {
            var trans = transform.Find(prefabName);
            if (trans == null)
            {
                return;
            }
            // Destroy is deferred to the end of the frame, so the old object still exists during
            // the rest of this frame.
            Destroy(trans.gameObject);
        }

        private void ToMagicTrailEffect()
        {
            _arrivalFaceCenter1 = false;
            _arrivalFaceCenter2 = false;

            var effect = Instantiate(ResLoader.Load<Transform>(MagicTrailEffect, false));
            if (effect.transform != null)
            {
                // Passing false keeps the prefab's local position, rotation and scale relative to
                // this object.
                effect.transform.SetParent(transform, false);
            }

            var animator = effect.GetComponent<Animator>();
            // Takes the length in seconds of the controller's first clip, which Update multiplies
            // by the normalized time.
            _animTotalTime = animator.runtimeAnimatorController.animationClips[0].length;
            animator.enabled = true;
            _lastAnimator = animator;
        }

        private void ToMagicBoomEffect()
        {
            var effect = Instantiate(ResLoader.Load<Transform>(MagicBoomEffect, false));
            if (effect.transform != null)
            {
                effect.transform.SetParent(transform, false);
            }
        }

        private void ToMagicPictureEffect(string localFullName)
        {
            if (string.IsNullOrEmpty(localFullName))
            {
                return;
            }

            ToMagicPictureEffect(new FileLoadStrategy().LoadTexture(localFullName));
        }

        private void ToMagicPictureEffect(Texture texture)
        {
            // The choice follows the screen's width-to-height ratio. For example, 1080x2340 gives
            // 0.46, below 0.562, so the Max prefab is used, while 1080x1920 gives 0.5625 and picks
            // the normal one.
            var magicPath = (float)Screen.width / (float)Screen.height < 0.562f ? MagicPictureMax : MagicPicture;
            var effect = Instantiate(ResLoader.Load<Transform>(magicPath, false));
            if (effect.transform != null)
            {
                effect.transform.SetParent(transform, false);
            }

            if (!effect || effect.childCount <= 0)
            {
                return;
            }

            var child = effect.GetChild(0);
            var meshRenderer = child.GetComponent<MeshRenderer>();
            if (meshRenderer)
            {
                // Reading material gives this renderer its own material instance, so the texture
                // change does not reach the shared asset.
                meshRenderer.material.mainTexture = texture;
            }
        }

        private void UpdateBgMall(bool useNormal = true)
        {
            if (BgMall == null)
            {
                return;
            }

            var meshRenderer = BgMall.gameObject.GetComponent<MeshRenderer>();
            // The mask texture comes from a fixed Resources path; only the Bg texture has a named
            // constant.
            meshRenderer.material.mainTexture = Resources.Load<Texture>(useNormal ? Bg : "FX/Texture/fx_tex_mask_1");
        }

        /// <summary>
        /// 未知动画
        /// </summary>
        private void ToMagicWaterEffect()
        {
            var effect = Instantiate(ResLoader.Load<Transform>(MagicWaterEffect, false));
            if (effect.transform != null)
            {
                effect.transform.SetParent(transform, false);
            }
        }

        private void ToCharacterEffect()
        {
            // Reuses an existing Animator on "My" or adds one. After Release it is always added
            // again.
            var my = transform.Find("My").gameObject;
            var animator = my.GetComponent(typeof(Animator)) as Animator;
            if (animator == null)
            {
                animator = my.AddComponent(typeof(Animator)) as Animator;
            }

            // AlwaysAnimate keeps the movement advancing even when "My" is off screen, so the 0.6
            // and 1.0 progress checks in Update are still reached.
            animator.cullingMode = AnimatorCullingMode.AlwaysAnimate;
            animator.updateMode = AnimatorUpdateMode.Normal;
            animator.runtimeAnimatorController =
                ResLoader.Load<RuntimeAnimatorController>("FX/Animator/fx_controller_PictureToModel_PeopleMove", false);
            animator.Play("PeopleMove");
            animator.enabled = true;
            _lastAnimator = animator;
        }

        private void Update()
        {
            if (_lastStreamStep == MagicStreamStep.Trail)
            {
                // Progress is measured only once the Animator is in the Trail_loop state; any
                // intro state is ignored.
                var stateInfo = _lastAnimator.GetCurrentAnimatorStateInfo(0);
                if (!stateInfo.IsName("Trail_loop"))
                {
                    return;
                }

                // While looping, normalizedTime counts completed loops in its whole part. The
                // fraction gives the position in the current pass, and an exact whole number such
                // as 2.0 is treated as the end of a pass (1) rather than its start.
                var norTime = stateInfo.normalizedTime;
                if (norTime > 1)
                {
                    norTime = norTime - (int) stateInfo.normalizedTime;
                    if (norTime == 0)
                    {
                        norTime = 1;
                    }
                }

                // Converts to seconds. For example, a fraction of 0.5 on an 8 s clip gives 4 s,
                // which passes 2.27 but not 6.6, so only the first callback has fired.
                var time = norTime * _animTotalTime;
                if (time < 2.27)
                {
                    // Dropping below 2.27 s means a new pass has begun, so both thresholds are
                    // armed again.
                    _arrivalFaceCenter1 = false;
                    _arrivalFaceCenter2 = false;
                }
                else if (time >= 2.27 && !_arrivalFaceCenter1)
                {
                    _arrivalFaceCenter1 = true;
                    OnTrailFinishAction?.InvokeGracefully();
                    NorrovelDebug.InfoGreen("TrailLoop 1");
                }
                
                if (time >= 6.6 && !_arrivalFaceCenter2)
                {
                    NorrovelDebug.InfoGreen("TrailLoop 2");
                    OnTrailFinishAction?.InvokeGracefully();
                    _arrivalFaceCenter2 = true;
                }
            }
            else if (_lastStreamStep == MagicStreamStep.Boom)
            {
                var time = Timestamp;
                // When at least _animTotalTime ms have passed, the callback fires and the period
                // restarts from now. It keeps repeating until another step is chosen.
                if (time - _lastTime >= _animTotalTime)
                {
                    NorrovelDebug.InfoGreen(_lastStreamStep.ToString());
                    OnBoomFinishAction?.InvokeGracefully();
                    _lastTime = time;
                }
            }
            else if (_lastStreamStep == MagicStreamStep.Water)
            {
                var time = Timestamp;
                if (time - _lastTime >= _animTotalTime)
                {
                    OnWaterFinishAction?.InvokeGracefully();
                    NorrovelDebug.InfoGreen("Water");
                    _lastTime = time;
                }
            }
            else if (_lastStreamStep == MagicStreamStep.Character)
            {
                var stateInfo = _lastAnimator.GetCurrentAnimatorStateInfo(0);
                // At 60% of PeopleMove the bottom bar is shown once.
                if (stateInfo.normalizedTime >= 0.6f)
                {
                    if (!_arrivalMove)
                    {
                        OnShowBottomBarAction?.InvokeGracefully();
                    }

                    _arrivalMove = true;
                }

                // When the clip completes, the final callback fires and the step becomes None,
                // which stops further polling.
                if (stateInfo.normalizedTime >= 1)
                {
                    NorrovelDebug.InfoGreen(_lastStreamStep.ToString());
                    OnFinalFinishAction?.InvokeGracefully();
                    _lastStreamStep = MagicStreamStep.None;
                }
            }
        }
    }
}
