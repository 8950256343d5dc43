/*
 * Lets a new user pick a face photo from the gallery (left button) or the camera (right button)
 * and hands the choice to the native layer. InitUI registers three message listeners that OnClose
 * removes, marks the shared model as creating an image and sends face-detection settings to the
 * native side. Both buttons run GoTomakeFace, which either asks for a missing permission and
 * records which one in permissionCheck, or opens the native picker and hides the view. When the
 * app returns from pause, OnApplicationPause retries the pending request or shows the view again
 * after 0.2 s. Native data or an animation success closes the panel, a failure restores the header
 * and opacity, and _canEscape blocks Escape-key back navigation while the native flow runs.
 */
#region Model

using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;




using Spine.Unity;
using Spine;

using LitJson;

using Random = UnityEngine.Random;


#endregion


public class UI_NewUserSelectPhotoPanel : UIPanel
{

    #region const

    public const string NAME = "UI_NewUserSelectPhotoPanel";

    #endregion

    #region ui define

    public GameObject TopImage;

    public GameObject LeftButton;

    public GameObject RightButton;

    #endregion


    #region public

    #endregion


    #region private

    /// <summary>
    /// Records which permission request is pending so OnApplicationPause can retry it; it is reset
    /// to 0 after every resume.
    /// </summary>
    private int permissionCheck = 0;//-1 for storage, 1 for camera

    protected override void InitUI(IUIData uiData = null)
    {
        var data = uiData as UI_NewUserSelectPhotoPanelData;
        mData = data != null ? data : new UI_NewUserSelectPhotoPanelData();

        // Each listener added here is removed in OnClose with the same handler; otherwise a closed
        // panel would still receive these messages.
        MsgMgr.AddListener(UIEventID.AvatarReceiveNativeData, OnReceiveMsgNativeData);

        MsgMgr.AddListener(UIEventID.Avatar2D3DAnimSuccess, OnReceiveMsg2D3DAnimSuccess);
        MsgMgr.AddListener(UIEventID.Avatar2D3DAnimFail, OnReceiveMsg2D3DAnimFail);
        
        Singleton<BaseModel>.Instance.IsCreatingImage = true;
        // Sends a JSON string of face-detection thresholds to the native layer before any photo is
        // chosen.
        UnityCallOtherPlatform.SendDetectLibParams(DetectLibParams());
    }

    private string DetectLibParams(){
        return @"{""resolution"":150,""face_ratio"":[0.2,0.85],""yaw_range"":[-8,8],""pitch_range"":{""picture"":[1.5,2.1],""camera"":[-4,20]},""occluse"":{""eye"":3,""face"":5},""intensity"":{""low"":90,""low_ratio"":0.6,""high"":230,""high_ratio"":0.3},""light"":{""threshold"":170,""diff"":60},""open_mouth"":0.35}";
    }

    protected override void InitHeader()
    {
        UIAdapter.UpdateHeader(PanelCfg, () =>
        {
            // Leaving through the header clears IsCreatingImage; OnResume sets it again when the
            // panel returns to the top.
            Singleton<BaseModel>.Instance.IsCreatingImage = false;
            OnBackBtnClick();
        }, () =>
        {
            OnMoreBtnClick();
        });
    }


    protected override void OnResume(IUIData uiData = null)
    {
        Singleton<BaseModel>.Instance.IsCreatingImage = true;
        _canEscape = true;
        var data = uiData as UI_NewUserSelectPhotoPanelData;
        // A null uiData makes the setter store null, so the next mData read creates a fresh
        // default instance.
        mData = data;
        var finalData = mData;
    }

    private IEnumerator ShowItemSecond() {
        yield return new WaitForSeconds(0.2f);
        ChangeViewVisible(true);
    }

    protected override void RegisterUIEvent()
    {
        
    }


    protected override void OnUpdate()
    {
        
    }

    protected override void OnClose()
    {
        MsgMgr.RemoveListener(UIEventID.AvatarReceiveNativeData, OnReceiveMsgNativeData);
        MsgMgr.RemoveListener(UIEventID.Avatar2D3DAnimSuccess, OnReceiveMsg2D3DAnimSuccess);
        MsgMgr.RemoveListener(UIEventID.Avatar2D3DAnimFail, OnReceiveMsg2D3DAnimFail);
        base.OnClose();
    }

    private void OnReceiveMsgNativeData(EventMessage eventMessage)
    {
        ClosePanel();
    }

    private void ClosePanel()
    {
        base.OnBackBtnClick();
    }

