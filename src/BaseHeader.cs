/*
 * Sets up a page header: the title text, the back button's single click handler, and the
 * background and divider images. The UIPanelCfg overload takes its title and HideBg flag from the
 * config and forwards them to the string overload. UpdateTitle and UpdateBgColor each change one
 * element and leave the button alone.
 */
using UnityEngine;using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using XLua;
 [Hotfix]
[RequireComponent(typeof(CanvasGroup))]
public class BaseHeader: MonoBehaviour
{

      public Button BackBtn;

      public Text TitleText;

      public Image bg;

      public Image line;

      public Transform otherContainer;

      public CanvasGroup canvasGroup;

      public virtual  void UpdateData(string titleString = null, bool showMoreButton = false, UnityAction backCallback = null, UnityAction moreCallback = null, bool hideBg = false)
      {
				// Clearing first makes repeated calls replace the handler rather than stack it. A
				// null callback leaves the button with no listener.
				BackBtn.onClick.RemoveAllListeners();
				

				if (backCallback != null)
				{
					BackBtn.onClick.AddListener(backCallback);
				}
			
				;
				TitleText.text = titleString;
				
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

      public virtual  void UpdateData(UIPanelCfg panelCfg, UnityAction backCallback = null, UnityAction moreCallback = null)
      {
			UpdateData(panelCfg.Title,panelCfg.Header == UIPanelHeader.CommonMoreHead, backCallback,moreCallback,panelCfg.HideBg);
      }

      public virtual  void UpdateTitle(string txt)
      {
				TitleText.text = txt;
      }

      public virtual  void UpdateBgColor(Color c)
      {
			bg.color = c;
      }
}
