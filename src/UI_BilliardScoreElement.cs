/*
 * Spawns a "+score" label under a parent, stretched by zeroing its rect offsets, that moves to a
 * target and then destroys itself.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UI_BilliardScoreElement : MonoBehaviour
{
    private static string PATH = "Prefab/Game/Billiard/AB/UI_BilliardScoreElement";

    [SerializeField] public Text ScoreText;

    private void Init(int score,Transform target)
    {
        ScoreText.text = "+" + score.ToString();
        // The move lasts 1 s at constant speed toward the target's position at this call. DOFade
        // then tweens alpha to 1 over 0.5 s, so a fully opaque label simply stays 0.5 s before
        // Destroy.
        ScoreText.transform.DOMove(target.position,1f).SetEase(Ease.Linear).onComplete = () =>
        {
            ScoreText.transform.GetComponent<Text>().DOFade(1, 0.5f).onComplete = () => 
            {
                Destroy(gameObject);
            };
        };
    }

    public static UI_BilliardScoreElement Create(int score,Transform parent , Transform target)
    {
        var res = ResLoader.LoadAndCreat(PATH,parent, false,false).GetComponent<UI_BilliardScoreElement>();
        res.GetComponent<RectTransform>().offsetMin = Vector2.zero;
        res.GetComponent<RectTransform>().offsetMax = Vector2.zero;
        res.Init(score, target);
        return res;
    }
}
