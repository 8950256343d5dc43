/*
 * Header setup with an extra More button. Both buttons are cleared and then given at most one
 * callback each, and the More button is shown only when asked for. The UIPanelCfg overload shows
 * More for either CommonMoreHead header kind and passes the config's title and HideBg through.
 */
using System;using UnityEngine;using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using XLua;
 [Hotfix]
 public class CommonHeader: MonoBehaviour
{

      public Button BackBtn;

      public Text TitleText;

      public Button MoreButton;

      public Image bg;

      public Image line;

      public  void UpdateData(string titleString = null, bool showMoreButton = false, UnityAction backCallback = null, UnityAction moreCallback = null, bool hideBg = false)
      {
				BackBtn.onClick.RemoveAllListeners();
				MoreButton.onClick.RemoveAllListeners();

				if (backCallback != null)
				{
					BackBtn.onClick.AddListener(backCallback);
				}
				if (moreCallback != null)
				{
					MoreButton.onClick.AddListener(moreCallback);
				}
				;
				TitleText.text = titleString;
			
				// Deactivating the button hides it even when moreCallback was supplied, and its
				// listener stays attached.
				MoreButton.gameObject.SetActive( showMoreButton );
                if (hideBg)
                {
                    bg.ColorAlpha(0);
                    line.ColorAlpha(0);
                }
				else
				{
					bg.ColorAlpha(1);
					line.ColorAlpha(0.102f);
				}
      }

      public  void UpdateData(UIPanelCfg panelCfg, UnityAction backCallback = null, UnityAction moreCallback = null)
      {
			UpdateData(panelCfg.Title, panelCfg.Header == UIPanelHeader.CommonMoreHead || panelCfg.Header == UIPanelHeader.CommonMoreHead2, backCallback, moreCallback,panelCfg.HideBg);
      }
}
