/*
 * Shows a two-button alert loaded from a prefab. Create instantiates it and calls Init, which
 * wires the clicks, stores the callbacks and fills the texts. An empty string hides the matching
 * title, description or button, and the button row hides once both buttons are hidden. A
 * background click, either button or Escape either hides the object or destroys it, depending on
 * hideWhileDismiss.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UI_CommonAlert : MonoBehaviour
    {
        private static string PATH = "Prefab/UIPrefab/Element/UI_CommonAlert";

        [SerializeField]
        public Button AlertBg, LeftButton, RightButton;
    
        [SerializeField] 
        public RectTransform ButtonGroup;

        [SerializeField]
        public Text 
            Title, 
            Desc, 
            LeftButtonText,
            RightButtonText;
        
        bool _disableBgClick;
        Action _leftClickCallback,_rightClickCallback;
        string _leftButtonText;
        string _rightButtonText;
        bool _hideWhileDismiss;

		/// <summary>
		/// Only Create calls Init, each time on a new instance, so listeners are added without
		/// clearing any first.
		/// </summary>
		void Init(string title, string desc, string leftButtonText, string rightButtonText, Action leftClickCallback, Action rightClickCallback, bool disableBgClick = false, bool hideWhileDismiss = false)
        {
			_disableBgClick = disableBgClick;
            // With disableBgClick the background gets no listener, and Update also ignores Escape.
            if(!_disableBgClick)
				AlertBg.onClick.AddListener(OnAlertBgClick);
			LeftButton.onClick.AddListener(OnLeftButtonClick);
			RightButton.onClick.AddListener(OnRightButtonClick);

			this._leftClickCallback = leftClickCallback;
			this._rightClickCallback = rightClickCallback;
            _hideWhileDismiss = hideWhileDismiss;
            
			UpdateTitle(title);
			UpdateDesc(desc);
			UpdateLeftButtonText(leftButtonText);
			UpdateRightButtonText(rightButtonText);
		}

        public static UI_CommonAlert Create(string title, string desc, string leftButtonText, string rightButtonText, Action leftClickCallback, Action rightClickCallback, bool disableBgClick = false, bool hideWhileDismiss = false)
        {
			UI_CommonAlert commonBoxView = ResLoader.LoadAndCreat(PATH, false).GetComponent<UI_CommonAlert>();
			commonBoxView.Init(title,desc,leftButtonText,rightButtonText,leftClickCallback,rightClickCallback,disableBgClick, hideWhileDismiss);
            return commonBoxView;
        }

		void Update()
		{
			if(!_disableBgClick && Input.GetKeyDown(KeyCode.Escape))
			{
                if (_hideWhileDismiss)
                {
                    this.Hide();
                }
                else
                {
                    Destroy(this.gameObject);
                }
			}
		}

        void DestorySelf()
		{
			// In hide mode it returns without destroying, so the instance and its listeners stay
			// alive.
			if(_hideWhileDismiss)
            {
                this.Hide();
                return;
            }
            if (this.gameObject != null)
               Destroy( this.gameObject);
		}

		public void UpdateLeftButtonText(string leftButtonText)
		{
			if(string.IsNullOrEmpty(leftButtonText))
            {
				LeftButton.Hide();
                // Init sets the left text before the right, so the check here sees the right
                // button's prefab state. When both texts are empty, UpdateRightButtonText then
                // finds the left button inactive and hides the row.
                if(!RightButton.gameObject.activeSelf)
                    ButtonGroup.Hide();
            }
            else 
            { 
				// The row is shown again whenever either button gets text, even if an earlier call
				// hid it.
				ButtonGroup.Show();
				LeftButton.Show();
				LeftButtonText.text = leftButtonText;
            }
		}

		public void UpdateRightButtonText(string rightButtonText)
		{
			if(string.IsNullOrEmpty(rightButtonText)){
				RightButton.Hide();
                if(!LeftButton.gameObject.activeSelf)
                    ButtonGroup.Hide();
            }
            else {
				ButtonGroup.Show();
                RightButton.Show();
                RightButtonText.text = rightButtonText;
            }
		}

		public void UpdateTitle(string title)
		{
			if(string.IsNullOrEmpty(title))
				Title.Hide();
			else
			{
				Title.Show();
				Title.text = title;
			}
		}

		public void UpdateDesc(string desc)
		{
			if(string.IsNullOrEmpty(desc))
				Desc.Hide();
			else
			{
				Desc.Show();
				Desc.text = desc;
			}
		}

		void OnAlertBgClick()
		{
            DestorySelf();
        }

		void OnLeftButtonClick()
		{
			// Dismissal runs before the callback, so the callback runs after this alert has been
			// hidden or queued for destruction, which Unity carries out at the end of the frame.
			OnAlertBgClick();
			_leftClickCallback?.Invoke();
		}

		void OnRightButtonClick()
		{
			OnAlertBgClick();
			_rightClickCallback?.Invoke();
		}
    }
