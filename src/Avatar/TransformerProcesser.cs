/*
 * Plays a two-stage avatar transformation effect. A sparkle prefab runs first, then a main prefab
 * whose end clips run when asked. HemshinProcesser.Play loads both stages but instantiates only
 * the sparkle under its own transform. Each frame, Update polls both stages' animators. When the
 * sparkle clip passes 80%, the extended callback builds the main stage; the main stage's end clips
 * begin only after Abort calls OnStatePostHandle. Each stage frees its instance and unloads unused
 * assets once its clip completes or when Release is called.
 */
using System;
using UnityEngine;

namespace Avatar
{
    /// <summary>
    /// Resolves prefab paths, choosing a taller variant when the screen's height-to-width ratio
    /// exceeds 1.8.
    /// </summary>
    public class HenshinRes
    {
        public const string Prefab = "FX/Prefab/";
        public const string BlingName = "fx_2D-3D_xing_High";
        public const string BlingName_1624 = "fx_2D-3D_xing_1624_High";
        public const string MainName = "fx_2D-3D_mohuPicture_High";
        public const string MainName_1624 = "fx_2D-3D_mohuPicture_1624_High";

        /// <summary>
        /// A 2400x1080 screen gives 2.22 and the 1624 prefab; 1920x1080 gives 1.78 and the default
        /// prefab.
        /// </summary>
        public static string MainFullName
        {
            get
            {
                if (Screen.height / (float)Screen.width > 1.8f)
                    return Prefab + MainName_1624;
                else
                    return Prefab + MainName;
            }
        }

        public static string BlingFullName
        {
            get
            {
                if (Screen.height / (float)Screen.width > 1.8f)
                    return Prefab + BlingName_1624;
                else
                    return Prefab + BlingName;
            }
        }
    }


    /// <summary>
    /// Sparkle stage: fires its callback once near the end of its clip, then tears itself down when
    /// the clip completes.
    /// </summary>
    public class BlingState
    {
        private Animator _lastAnimator;
        private GameObject _blingObject;
        private GameObject _blingCloneObject;
        private bool _isArrival;
        private bool _isFinish;
        private AvatarGender _gender;
        private Vector2 _avatarLocPosition;
        private Action _callbackAction;

        public bool IsFinish { get { return _isFinish; } }

        public BlingState(AvatarGender gender, Vector2 avatarLocPosition, Action callbackAction)
        {
            _gender = gender;
            _callbackAction = callbackAction;
            _avatarLocPosition = avatarLocPosition;

            if (_blingCloneObject)
                UnityEngine.Object.Destroy(_blingCloneObject);

            // Only the prefab asset is loaded here; nothing is instantiated until
            // OnStatePreHandle.
            _blingObject = ResLoader.Load<GameObject>(HenshinRes.BlingFullName, false);
        }

        /// <summary>
        /// Must run before OnStateProcessing, which returns false while no animator has been found.
        /// </summary>
        public void OnStatePreHandle(Transform root, Texture2D texture2D)
        {
            _blingCloneObject = UnityEngine.Object.Instantiate(_blingObject, root, false);
            _blingCloneObject.name = HenshinRes.BlingName;
            _lastAnimator = _blingCloneObject.GetComponentInChildren<Animator>();

            // Male avatars get a fixed local height and a slightly enlarged scale before the
            // shared offset below is applied.
            if (_gender == AvatarGender.Male)
            {
                var pos = _blingCloneObject.transform.localPosition;
                _blingCloneObject.transform.localPosition = new Vector3(pos.x, 0.035f, pos.z);
                _blingCloneObject.transform.localScale = new Vector3(1.07f, 1.07f, 1.07f);
            }

            // The avatar's local y is subtracted from the current height; for a male avatar at y
            // 0.5, the 0.035 becomes -0.465.
            var pos_1 = _blingCloneObject.transform.localPosition;
            _blingCloneObject.transform.localPosition = new Vector3(pos_1.x, pos_1.y - _avatarLocPosition.y, pos_1.z);

            _isArrival = false;
            _isFinish = false;

            // Without a texture, the prefab keeps the material it shipped with.
            if (texture2D == null)
                return;

            _blingCloneObject.transform.Find("girl_P").GetComponent<MeshRenderer>().material.mainTexture = texture2D;
        }

