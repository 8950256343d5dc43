/*
 * Shows the voice-recording overlay in chat. It displays either the cancel indicator or an
 * elapsed-time label. ChangeState makes the overlay visible and picks which of the two appears.
 * SetTime only changes the label text, so the caller must also switch to the time view for the
 * text to be seen.
 */
using System ;
using System . Collections ;
using System . Collections . Generic ;
using LiteDB ;
using UnityEngine ;
using UnityEngine . SceneManagement ;
using UnityEngine . UI ;
using UObject = UnityEngine . Object ;

public class UI_IMVoiceCancelElement : MonoBehaviour
{
    private static string PATH = "Prefab/UIPrefab/Element/UI_IMVoiceCancelElement";

    [SerializeField]
    public Image Cancle;

    [SerializeField]
    public Text CancleTopsText;

    [SerializeField]
    public Text TimeText;

    [SerializeField]
    public Text TimeTipsText;

    private void Init()
    {
    }
    public void ChangeState(bool isShowTime)
    {
        // Calling ChangeState always shows the whole overlay. Hiding it is left to the caller.
        this.gameObject.Show();
        Cancle.gameObject.SetActive(!isShowTime);
        TimeText.gameObject.SetActive(isShowTime);
    }
    public void SetTime(string str)
    {
        TimeText.text = str;
    }
    public static UI_IMVoiceCancelElement Create(Transform parent)
    {
        UI_IMVoiceCancelElement element = ResLoader.LoadAndCreat(PATH, parent, isWorldStays: false).GetComponent<UI_IMVoiceCancelElement>();
        element.Init();
        return element;
    }
}
