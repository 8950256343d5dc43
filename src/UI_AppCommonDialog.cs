/*
 * Shows a confirmation dialog with a message, a confirm button and an optional cancel button,
 * configured from UI_AppCommonDialogData. InitUI falls back to default data, wires both buttons
 * and overrides labels only when the data text is non-empty. Each click closes the panel first
 * when NeedCloseSelf is set, then runs the caller's action.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UI_AppCommonDialog : UIPanel
{
	public const string NAME = "UI_AppCommonDialog";
	
	[SerializeField]
	public Text ContentText;
	[SerializeField]
	public Button CancelButton;
	[SerializeField]
	public Text CancelText;
	[SerializeField]
	public Button SureButton;
	[SerializeField]
	public Text SureText;
	[SerializeField]
	public Image Line2;
	
	public Action didTapCancel;
	public Action didTapYES;

	private UI_AppCommonDialogData mPrivateData = null;

	protected override void InitUI(IUIData uiData = null)
	{
		// Assigning through the property also updates the base panel's data.
		mData = uiData as UI_AppCommonDialogData ?? new UI_AppCommonDialogData() ;
		CancelButton.onClick.AddListener(OnCancelButtonClick);
		SureButton.onClick.AddListener(OnSureButtonClick);
		if (mData.ContentTextString.IsNotNullAndEmpty())
		{
			ContentText.text = mData.ContentTextString;
		}
		if (mData.CancelTextString.IsNotNullAndEmpty())
		{
			CancelText.text = mData.CancelTextString;
		}
		if (mData.SureTextString.IsNotNullAndEmpty())
		{
			SureText.text = mData.SureTextString;
		}

		// The divider next to Cancel is hidden with it, leaving a single button.
		if (!mData.ShowCancel)
		{
			CancelButton.gameObject.Hide();
			Line2.gameObject.Hide();
		}

	}

	protected override void OnResume(IUIData uiData = null)
	{
	}

	protected override void RegisterUIEvent()
	{
	}

	protected override void OnUpdate()
	{

	}
	
	/// <summary>
	/// Reading before any assignment creates and keeps a default data object, so it never returns
	/// null.
	/// </summary>
	public UI_AppCommonDialogData mData
	{ 
		get
		{
			return mPrivateData ?? (mPrivateData = new UI_AppCommonDialogData());
		} 
		set
		{
			mUIData = value;
			mPrivateData = value;
		} 
	}
	
	private void OnCancelButtonClick()
	{
		// The panel closes before the action runs.
		if (mData.NeedCloseSelf)
		{
			OnBackBtnClick();
		}
		didTapCancel?.Invoke();
	}
	
	private void OnSureButtonClick()
	{
		if (mData.NeedCloseSelf)
		{
			OnBackBtnClick();
		}
		didTapYES?.Invoke();
	}


	public void Destory()
	{
		if (gameObject!=null)
		{
			Destroy(gameObject);
		}
	}

	protected override void ClearUIComponents()
	{
		ContentText = null;
		CancelButton = null;
		CancelText = null;
		SureButton = null;
		SureText = null;
	}
}