        /// <summary>
        /// Returns true only on the frame the clip completes and the stage is released; any other
        /// state name returns false, so timing starts only once the named clip is active.
        /// </summary>
        public bool OnStateProcessing()
        {
            if (_lastAnimator == null)
                return false;

            AnimatorStateInfo info = _lastAnimator.GetCurrentAnimatorStateInfo(0);

            if (!info.IsName("fx_anim_2D-3D_lizi_01")) return false;

            float time = info.normalizedTime;

            // _isArrival makes the callback fire once, even though normalizedTime stays at or
            // above 0.8 for many frames.
            if (time >= 0.8f && !_isArrival)
            {
                _callbackAction?.Invoke();
                _isArrival = true;

                NorrovelDebug.InfoGreen("Bling Invoke");
            }

            if (time >= 1f && !_isFinish)
            {
                // Release sets _isFinish, so later calls stop here and Update stops polling this
                // stage.
                Release();

                NorrovelDebug.InfoGreen("Bling finish");

                return true;
            }

            return false;
        }

        /// <summary>
        /// Also serves as an early teardown from HemshinProcesser, where the pending callback is
        /// dropped without being invoked.
        /// </summary>
        public void Release()
        {
            if (_blingCloneObject)
                UnityEngine.Object.Destroy(_blingCloneObject);

            _blingObject = null;
            _blingCloneObject = null;
            _callbackAction = null;
            _isFinish = true;
            _blingObject = null;
            _isArrival = false;
            _lastAnimator = null;

            Resources.UnloadUnusedAssets();
        }
    }

    /// <summary>
    /// Main stage: built by the sparkle callback, it stays on screen until OnStatePostHandle plays
    /// its end clips.
    /// </summary>
    public class MainState
    {
        private GameObject _mainObject;
        private GameObject _mainCloneObject;
        private Animator _lastAnimator;
        private Animator _textAnimator;
        private bool _isFinish;
        private Action _callback;
        private AvatarGender _gender;
        private Vector2 _avatarLocPosition;

        public MainState(AvatarGender gender, Vector2 avatarLocPosition)
        {
            _avatarLocPosition = avatarLocPosition;
            _gender = gender;

            if (!_mainCloneObject)
                UnityEngine.Object.Destroy(_mainCloneObject);

            _mainObject = ResLoader.Load<GameObject>(HenshinRes.MainFullName, false);
        }

        /// <summary>
        /// Applies the same male adjustment and avatar-height offset as the sparkle stage so both
        /// effects line up.
        /// </summary>
        public void OnStatePreHandle(Transform root, Texture2D texture2D = null)
        {
            _mainCloneObject = UnityEngine.Object.Instantiate(_mainObject, root, false);
            _mainCloneObject.name = HenshinRes.MainName;

            if (_gender == AvatarGender.Male)
            {
                var pos = _mainCloneObject.transform.localPosition;
                _mainCloneObject.transform.localPosition = new Vector3(pos.x, 0.035f, pos.z);
                _mainCloneObject.transform.localScale = new Vector3(1.07f, 1.07f, 1.07f);
            }

            var pos_1 = _mainCloneObject.transform.localPosition;
            _mainCloneObject.transform.localPosition = new Vector3(pos_1.x, pos_1.y - _avatarLocPosition.y, pos_1.z);

            _lastAnimator = _mainCloneObject.GetComponent<Animator>();

            _textAnimator = _mainCloneObject.transform.Find("wenzi").GetComponent<Animator>();

            _isFinish = false;

            if (texture2D == null)
                return;

            // The second renderer receives the texture through a named shader property rather than
            // mainTexture.
            _mainCloneObject.transform.Find("girl_P").GetComponent<MeshRenderer>().material.mainTexture = texture2D;
            _mainCloneObject.transform.Find("girl_P (1)").GetComponent<MeshRenderer>().material.SetTexture("_MainTex01", texture2D);
        }

