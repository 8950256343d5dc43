/*
 * Provides an empty data type and a two-step confirmation dialog. The first button hides itself
 * and reveals the second confirmation area, whose sure button runs SureClickCall and destroys the
 * dialog. Cancel and close both run CancelClickCall and destroy it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public  class UI_NewGameCommonDialogData : UIPanelData
{
}

public class UI_NewGameCommonDialog : UIPanel
 {
     /// <summary>
     /// Assigned by the caller; either may stay null, and the click handlers then only close the
     /// dialog.
     /// </summary>
     public Action CancelClickCall;
     public Action SureClickCall;
     public const string NAME = "UI_NewGameCommonDialog";

     [SerializeField] public RectTransform SecondSure;
     [SerializeField] public Text Title;
     [SerializeField] public Button CancelButton;
     [SerializeField] public Button SureButton;
     [SerializeField] public Button FirstButton;
     [SerializeField] public Button CloseButton;

     /// get set
     private UI_NewGameCommonDialogData mPrivateData;

     /// <summary>
     /// Lazily creates default data; the setter keeps mUIData and the private field pointing at the
     /// same object.
     /// </summary>
     public UI_NewGameCommonDialogData mData
     {
         get { return mPrivateData ?? (mPrivateData = new UI_NewGameCommonDialogData()); }
         set
         {
             mUIData = value;
             mPrivateData = value;
         }
     }
     
     

        #region LifyCircle(生命周期函数) 

        /// <summary>
        /// 初始化
        /// </summary>
        protected override void InitUI(IUIData uiData=null)
        {
             mData = uiData as UI_NewGameCommonDialogData ?? new UI_NewGameCommonDialogData();
             // Close shares the cancel handler, so closing fires CancelClickCall as well.
             CancelButton.onClick.AddListener(OnCancelClick);
             SureButton.onClick.AddListener(OnSureClick);
             FirstButton.onClick.AddListener(OnFirstButtonClick);
             CloseButton.onClick.AddListener(OnCancelClick);
        }

        /// <summary>
        /// The first press only swaps the first button for the SecondSure area; confirming takes a
        /// second press on SureButton.
        /// </summary>
        private void OnFirstButtonClick()
        {
            FirstButton.Hide();
            SecondSure.Show();
        }

        protected override void OnResume(IUIData uiData=null)
        {
        }

        /// <summary>
        /// UI事件
        /// </summary>
        protected override void RegisterUIEvent()
        {
        }

        /// <summary>
        /// UI逻辑计算方法
        /// </summary>
        protected override void OnUpdate()
        {
        }

        /// <summary>
        /// 确认
        /// </summary>
        public void OnSureClick()
        {
            // The callback runs before Destroy, and Destroy takes effect at the end of the frame,
            // so the caller can still read the dialog's fields.
            SureClickCall?.Invoke();
            GameObject.Destroy(gameObject);
           
        }

        /// <summary>
        /// 取消
        /// </summary>
        public void OnCancelClick()
        {
            // The same order applies here: CancelClickCall runs first, then the dialog is
            // destroyed.
            CancelClickCall?.Invoke();
             GameObject.Destroy(gameObject);
         
        }

        /// <summary>
        /// 返回按钮的点击事件
        /// </summary>   
        protected override void OnBackBtnClick()
        {
        }

        /// <summary>
        /// 释放内存
        /// </summary>
        protected override void ClearUIComponents()
        {
            // Every serialized reference is cleared here, unlike the loading panel, which clears
            // only its progress bar.
            SecondSure = null;
            Title = null;
            CancelButton = null;
            SureButton = null;
            FirstButton = null;
            CloseButton = null;
        }

     #endregion
 }
public class UI_NewGameLeaderboardDialogData : UIPanelData
{
 
}
