/*
 * Shows a popup list of text options beside a target in either the left or the right container,
 * and reports the index of the option clicked through a callback. InitTip rebuilds the chosen
 * container, records the pointer position and marks the tip shown. Update then hides it in two
 * phases: before the first mouse or touch release it hides if the pointer drifts vertically past a
 * scaled threshold, and after that release it hides when a press happens and
 * AppUtils.IsPointerOverGameObjectByTag("UITip") returns true.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using XLua;

public class AdditionalTip : MonoBehaviour
{
    /// <summary>
    /// 分隔线prefab
    /// </summary>
    public GameObject linePrefab;

    /// <summary>
    /// 选项prefab
    /// </summary>
    public GameObject textPrefab;

    //左边，右边容器
    public Transform LeftContainer;

    public Transform RightContainer;

    //点击选项回调
    private UnityAction<int> callback;

    private bool isShow;

    /// <summary>
    /// 是否检测收回事件
    /// </summary>
    private bool checkHideEvent;

    //初始点击鼠标位置
    private Vector2 startPosition;
    [DoNotGen]
    public AdditionalTip() : base()
    {
    }
    float radio = 1;

    void Awake()
    {
        // Scales the pixel threshold to a 1334-pixel reference height: on a 2668-pixel-high screen
        // radio is 2, so the drift limit in Update becomes 4 pixels.
        radio = Screen.height / 1334f;
    }

    public void InitTip(UnityAction<int> _callback, bool isLeft, params string[] textContent)
    {
        if (textContent != null && textContent.Length > 0)
        {
            isShow = true;
            gameObject.SetActive(true);
            callback = _callback;

            // The left container loses all its children, while the loop below starts at index 1,
            // so the right container keeps its child at index 0.
            LeftContainer.DestroyAllChild();

            int childCount = RightContainer.transform.childCount;
            for (int i = 1; i < childCount; i++)
            {
                RightContainer.transform.GetChild(i).DestroyGameObjGracefully();
            }
            //选择展示的框
            LeftContainer.gameObject.SetActive(isLeft);
            RightContainer.gameObject.SetActive(!isLeft);
            //选择总容器
            Transform contrains = isLeft ? LeftContainer : RightContainer;

            int length = textContent.Length;
            for (int i = 0; i < length; i++)
            {
                //创建Text
                GameObject textGO = Instantiate(textPrefab, contrains, false);

                // A separator follows every option except the last, so n options produce n-1 lines
                // interleaved with the texts.
                if (i < length - 1)
                {
                    //创建分割线
                    Instantiate(linePrefab, contrains, false).SetActive(true);
                }

                //给预制体 填充内容
                textGO.GetComponent<Text>().text = textContent[i];
                // The option index is stored in the object's name and parsed back in the click
                // handler, which reads the callback field at click time.
                textGO.name = i + "";
                textGO.SetActive(true);

                EventTriggerListener.Get(textGO).onClick = () =>
                {
                    callback?.Invoke(int.Parse(textGO.name));
                };
            }

            // Baseline for the vertical drift check in Update.
            startPosition = Input.mousePosition;
        }
    }

    public void HideTip()
    {
        isShow = false;
        checkHideEvent = false;
        gameObject.SetActive(false);
        LeftContainer.gameObject.SetActive(false);
        RightContainer.gameObject.SetActive(false);
    }

    void Update()
    {
        if (isShow)
        {
            if (!checkHideEvent)//都在触摸事件完成之前
            {
                // A release here ends the gesture that opened the tip; returning skips the second
                // block this frame, so that same release cannot hide the tip.
                if (Input.GetMouseButtonUp(0) || (Input.touchCount > 0 && Input.touches[0].phase == TouchPhase.Ended))
                {
                    checkHideEvent = true;//事件完成之后  开启收回检测
                    return;
                }

                //其它区域
                if (Mathf.Abs(Input.mousePosition.y - startPosition.y) > 2 * radio)
                {
                    // Before the release, a vertical move of more than 2 * radio pixels from
                    // startPosition hides the tip.
                    HideTip();
                }
            }
        }

        if (checkHideEvent && isShow) //触摸事件之后完成,之后无需记录
        {
            // Only a frame with an active touch or a held key or mouse button can hide the tip in
            // this phase.
            if (Input.touchCount > 0 || Input.anyKey)
            {
                if (AppUtils.IsPointerOverGameObjectByTag("UITip"))
                {
                    HideTip();
                }
            }
        }
    }
}
