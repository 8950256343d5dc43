using UnityEngine;

public partial class UIItemViewBase : MonoBehaviour
{
    //刷新
    public virtual void Refresh(IUIItemData data)
    {
    }
}
