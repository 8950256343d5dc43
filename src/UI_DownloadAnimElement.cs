/*
 * Runs an endless pulsing animation on two images that scale opposite to each other between 0.8
 * and 1. When each scale tween completes, it starts the reverse tween on the same transform, so
 * the loop continues until StopAnimation kills it.
 */
using Core.Tool;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UI_DownloadAnimElement : MonoBehaviour
{
    private static string PATH = "Prefab/UIPrefab/Element/UI_DownloadAnimElement";

    private float _smallScale = 0.8f;
    private float _bigScale = 1f;
    /// <summary>
    /// Used as each tween's duration, in seconds as DOScale takes it.
    /// </summary>
    private float _durationMS = 0.8f;

    /// <summary>
    /// These hold only the first tween of each chain; later tweens in the chain are not stored.
    /// </summary>
    private Tweener _redTweener;
    private Tweener _blueTweener;

    [SerializeField]
    public Image RedImage;
    [SerializeField]
    public Image BlueImage;


    private void Init()
    {
    }

    public static UI_DownloadAnimElement Create()
    {
        var ui = ResLoader.LoadAndCreat(PATH).GetComponent<UI_DownloadAnimElement>();
        ui.Init();
        return ui;
    }

    private Tweener StartWithBigScale(Transform trans)
    {
        return trans.DOScale(new Vector3(_bigScale, _bigScale), _durationMS).OnComplete(() =>
        {
            StartWithSmallScale(trans);
        }
        );
    }

    private Tweener StartWithSmallScale(Transform trans)
    {
        return trans.DOScale(new Vector3(_smallScale, _smallScale), _durationMS).OnComplete(() =>
        {
            StartWithBigScale(trans);
        }
        );
    }

    public void StartAnimation()
    {
        StopAnimation();
        var scale = RedImage.transform.localScale.x;
        // Blue is mirrored within the range so the two pulse in opposite phase: red at 0.8 gives
        // blue 1, and red at 0.9 gives blue 0.9.
        var blue = _smallScale + _bigScale - scale;
        BlueImage.transform.localScale = new Vector3(blue, blue);
        // Red already at full size shrinks first; otherwise it grows.
        if (scale >= _bigScale)
        {
            _redTweener = StartWithSmallScale(RedImage.transform);
            _blueTweener = StartWithBigScale(BlueImage.transform);

        }
        else
        {
            _redTweener = StartWithBigScale(RedImage.transform);
            _blueTweener = StartWithSmallScale(BlueImage.transform);
        }
    }

    public void StopAnimation()
    {
        if (_redTweener != null)
        {
            _redTweener.Kill(false);
            // DOKill on the transform also stops the chained tweens that the stored field does not
            // reference. Passing false leaves the scale where it is rather than completing the
            // tween.
            RedImage.transform.DOKill(false);
            _redTweener = null;
        }

        if (_blueTweener != null)
        {
            _blueTweener.Kill(false);
            BlueImage.transform.DOKill(false);
            _blueTweener = null;
        }
    }
}
