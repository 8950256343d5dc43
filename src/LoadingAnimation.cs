/*
 * Spins the transform endlessly: Awake and Rotate1 each tween a linear 0.5 s half-turn whose
 * completion starts the other.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class LoadingAnimation : MonoBehaviour
{

    private void Awake()
    {
        transform.DOLocalRotate(new Vector3(0, 0, -180),0.5f).SetEase(Ease.Linear).onComplete += Rotate1;
    }

    void Rotate1()
    {
        transform.DOLocalRotate(new Vector3(0, 0, -360),0.5f).SetEase(Ease.Linear).onComplete += Awake;
    }
}
