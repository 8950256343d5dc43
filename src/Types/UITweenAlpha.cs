using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 透明度渐变：AlphaTo 在 duration 秒内把自身图片的透明度渐变到 alpha
/// </summary>
public class UITweenAlpha : MonoBehaviour
{
    public void AlphaTo(float alpha, float duration)
    {
        GetComponent<Graphic>().DOFade(alpha, duration);
    }
}
