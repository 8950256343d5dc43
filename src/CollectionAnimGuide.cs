/*
 * A prefab instance that shows its Dan child for type 1 or its Shuang child for type 2, placed by
 * Create. Fly shrinks it to 0.3 scale while moving it onto a toggle in 0.5 s. It then hides
 * itself, blinks the toggle's graphic and is destroyed.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class CollectionAnimGuide : MonoBehaviour
{
    private static string PATH = "Prefab/IM/CollectionAnimGuide";

    [SerializeField] public Transform Dan;
    [SerializeField] public Transform Shuang;
    public int mType ;
    void Init(int _mType)
    {
        this.mType = _mType;
        this.Dan.gameObject.SetActive(mType == 1);
        this.Shuang.gameObject.SetActive(mType == 2);
    }

    public static CollectionAnimGuide Create(int mType,Transform parent,Vector3 startPos)
    {
        CollectionAnimGuide item = ResLoader.LoadAndCreat(PATH,parent).GetComponent<CollectionAnimGuide>();
        item.Init(mType);
        item.transform.position = startPos;
        return item;
    }
    
    
    /// <summary>
    /// 飞到指定位置
    /// </summary>
    public void Fly(Toggle target)
    {
        Transform parent = this.transform;
        parent.DOScale(new Vector3(0.3f,0.3f,0.3f) , 0.5f);
        parent.DOMove(target.transform.position, 0.5f).OnComplete(() =>
        {
            this.transform.gameObject.SetActive(false);
            // Four yoyo loops of 0.2 s fade the graphic out and back twice, ending at its starting
            // alpha. Destruction waits for them to finish.
            target.targetGraphic.DOFade(0 , 0.2f).SetLoops(4,LoopType.Yoyo).OnComplete(()=>
            {
                Destroy(this.gameObject);
            });
        });
    }
}