        /// <summary>
        /// If neither animator exists, for example when called before the sparkle callback built
        /// this stage, the callback runs at once and the stage is marked finished. That also stops
        /// the pending sparkle callback from building it later.
        /// </summary>
        public void OnStatePostHandle(Action callback)
        {
            _callback = callback;
            bool result = false;

            if (_lastAnimator)
            {
                _lastAnimator.Play("fx_anim_2D-3D_mohuPicture_end", 0);
                result = true;
            }

            if (_textAnimator)
            {
                _textAnimator.Play("fx_anim_2D-3D_wenzi_end", 0);
                result = true;
            }

            if (!result)
            {
                _callback?.Invoke();
                _isFinish = true;
            }
        }

        /// <summary>
        /// Only the end clip counts, so the stage stays idle until OnStatePostHandle has started
        /// it; the callback runs before Release clears it.
        /// </summary>
        public bool OnStateProcessing()
        {
            if (_lastAnimator == null)
                return false;

            AnimatorStateInfo info = _lastAnimator.GetCurrentAnimatorStateInfo(0);

            if (!info.IsName("fx_anim_2D-3D_mohuPicture_end")) return false;

            float time = info.normalizedTime;

            if (time >= 1f && !_isFinish)
            {
                _callback?.Invoke();
                Release();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Unlike the sparkle stage, releasing here never invokes the stored callback.
        /// </summary>
        public void Release()
        {
            if (_mainCloneObject)
                UnityEngine.Object.Destroy(_mainCloneObject);

            _mainCloneObject = null;
            _mainObject = null;

            _lastAnimator = null;
            _textAnimator = null;
            _isFinish = true;
            _callback = null;

            NorrovelDebug.InfoGreen("Main finish");

            Resources.UnloadUnusedAssets();
        }

        public bool IsFinish { get { return _isFinish; } }
    }


    /// <summary>
    /// Owns both stages and polls them from Update; only one transformation runs at a time.
    /// </summary>
    public class HemshinProcesser : MonoBehaviour
    {
        private BlingState _blingState;
        private MainState _mainState;
        private Vector2 _avatarLocPosition;

        public void Play(AvatarGender gender, Vector2 avatarLocPosition, Texture2D texture2D = null, System.Action callback = null)
        {
            _avatarLocPosition = avatarLocPosition;
           
            // Releasing the previous stages first destroys their instances and drops the old
            // sparkle callback, so a replaced run cannot build its main stage.
            _blingState?.Release();
            _mainState?.Release();

            // The caller's callback is extended so the main stage is built when the sparkle stage
            // reaches 80% of its clip; the caller's action runs first, then the main stage is
            // instantiated unless it has already finished.
            callback += () =>
            {
                // The lambda reads the _mainState field when it runs, so it acts on whichever main
                // stage is current at that moment.
                if (!_mainState.IsFinish)
                    _mainState.OnStatePreHandle(transform, texture2D);
            };

            _blingState = new BlingState(gender,avatarLocPosition, callback);
            _mainState = new MainState(gender, avatarLocPosition);

            _blingState.OnStatePreHandle(transform, texture2D);
        }

        /// <summary>
        /// Starts the main stage's end clips; the given action runs when they finish, or
        /// immediately if the main stage was never built.
        /// </summary>
        public void Abort(Action onShowCharacterAction)
        {
            _mainState.OnStatePostHandle(onShowCharacterAction);
        }

        public void Release()
        {
            _blingState?.Release();
            _mainState?.Release();
        }

        /// <summary>
        /// Each stage reports finished once released, so polling stops by itself after teardown.
        /// </summary>
        void Update()
        {
            if (_blingState != null && !_blingState.IsFinish)
            {
                _blingState.OnStateProcessing();
            }

            if (_mainState != null && !_mainState.IsFinish)
                _mainState.OnStateProcessing();
        }
    }
}