    protected override void OnBackBtnClick() 
    {
        // Only an Escape-key press is ignored while _canEscape is false; a header back tap still
        // goes through.
        if (Input.GetKeyDown(KeyCode.Escape) && !_canEscape) {
            return;
        }
        
        // With directCloseEditFace set, BackSkipTo handles the navigation instead of closing just
        // this panel.
        if (mData != null && mData.directCloseEditFace) {
            UIAdapter.BackSkipTo(null, 1, true, true);
            return;
        }
        ClosePanel();
    }
    
    private void OnReceiveMsg2D3DAnimSuccess(EventMessage eventMessage) {
        _canEscape = true;
        ClosePanel();
    }
    
    private void OnReceiveMsg2D3DAnimFail(EventMessage eventMessage) {
        // Reinstalls the same header callbacks as InitHeader and makes the panel fully opaque
        // again, so the user can retry or leave after a failed animation.
        UIAdapter.UpdateHeader(PanelCfg, () =>
        {
            Singleton<BaseModel>.Instance.IsCreatingImage = false;
            OnBackBtnClick();
        }, () =>
        {
            OnMoreBtnClick();
        });
        canvasGroup.alpha = 1;
        _canEscape = true;
    }
    
    public void OnLeftButtonClick() {
        GoTomakeFace(true);
    }

    public void OnRightButtonClick() {
        GoTomakeFace(false);
    }

    void ChangeViewVisible(bool visible) {
        TopImage.SetActive(visible);
        LeftButton.SetActive(visible);
        RightButton.SetActive(visible);
        // The background Image, if present, turns black while the controls are hidden and white
        // when they are shown.
        var img = gameObject.GetComponent<Image>();
        if (img != null) {
            img.color = visible ? Color.white : Color.black;
        }
    }

    private void OnApplicationPause(bool pauseStatus)
    {
        if (!pauseStatus)
        {
            // Example: the gallery asked for storage permission (permissionCheck is -1) and the
            // user granted it, so the gallery opens again; if it was denied, the buttons reappear
            // after 0.2 s.
            if (permissionCheck < 0 && UnityCallOtherPlatform.hasWritePermission()) {
                GoTomakeFace(true);
            } else if (permissionCheck > 0 && UnityCallOtherPlatform.hasCameraPermission()) {
                GoTomakeFace(false);
            } else {
                StartCoroutine(ShowItemSecond());
            }
            permissionCheck = 0;
        }
    }
    private void GoTomakeFace(bool isLeft) {
        _canEscape = false;
        // In the Unity editor there is no native picker, so test face data is sent straight to the
        // detect panel.
        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
        {
            var faceData = AvatarModelService.TestUploadFaceData();
            if (!string.IsNullOrEmpty(faceData))
            {
                ClosePanel();
                UIAdapter.JumpToPage("UI_AvatarDetectPanel", false, new UI_AvatarDetectPanelData()
                {
                    faceData = faceData
                });
                
            }
        }
        else
        {
            if (isLeft)
            {
                // Without permission it stores -1, asks for it and returns; the retry happens in
                // OnApplicationPause once the app resumes.
                if (!UnityCallOtherPlatform.hasWritePermission())
                {
                    permissionCheck = -1;
                    UnityCallOtherPlatform.requestWritePermission();
                    return;
                }
                UnityCallOtherPlatform.openSelectPhotoForInit();
                // Hides the buttons and darkens the background while the native picker is open;
                // OnApplicationPause or ShowItemSecond shows them again.
                ChangeViewVisible(false);
            }
            else
            {
                if (!UnityCallOtherPlatform.hasCameraPermission())
                {
                    permissionCheck = 1;
                    UnityCallOtherPlatform.requestCameraPermission();
                    return;
                }
                UnityCallOtherPlatform.openTakePhoto();
                ChangeViewVisible(false);
            }
                
        }
    }
    
    protected override void ClearUIComponents()
    {
        
    }

    #endregion


    #region MVC

    public UI_NewUserSelectPhotoPanelData mData
    {
        // Creates a default data object the first time it is read, so callers never see null.
        get { return mPrivateData ?? (mPrivateData = new UI_NewUserSelectPhotoPanelData()); }
        set
        {
            // Keeps the base class field and the typed local copy in step.
            mUIData = value;
            mPrivateData = value;
        }
    }
    UI_NewUserSelectPhotoPanelData mPrivateData = null;

    #endregion
    
    /// <summary>
    /// Set to false by GoTomakeFace, and back to true on resume, on animation success or on
    /// animation failure.
    /// </summary>
    bool _canEscape = true;
}
