/*
 * Turns a user's face photo into an animated handoff to the 3D avatar while the server builds the
 * figure. Create instantiates the prefab, and Init starts a once-per-second Check poll and listens
 * for the face-ready message; DidShow then computes a 750-wide reference screen and loads the
 * photo. StartMoveRotateScale tweens the photo so the two stored face points line up with the
 * avatar's face, captures the screen, starts the HemshinProcesser effect and requests the upload
 * result. Check finishes only after both the result and the face-ready signal have arrived,
 * failures go through HandleError, and both paths end in DestroyElement.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Avatar;
using DG.Tweening;
using HedgehogTeam.EasyTouch;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening.Core;

public class UI_Avatar2D3DTransAnimElement : MonoBehaviour {
    private static string PATH = "Prefab/UIPrefab/Panel/UI_Avatar2D3DTransAnimElement";

    [SerializeField]
    public Image UserImage;

    [SerializeField]
    public Text TipText;

    [SerializeField]
    public Image UserImageBg;

    [SerializeField]
    public Button BackButton;

    public Action StartCaptureAction;

    public Action EndCaptureAction;

    public Action OnFinalFinishAction;

    public Action OnShowBottonbarAction;
    
    public Action<MagicFaceStream, UserFigureVO> OnWaterFinishAction;

    public Action<UserFigureVO> OnBoomFinishAction;

    public Action<UserFigureVO, List<AvatarRecommendHeadFigure>> OnTrailFinishAction;

    public Action OnAnimFail;

    private bool _finishUpload;

    private UI_Avatar2D3DTransAnimElementData mData;

    /// <summary>
    /// Set by DestroyElement; callbacks, message handlers and the tween completion check it so
    /// nothing runs against a torn-down element.
    /// </summary>
    private bool _close;

    private bool _facePrepare; //人脸是否准备好,用于动画结合使用

    private bool _requestBack; //请求后端给响应

    private UserFigureVO _figure;

    private List<AvatarRecommendHeadFigure> _recommendList;

    /// <summary>
    /// Static, so every instance shares it: the target distance in reference units between the two
    /// face points once scaled, set in DidShow.
    /// </summary>
    private static float _avatarFaceDistance;

    /// <summary>
    /// Reference screen in UI units: width fixed at 750, height scaled by the device aspect ratio.
    /// </summary>
    private Vector2 ScreenSize;

    private HemshinProcesser _hemshinProcesser;

    private Texture2D _captureTexture2D;
    
    /// <summary>
    /// The open retry dialog, if any, kept so the screen capture can hide it for the shot.
    /// </summary>
    private UI_AppCommonDialog _appCommonDialog;

    private void Init(UI_Avatar2D3DTransAnimElementData data) {
        mData = data;
        MsgMgr.AddListener(UIEventID.Avatar2D3DFaceReady, Avatar2D3DFaceReady);
        // Polls Check every second, starting one second in, until both the result and the
        // face-ready signal are in.
        InvokeRepeating(nameof(Check), 1f, 1f);
    }

    public static UI_Avatar2D3DTransAnimElement Create(UI_Avatar2D3DTransAnimElementData data) {
        var obj = ResLoader.LoadAndCreat(PATH);
        var element = obj.GetComponent<UI_Avatar2D3DTransAnimElement>();
        element.Init(data);
        return element;
    }

    public void DidShow() {
        _facePrepare = false;

        // E.g. a 1080x1920 screen gives 750 x 1333.3, matching the 750-wide image set up in
        // StartMoveRotateScale.
        var imageRect = new Rect(0f, 0f, 750, 750 / (float)Screen.width * Screen.height);
        Singleton<AvatarModelService>.Instance.AvatarCenterYPercent = Screen.width > 750 ? 0.305f : 0.325f;
        ScreenSize = new Vector2(imageRect.width, imageRect.height);
        var avatarCenterX = Singleton<AvatarModelService>.Instance.AvatarCenterX;
        // The avatar face spans the width minus equal margins on both sides; e.g. an AvatarCenterX
        // of 175 gives 750 - 350 = 400.
        _avatarFaceDistance = ScreenSize.x - avatarCenterX * 2.0f;
        PrepareUI();
    }

    /// <summary>
    /// Fails without a tip: still fires OnAnimFail, broadcasts the failure and destroys the
    /// element.
    /// </summary>
    public void CloseElementWithFailCallBack() {
        HandleError("", false);
    }

    private void PrepareUI() {
        _requestBack = false;

        // A zero timestamp leaves nothing to query, so fail at once with a tip.
        if (mData.timestamp == 0) {
            HandleError("", true);
            return;
        }

        // In the editor the path is loaded as a Resources asset; on devices LoadUserImage reads it
        // from disk.
        if (Application.platform == RuntimePlatform.WindowsEditor ||
            Application.platform == RuntimePlatform.OSXEditor) {
            var Texture2D = Resources.Load(mData.filePath) as Texture2D;
            SetTexture(Texture2D, UserImage);
            StartCoroutine(StartMoveRotateScale());
        }
        else {
            StartCoroutine(LoadUserImage(mData.filePath));
        }
    }

    void RequestResult() {
        Singleton<UserModelCtrl>.Instance.FetchUploadFacePhotoResult(mData.timestamp, OnRequestEnd);
    }
   
    /// <summary>
    /// An error message, a null response or an empty list all lead to the retry dialog rather than
    /// a failure.
    /// </summary>
    void OnRequestEnd(AvatarUploadResp resp, string msg)
    {
        if (string.IsNullOrEmpty(msg) && resp != null)
        {
            if (resp.list ==null  || resp.list.Count==0)
            {
                TryAgainAlert();
                return;
            }
            if (_close)return;
            var figure = resp.list[0];

            if (figure != null)
            {
                var oldF = Singleton<BaseModel>.Instance.figure;
                AvatarModelService.FullFigure(oldF, figure);
                // Merges materials by part: the current figure's materials first, then the new
                // figure's, which win on the same keyType. E.g. old {Hair:A, Eyes:B} plus new
                // {Hair:C} gives {Hair:C, Eyes:B}.
                var dictionary = new Dictionary<AvatarPart, FigureMaterial>();

                if (oldF != null && oldF.materialList != null)
                {
                    foreach (var material in oldF.materialList)
                        dictionary.AddOrReplace(material.keyType, material);
                }

                if(figure.materialList !=null)
                {
                    foreach (var material in figure.materialList)
                    {
                        if (dictionary.ContainsKey(material.keyType))
                        {
                            dictionary.Remove(material.keyType);
                        }
                        
                        dictionary.AddOrReplace(material.keyType, material);
                    }
                }

                figure.materialList = new List<FigureMaterial>(dictionary.Values);
            }

            // Marks the result as in for Check; the whole response list, first entry included, is
            // kept as the recommendation list.
            _requestBack = true;
            _figure = figure;
            _recommendList = resp.list;
            _finishUpload = true;
            UserImageBg.Hide();
            OnTrailFinishAction?.Invoke(_figure, _recommendList);
        }
        else
        {
            TryAgainAlert();
            return;
        }
    }

    private void Avatar2D3DFaceReady(EventMessage msg) {
        if (_close) return;
        _facePrepare = true;
    }

    private IEnumerator LoadUserImage(string filePath) {
        var www = new WWW("file://" + filePath);
        yield return www;
        var Texture2D = www.texture;

        if (Texture2D == null) {
            HandleError("", true);
            yield break;
        }

        SetTexture(Texture2D, UserImage);
        StartCoroutine(StartMoveRotateScale());
    }

    private void SetTexture(Texture2D txt2d, Image imageView) {
        if (_close) return;

        if (txt2d == null) {
            HandleError("", true);
            return;
        }

        var sprite = Sprite.Create(txt2d, new Rect(0, 0, txt2d.width, txt2d.height), new Vector2(0.5f, 0.5f));
        imageView.sprite = sprite;
    }


    /// <summary>
    /// Sets QuickSwipe sensibility on the avatar stage: 0 while the effect plays (StartAnim), 1
    /// once it is released (DestroyElement).
    /// </summary>
    void UpdateQuickSwipeSensibility(int speed = 0)
    {
        var stage= Avatar.AvCharacterCompany.Instance.CharacterStage;
        
        if(stage==null)
        {
            NorrovelDebug.ErrorRed("Avatar展示错误");
            return;
        }
        
        var quickSwipe = stage.GetComponent<QuickSwipe>();
        
        if (quickSwipe)
        {
            quickSwipe.sensibility = speed;
        }
        
    }
    /// <summary>
    /// Runs right after the capture: resets the stage rotation, adds a HemshinProcesser and plays
    /// it with the avatar gender, the stage position and the screenshot.
    /// </summary>
    private void StartAnim() {
        if (_close) return;

        var root = Avatar.AvCharacterCompany.Instance.CharacterStage;
        if (root == null) return;

        root.localRotation = Quaternion.identity;
        _hemshinProcesser = root.gameObject.AddComponent<HemshinProcesser>();
        _hemshinProcesser.Play(Singleton<BaseModel>.Instance.figure.AvatarGender, root.transform.localPosition,
            _captureTexture2D, null);
        UserImageBg.Hide();
        
        UpdateQuickSwipeSensibility(0);
    }

    private void AnimOver() {
        DestroyElement();
    }

    /// <summary>
    /// Teardown for every exit: stops polling, drops the listener, clears IsCreatingImage and sets
    /// _close so late callbacks return early.
    /// </summary>
    public void DestroyElement() {
        CancelInvoke(nameof(Check));
        MsgMgr.RemoveListener(UIEventID.Avatar2D3DFaceReady, Avatar2D3DFaceReady);
        Singleton<BaseModel>.Instance.IsCreatingImage = false;
        _close = true;

        // Only a started effect is released and removed, and only then is swipe input restored.
        if (_hemshinProcesser) {
            _hemshinProcesser.Release();
            DestroyImmediate(_hemshinProcesser);
            _hemshinProcesser = null;
            UpdateQuickSwipeSensibility(1);
        }

        if (gameObject != null) {
            Destroy(gameObject);
        }
 
        _facePrepare = false;
        _requestBack = false;


        if (System.IO.File.Exists(mData.filePath)) {
            System.IO.File.Delete(mData.filePath);
        }

      

        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// Shows a single-button retry dialog; tapping it clears _requestBack, repeats the request and
    /// destroys the dialog.
    /// </summary>
    private void TryAgainAlert() {
        if (_close) return;

        var dialogData = new UI_AppCommonDialogData();
        dialogData.SureTextString = "重试";
        dialogData.ContentTextString = "加载异常";
        dialogData.ShowCancel = false;
        dialogData.NeedCloseSelf = false;
        var dlg = _appCommonDialog= UIAdapter.GetUI<UI_AppCommonDialog>(dialogData);

        dlg.Dialog(1.0f);
        dlg.didTapYES = delegate {
            _requestBack = false;
            RequestResult();
            Destroy(dlg.gameObject);
            _appCommonDialog = null;
        };
    }

    /// <summary>
    /// With showMsg true, shows msg, or a default tip when msg is empty; then fires OnAnimFail,
    /// broadcasts Avatar2D3DAnimFail and destroys the element.
    /// </summary>
    private void HandleError(string msg = "", bool showMsg = true) {
        if (showMsg) {
            if (msg.IsNullOrEmpty()) {
                MessageBoxExtension.ShowTip("服务异常");
            }
            else {
                MessageBoxExtension.ShowTip(msg);
            }
        }

         OnAnimFail?.Invoke();
       
        MsgMgr.SendMessage(UIEventID.Avatar2D3DAnimFail);
        
        DestroyElement();
    }

    /// <summary>
    /// Aligns the photo with the avatar face in two stages: a pivot shift and a half-second pause,
    /// then a move tween followed by rotate and scale tweens that end in the capture.
    /// </summary>
    private IEnumerator StartMoveRotateScale() {
        var preScale = 1.0f;
        const float IMAGE_WIDTH = 750;
        // Fits the sprite to 750 units wide keeping its aspect; preScale maps source pixels to
        // units, e.g. a 1500-pixel-wide photo gives 0.5.
        var IMAGE_HEIGHT = UserImage.sprite.rect.height * 1.0f / UserImage.sprite.rect.width * IMAGE_WIDTH;
        preScale = IMAGE_WIDTH / UserImage.sprite.rect.width;
         
        UserImage.rectTransform.sizeDelta = new Vector2(IMAGE_WIDTH, IMAGE_HEIGHT);

            float imageWid = UserImage.rectTransform.sizeDelta.x;
            float imageHei = UserImage.rectTransform.sizeDelta.y;
            float width = ScreenSize.x;
            float height = ScreenSize.y;
          
        var duration = 0.67f;
        var centerX = width * 0.5f;
        var centerY = height * Singleton<AvatarModelService>.Instance.AvatarCenterYPercent * 1.0f;
        StPoint facePoint = new StPoint(centerX, centerY);
        StPoint p0 = mData.stPoint0;
        StPoint p32 = mData.stPoint32;
        // Midpoint of the two face points in source pixels; it becomes the pivot so rotation and
        // scaling happen around the face.
        StPoint scalePoint = new StPoint((p0.x + p32.x) * 0.5, (p0.y + p32.y) * 0.5);
        // The pivot is the midpoint over the source size (imageWid / preScale); y is flipped
        // because the points count down from the top edge.
        var pivotNew = new Vector2((float)scalePoint.x / (imageWid / preScale), 1 - (float)scalePoint.y / (imageHei / preScale));
        var pivotOld = UserImage.rectTransform.pivot;
        UserImage.rectTransform.pivot = pivotNew;
        // Offsets the position by the pivot shift so the image does not jump when the pivot
        // changes.
        UserImage.rectTransform.SetLocalPosition(new Vector2((pivotNew.x - pivotOld.x)* imageWid, (pivotNew.y - pivotOld.y) * imageHei));
        yield return new WaitForSeconds(0.5f);

        // Rotation is the angle of the line p0 to p32 in degrees, and scale maps its length to
        // _avatarFaceDistance. E.g. p0 (100,200) and p32 (300,200) give 0 degrees and 200 pixels;
        // with a distance of 400, scale is 2, and with preScale 0.5 the transform scale becomes 4.
        var angle = Math.Atan2(p32.y - p0.y, p32.x - p0.x) * 180.0 / Math.PI;
        var distance = Math.Sqrt(Math.Pow(p0.x - p32.x, 2) + Math.Pow(p0.y - p32.y, 2));
        var scale = (float)(_avatarFaceDistance / distance);

        TweenCallback onCopmleteCb = () => {
            if (_close)return;
            StartCaptureAction?.InvokeSafe();
     
            // The retry dialog is hidden for the screenshot and shown again afterwards.
            var image = _appCommonDialog;
            if (image != null)
            {
                image.Hide();
            }
            
            var texture2D = UIAdapter.Camera.CaptureCamera(new Rect(0, 0, Screen.width, Screen.height));
            
            if (image != null)
            {
                image.Show();
            }
            _captureTexture2D = texture2D;
           
            EndCaptureAction?.InvokeSafe();

            StartAnim();
            RequestResult();
        };

      
        // The target move uses the scaled size so the face midpoint lands on facePoint; y is
        // negated for the up-positive local axis, and the pivot offset is added back at the scaled
        // size.
        var imageWidScale = imageWid * scale / preScale;
        var imageHeiScale = imageHei * scale/ preScale;
        var movePos = new Vector2((float) (facePoint.x - (scalePoint.x * scale  - (imageWidScale - imageWid)*0.5f)),
            -(float) (facePoint.y - (scalePoint.y * scale + (height-imageHeiScale) *0.5)));
        movePos.x += (pivotNew.x - pivotOld.x)*imageWidScale;
        movePos.y += (pivotNew.y - pivotOld.y)*imageHeiScale;
        // Rotate and scale start together only after the move completes; the scale tween's
        // completion runs onCopmleteCb.
        UserImage.transform.DOLocalMove(movePos, duration)
            .OnComplete(()=> {
                UserImage.transform.DOLocalRotate(new Vector3(0, 0, (float) angle), duration);
                UserImage.transform.DOScale(scale/preScale, duration).OnComplete(onCopmleteCb);
            });
      
    }

    /// <summary>
    /// Once both flags are set: stops the poll, fires the success callbacks and message in order,
    /// then aborts the running effect and tears down in its callback, or tears down at once if none
    /// was started.
    /// </summary>
    private void Check() {
        if (_requestBack && _facePrepare) {
            CancelInvoke(nameof(Check));
            OnBoomFinishAction?.Invoke(_figure);
            MsgMgr.SendMessage(UIEventID.Avatar2D3DAnimSuccess);
            // OnWaterFinishAction gets null for its MagicFaceStream argument.
            OnWaterFinishAction?.Invoke(null, _figure);
            OnFinalFinishAction?.Invoke();
            if (_hemshinProcesser != null) {
                NorrovelDebug.WarningRed("终止动画 调用 abort");
                _hemshinProcesser.Abort(() =>
                {
                    NorrovelDebug.WarningRed("终止动画 abort 回调回来");
                    AnimOver();
                    OnShowBottonbarAction?.Invoke();
                });
            }
            else
            {
                AnimOver();
                OnShowBottonbarAction?.Invoke();
            }
           
        }
    }
}
