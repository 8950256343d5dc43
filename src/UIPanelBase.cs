/*
 * Forwards each panel lifecycle call to UIViewBase. Destroy then calls Destroys after base.Destroy
 * has already destroyed the GameObject immediately.
 */
using UnityEngine;

/// <summary>
/// 界面基类
/// 所有界面继承该基类
/// </summary>
public partial class UIPanelBase : UIViewBase
{
    public override void InitComponent()
    {
        base.InitComponent();
    }

    public override void Show()
    {
        base.Show();
    }

    public override void InitUI(IUIData uiData = null)
    {
        base.InitUI(uiData);
    }

    public override void Hide()
    {
        base.Hide();
    }

    public override void Destroy()
    {
        base.Destroy();

        Destroys();
    }
}
