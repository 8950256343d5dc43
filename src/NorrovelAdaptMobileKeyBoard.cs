/*
 * Moves a view up while the mobile keyboard is shown and puts it back when the keyboard hides. The
 * factory attaches the component and stores the input field, the view to move, an optional
 * callback and an optional reference object. Start records the view's starting anchored position
 * and subscribes to the static MobileInput keyboard event, which OnDestroy removes. Each show
 * event starts a coroutine that converts the keyboard height into the parent's local space and
 * moves the view there. Each hide event restores the recorded position.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using DG.Tweening;
using Mopsicus.Plugins;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using XLua;
using Object = UnityEngine.Object;

public class NorrovelAdaptMobileKeyBoard : MonoBehaviour
{
#pragma warning disable 0649
    public InputField _inputField;
#pragma warning restore 0649

    private float RESOULUTION_HEIGHT = 1334;

    private Action OnComplete;

    private GameObject _flowView;
    private Vector2 _adaptFlowViewOriginPos;
    private RectTransform _adaptFlowViewRt;

    private GameObject _parentRect;

    /// <summary>
    /// The fields are set here rather than in the Inspector; Start reads them, and Unity runs Start
    /// only after AddComponent has returned, so they are in place by then.
    /// </summary>
    public static NorrovelAdaptMobileKeyBoard CreateAndAddComponent(GameObject attachRoot, InputField inputField, GameObject flowView, Action onComplete = null, GameObject parentRectTransform = null)
    {
        var tempComponent = attachRoot.AddComponent<NorrovelAdaptMobileKeyBoard>();
        tempComponent._inputField = inputField;
        tempComponent._flowView = flowView;
        tempComponent.OnComplete = onComplete;
        tempComponent._parentRect = parentRectTransform;

        return tempComponent;
    }

    private void Start()
    {
        _inputField.onValueChanged.AddListener(OnValueChanged);
        _adaptFlowViewRt = _flowView.GetComponent<RectTransform>();
        _adaptFlowViewOriginPos = _adaptFlowViewRt.anchoredPosition;

        // This is a static event, so OnDestroy must remove the handler or the event keeps a
        // reference to the destroyed component.
        MobileInput.OnShowKeyboard += OnShowKeyboard;
    }

    public void OnShowKeyboard(bool isShow, int height)
    {
        // On Android, show and hide events are ignored while any UI_IMAnimationPreviewElement
        // exists under the UI root.
        if (UnityCallOtherPlatform.isAndroid() && UIAdapter.Instance.UIRoot.GetComponentInChildren<UI_IMAnimationPreviewElement>() != null)
        {
            return;
        }

        if (isShow)
        {
            StartCoroutine(ChangeBottomHeight(height));
        }
        else
        {
            StartCoroutine(RsetBottomHeight());
            // The callback fires at once, before the coroutine has reset the position.
            OnComplete?.InvokeGracefully();
        }
    }


    IEnumerator ChangeBottomHeight(float height)
    {
        // Waits one frame before measuring.
        yield return 1;

        float y = 300;

        if (UnityCallOtherPlatform.isAndroid() || UnityCallOtherPlatform.isIos())
        {
            RectTransform _parentRect;

            // When a reference object was given, its parent's RectTransform is the conversion
            // space; otherwise the flow view's own parent is used.
            if(this._parentRect != null)
            {
                _parentRect = this._parentRect.transform.parent.GetComponent<RectTransform>();
            }
            else
            {
                _parentRect = _flowView.transform.parent.GetComponent<RectTransform>();
            }

            Vector2 pos;
            // Maps the screen point that is height pixels above the bottom edge into the parent's
            // local space; for a 600 px keyboard, this gives the local y of the keyboard's top
            // edge.
            RectTransformUtility.ScreenPointToLocalPointInRectangle(_parentRect,
                new Vector2(0, height), UIAdapter.Camera, out pos);


            y = pos.y;
        }
        else
        {
            RectTransform _parentRect = _flowView.transform.parent.GetComponent<RectTransform>();

            Vector2 pos;
            RectTransformUtility.ScreenPointToLocalPointInRectangle(_parentRect,
                new Vector2(0, height), UIAdapter.Camera, out pos);
            y = pos.y;
        }

        Debug.Log("KeyBoard height : "+height);
        Debug.Log("y : "+y);
        Debug.Log("y origin : "+_adaptFlowViewOriginPos.y);

        // Broadcasts the computed local y under CHAT_KEYBOARD_SHOW.
        MsgMgr.SendMessage(UIEventID.CHAT_KEYBOARD_SHOW, y);

        // Only y changes; x stays at the recorded original.
        _adaptFlowViewRt.anchoredPosition = new Vector2(_adaptFlowViewOriginPos.x , y);
    }

    IEnumerator RsetBottomHeight()
    {        
        // On iOS the reset waits 0.1 s; on other platforms WaitForSeconds(0) still yields at least
        // one frame.
        yield return new WaitForSeconds(UnityCallOtherPlatform.isIos() ? 0.1f : 0);

        _adaptFlowViewRt.anchoredPosition = _adaptFlowViewOriginPos;
    }

    private void OnDestroy()
    {
        MobileInput.OnShowKeyboard -= OnShowKeyboard;
    }

    private void OnValueChanged(string arg0)
    {
    }

    public int AndroidGetKeyboardHeight()
    {
        using (AndroidJavaClass unityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            AndroidJavaObject unityPlayer = unityClass.GetStatic<AndroidJavaObject>("currentActivity")
                .Get<AndroidJavaObject>("mUnityPlayer");
            AndroidJavaObject view = unityPlayer.Call<AndroidJavaObject>("getView");
            using (AndroidJavaObject rect = new AndroidJavaObject("android.graphics.Rect"))
            {
                view.Call("getWindowVisibleDisplayFrame", rect);
                // The keyboard height is the screen height minus the visible window frame's
                // height, for example 2340 - 1500 = 840 pixels.
                return Screen.height - rect.Call<int>("height");
            }
        }
    }

    public float IOSGetKeyboardHeight()
    {
        // This is the height of the screen area covered by the on-screen keyboard, in pixels.
        var area = TouchScreenKeyboard.area;

        return  area.height;
    }
}
