/*
 * Sets the header title from a panel config and rewires the back button so that only the given
 * callback, if there is one, answers its clicks.
 */
using UnityEngine;using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using XLua;
 [Hotfix]
 public class AlertHeader: MonoBehaviour
{

      public Button backBtn;

      public Text titleText;

      public  void UpdateData(UIPanelCfg panelCfg, UnityAction backCallback = null)
      {
         backBtn.onClick.RemoveAllListeners();
         if (backCallback != null)
         {
            backBtn.onClick.AddListener(backCallback);
         }

         titleText.text = panelCfg.Title;
      }
}
