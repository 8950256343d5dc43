/*
 * Shows up to four direction arrows around a selected piece. Create loads the prefab without a
 * parent. SetArrowDirection turns each arrow image on when its bit is set in the given value and
 * off otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_BeastSelectElement : MonoBehaviour
{
    #region Prefab字段
    [SerializeField]
    public Image up;

    [SerializeField]
    public Image left;

    [SerializeField]
    public Image bottom;

    [SerializeField]
    public Image right;
	#endregion

    private  static string PATH = "Prefab/Game/Beast/AB/UI_BeastSelectElement";
    private void Init()
    {
    }

    public static UI_BeastSelectElement Create()
    {
        UI_BeastSelectElement ui_BeastSelectElement =  ResLoader.LoadAndCreat(PATH, false).GetComponent<UI_BeastSelectElement>();
        ui_BeastSelectElement.Init();
        return ui_BeastSelectElement;
    }

    /// <summary>
    /// The values are separate powers of two so they can be combined with |. For example, Up |
    /// Right is 9, which shows the up and right arrows.
    /// </summary>
    public enum ArrowDirection
    {
        None = 0,
        Up = 1,
        Left = 2,
        Bottom = 4,
        Right = 8
    }

    /// <summary>
    /// Each arrow is set on its own, so a call fully replaces what was shown before. None, which is
    /// 0, hides all four arrows.
    /// </summary>
    public void SetArrowDirection(ArrowDirection direction)
    {
        if ((direction & ArrowDirection.Up) == ArrowDirection.Up)
        {
            up.gameObject.SetActive(true);
        }
        else
        {
            up.gameObject.SetActive(false);
        }

        if ((direction & ArrowDirection.Left) == ArrowDirection.Left)
        {
            left.gameObject.SetActive(true);
        }
        else
        {
            left.gameObject.SetActive(false);
        }

        if ((direction & ArrowDirection.Bottom) == ArrowDirection.Bottom)
        {
            bottom.gameObject.SetActive(true);
        }
        else
        {
            bottom.gameObject.SetActive(false);
        }

        if ((direction & ArrowDirection.Right) == ArrowDirection.Right)
        {
            right.gameObject.SetActive(true);
        }
        else
        {
            right.gameObject.SetActive(false);
        }
    }
}
