/*
 * A popup placed above an action list item that previews an avatar animation with an editable
 * caption and passes a SendAction to the caller when confirmed. Create builds the prefab under the
 * root canvas and calls Init. Init places the bubble, wires the buttons, input, keyboard and
 * message listeners, then either uses the given ActionUserData or requests it before playing.
 * Caption edits go through OnInputChange into the stage text and ActData.ActionShowText, which the
 * confirm button reads. Closing destroys the object, and OnDestroy removes the listeners and runs
 * the close callback.
 */
using Avatar;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UI_IMAnimationPreviewElement : MonoBehaviour
{
    /// <summary>
    /// Create loads this prefab. ExitGameDestroy later finds the instance by the name Unity gives a
    /// clone of it.
    /// </summary>
    private static string PATH = "Prefab/UIPrefab/Element/UI_IMAnimationPreviewElement";
    [SerializeField]
    public Button SureButton;
    [SerializeField]
    public Button Image;
    [SerializeField]
    public Transform PreviewBg;
    [SerializeField]
    public Image Bg;
    [SerializeField]
    public InputField InputField;
    [SerializeField]
    public RawImage RawImage;
    [SerializeField]
    public Toggle Toggle;
    /// <summary>
    /// Stays null until it is supplied or loaded. Until then the confirm button does nothing and
    /// caption edits reach only the stage text.
    /// </summary>
    private ActionUserData ActData;
    private long ToUserId;
    private long CurAnimationId;
    private int tagId;
    private Text AvatarActionText;
    private Action<SendAction> Callback;
    private Action closeCallBack;
    /// <summary>
    /// The anchored position after placement, which is restored when the keyboard hides.
    /// </summary>
    private Vector3 OldPosition;
    private string oldText;
    bool KeyboardIsShow = false;      
    float PreviewBgHeight;  
    private void Init(ActionListItem target, long toUserId /*用户ID*/, ActionUserData actionUserData, Action<SendAction> callback)
    {
        Callback = callback;
        var pos = target.rectTransform().localPosition;
        var adata = target.data;
        // The item's x picks the bubble's pivot and background. For example, an item at x = -200
        // gets pivot 0.21, so the bubble extends mostly to the right, and an item at x = 200 gets
        // 0.79.
        if (pos.x < -162)
        {
            PreviewBg.rectTransform().pivot = new Vector2(0.21f, -0.02f);
            Bg.sprite = Resources.Load<Sprite>("UI/Page/UI_IMAnimationPreviewElement/interactive_yulan_bj");
        }
        else if (pos.x > 162)
        {
            PreviewBg.rectTransform().pivot = new Vector2(0.79f, -0.02f);
            Bg.sprite = Resources.Load<Sprite>("UI/Page/UI_IMAnimationPreviewElement/interactive_yulan_bj3");
        }
        else
        {
            PreviewBg.rectTransform().pivot = new Vector2(0.5f, -0.02f);
            Bg.sprite = Resources.Load<Sprite>("UI/Page/UI_IMAnimationPreviewElement/interactive_yulan_bj2");
        }
        // This is set after the pivot, so the chosen pivot point lands 35 units above the item's
        // origin, measured in the item's local space.
        PreviewBg.rectTransform().position = target.rectTransform().TransformPoint(new Vector3(0f, 35f, 0f));
        OldPosition = PreviewBg.rectTransform().anchoredPosition;
        AvatarActionText = AvCharacterCompany.Instance.StageText;

        if (UnityCallOtherPlatform.isIos())
        {
            NorrovelAdaptMobileKeyBoard.CreateAndAddComponent(gameObject, InputField, Bg.gameObject);
        }
        SureButton.onClick.AddListener(OnSureButtonClick);
        Image.onClick.AddListener(OnBgButtonClick);
        InputField.onValueChanged.AddListener(OnInputChange);
        Mopsicus.Plugins.MobileInput.OnShowKeyboard += OnShowKeyboard;
        MsgMgr.AddListener(UIEventID.PlayAnimationOver, ResetAnimationImg);
        MsgMgr.AddListener(UIEventID.ChangeUIPanel, ChangeUIPanel);
        this.ToUserId = toUserId;
        CurAnimationId = adata.id;
        this.tagId = target.tagId;
        InputField.placeholder.GetComponent<Text>().text = "";
        // The text is set one frame later, and every change runs OnInputChange, which writes
        // ActData once it is set; ActData is still null at this point.
        StartCoroutine(SetInputField(adata.showText??""));
        oldText = adata.showText;
        if (actionUserData != null)
        {
            ActData = actionUserData;
            ActData.ActionShowText = adata.showText ?? "";
            PlayAnimation();
            return;
        }
        // The current user is always in the list. The target is added only when toUserId is
        // nonzero, because 0 means the action is the user's own.
        List<long> roles = new List<long>
        {
            Singleton<BaseModel>.Instance.userId
        };
        if (toUserId != 0)
        {
            roles.Add(ToUserId);
        }
        DownLoadDataExtend.Play(roles, CurAnimationId, string.Empty, (data, msgID) =>
        {
            // On failure a tip is shown and ActData stays null, so the popup stays open but cannot
            // send.
            if (data == null || !data.Success)
            {
                MessageBoxExtension.ShowTip("啊哦好像有点问题");
            }        
            else
            {
                ActData = data;
                ActData.ActionShowText = adata.showText ?? "";
                PlayAnimation();
            }
        });

    }

    IEnumerator SetInputField(string str)
    {
        // Waits one frame before the text is assigned.
        yield return null;         
        InputField.text = str;
    }

    private void OnEnd(string str)
    {
        Debug.Log("输入结果为" + str);
    }
    void OnShowKeyboard(bool isShow, int height)
    {
        // Keyboard events are ignored while the popup is inactive.
        if (!gameObject.activeSelf)
            return;
        KeyboardIsShow = isShow;
        if (isShow)
        {
            // The bubble moves only on Android. On other platforms the 300 is only logged.
            float n = 300;
            if (!UnityCallOtherPlatform.isIos() && UnityCallOtherPlatform.isAndroid())
            {
                float heigh = UIAdapter.RootCanvas.rectTransform().GetHeight();
                // Converts the keyboard height from screen pixels to canvas units. For example, a
                // height of 800, a navigation bar of 100, no notch, a canvas height of 1920 and a
                // screen height of 2400 give (800 + 50) * 1920 / 2400 = 680. The anchored y is
                // then 680 - 960 = -280.
                n = (height + UnityCallOtherPlatform.getNavigationBarHeight() / 2+(UnityCallOtherPlatform.hasNotchInDevice()?90:0)) * heigh / Screen.height;
                PreviewBg.rectTransform().anchoredPosition = new Vector2(OldPosition.x, n - UIAdapter.RootCanvas.rectTransform().GetHeight() / 2f);
            }
            Debug.Log("上升到" + n);
        }
        else
        {
            PreviewBg.rectTransform().anchoredPosition = new Vector2(OldPosition.x, OldPosition.y);
            Debug.Log("还原到" + OldPosition.y);
        }
    }

    private void ChangeUIPanel(EventMessage evt)
    {
        // Expects a bool as the first parameter and shows or hides the native mobile input field
        // to match it.
        bool isshow = (bool)evt.Params[0];
        InputField.GetComponentInChildren<Mopsicus.Plugins.MobileInputField>().SetVisible(isshow);
    }

    public void OnInputFoucus()
    {
        // An empty field pushes an empty string through OnInputChange so the stage text is
        // cleared.
        if(InputField.text == "")
        {
            OnInputChange("");
        }
    }

    private void OnInputChange(string value)
    {
        // On iOS the value is used as typed, with no truncation and no write-back to the field.
        if(UnityCallOtherPlatform.isIos())
        {
            AvatarActionText.text = value ?? "";
            if (ActData != null)
                ActData.ActionShowText = value;
            return;
        }
        // Elsewhere the text is cut by Util.SubUnistr with a limit of 24 and written back. That
        // write raises onValueChanged once more, and the second pass sees text that is already
        // cut.
        var str = Util.SubUnistr(value, 24);
        InputField.text = str;
        AvatarActionText.text = str ?? "";
        if (ActData != null)
            ActData.ActionShowText = str;
    }

    private void ResetAnimationImg(EventMessage msg)
    {
        // Hides the preview when playback ends. The IsInvoking check keeps repeated end messages
        // from queuing more than one replay.
        RawImage.Hide();
        if (!IsInvoking("PlayAnimation"))
        {
            // 在观看结束时才刷新预览动画      
            Invoke("PlayAnimation", 1f);
        }
    }

    private void OnDestroy()
    {
        MsgMgr.RemoveListener(UIEventID.PlayAnimationOver, ResetAnimationImg);
        MsgMgr.RemoveListener(UIEventID.ChangeUIPanel, ChangeUIPanel);
        Mopsicus.Plugins.MobileInput.OnShowKeyboard -= OnShowKeyboard;
        // Runs on every close path, including ExitGameDestroy.
        closeCallBack?.Invoke();
    }
    private void PlayAnimation()
    {
        RawImage.Show();
        // The predicate returns true once the popup is destroyed, because Unity's == reports
        // destroyed objects as null.
        UI_IMAnimationPreviewElement mThis = this;
        MonoSingleton<PlayAnimationLogic>.Instance.PlayAnimation(ActData, Avatar.StageType.ActionPreview, RawImage.transform, "", true, list =>
        {
            if (mThis == null)
            {
                return true;
            }
            return false;
        }, false);
    }
 
    public static UI_IMAnimationPreviewElement Create(ActionListItem item, long toUserId = 0, ActionUserData actionUserData = null, Action<SendAction> callback = null)
    {
        var obj = ResLoader.LoadAndCreat(PATH, UIAdapter.RootCanvas.transform).GetComponent<UI_IMAnimationPreviewElement>();
        obj.Init(item, toUserId, actionUserData, callback);
        return obj;
    }

    public static void ExitGameDestroy()
    {
        // Only the first child with the clone name is found and destroyed.
        var uiTransform = UIAdapter.RootCanvas.transform.Find("UI_IMAnimationPreviewElement(Clone)");
        if (uiTransform != null)
        {
            UnityEngine.Object.Destroy(uiTransform.gameObject);
        }
    }

    private void OnSureButtonClick()
    {
        if (ActData == null)
        {
            return;
        }
       
        // The report records whether the field's text differs from the item's original showText.
        MonoSingleton<StatisticsManager>.Instance.Report(new StatisticsModel(StatisticsConstant.STATISTICS_ACTION_CLICK, StatisticsConstant.STATISTICS_TYPE_ACTION, "sendAction"
            , ""+CurAnimationId, tagId+"",this.GetType()+"","",new() 
            {
                {"modifyText", (oldText!= InputField.text)+"" }
            }));

        var data = new SendAction()
        {
            actionId = CurAnimationId,
            setDefault = Toggle.isOn ? 1 : 0,
            showText = ActData.ActionShowText,
            toUserId = ToUserId,
            tagId = tagId
        };
        // Without a callback the popup stays open, and only the stage characters are hidden.
        if (Callback != null)
        {
            Callback(data);
            OnBgButtonClick();
        }
        AvCharacterCompany.Instance.AllActive(false);
    }
    private void OnBgButtonClick()
    {
        StartCoroutine(WaitToClose());
       
    }
    IEnumerator WaitToClose()
    {
        AvCharacterCompany.Instance.AllActive(false);
        // When the keyboard is showing, the popup waits 0.2 seconds before it is destroyed.
        yield return new WaitForSeconds(KeyboardIsShow ? 0.2f : 0f);
        Destroy(this.gameObject);
    }

    public void AddCloseListener(Action action)
    {
        // Only one close listener is kept; a later call replaces it.
        closeCallBack = action;
    }
}
/// <summary>
/// The payload that the confirm button passes to the callback given to Create.
/// </summary>
public class SendAction
{       
    public long actionId;                                           //动作ID
    public int setDefault;                                          //不等于0表示设置默认
    public string showText;
    public long toUserId;                                           //指定对象的动作  为0表示自己
    public int tagId;                                                   //动作列表标签ID
}
