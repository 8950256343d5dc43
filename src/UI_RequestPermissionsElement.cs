/*
 * Lists the permissions a startup dialog will ask for and requests them when the player confirms.
 * Create instantiates the prefab under a parent, and Init adds one PermissionItem card per model
 * and then a completion button, all under Dialog. Pressing that button asks the platform for each
 * listed permission in list order, then tears down the start permission panel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PermissionItem : MonoBehaviour
{
    public Image PermissionIconImage;
    public Text PermissionNameText;

    public void UpdateMsg(string iconPath, string name)
    {
        Debug.Log("加载资源 = " + iconPath);
        // Resources.Load returns null when nothing exists at iconPath, which leaves the image
        // without a sprite.
        PermissionIconImage.sprite = Resources.Load<Sprite>(iconPath);
        PermissionNameText.text = name;
    }
}

public class UI_RequestPermissionsElement : MonoBehaviour
{
    private static string PATH = "Prefab/UIPrefab/Element/UI_RequestPermissionsElement";
    /// <summary>
    /// Kept from Init so the completion handler requests the same permissions that were displayed.
    /// </summary>
    List<PermissionModel> PermissionsModels;
    public GameObject Dialog;

    private void Init(List<PermissionModel> models)
    {
        PermissionsModels = models;

        foreach (var item in models)
        {
            // Cards are named after their model and added in list order, so they appear in the
            // same order as the models.
            GameObject card = Instantiate(Resources.Load("Prefab/UIPrefab/Element/PermissionType")) as GameObject;
            card.name = item.name;
            card.GetComponent<PermissionItem>().UpdateMsg(item.IconPath, item.name);
            card.transform.SetParent(Dialog.transform, false);
        }

        // Added after the cards, so it is the last child of Dialog.
        GameObject CompleteButton = Instantiate(Resources.Load("Prefab/CompleteButton")) as GameObject;
        CompleteButton.transform.SetParent(Dialog.transform, false);
        CompleteButton.GetComponent<Button>().onClick.AddListener(OnCompleteButtonClick);
    }

    void OnCompleteButtonClick()
    {
        foreach (var item in PermissionsModels)
        {
            // Permission types without a case here are skipped silently.
            switch (item._permissionType)
            {
                case PermissionModel.PermissionType.WRITE_EXTERNAL_STORAGE:
                    UnityCallOtherPlatform.requestWritePermission();
                    break;
                case PermissionModel.PermissionType.CAMERA:
                    UnityCallOtherPlatform.requestCameraPermission();
                    break;
                case PermissionModel.PermissionType.RECORD:
                    UnityCallOtherPlatform.requestRecordPermission();
                    break;
                case PermissionModel.PermissionType.ALBUM:
                    UnityCallOtherPlatform.requestAlbumPermission();
                    break;
                case PermissionModel.PermissionType.NOTIFICATION:
                    UnityCallOtherPlatform.requestNotificationPermission();
                    break;
            }
        }
        // Removes the UI registered under this name through UIMgr rather than destroying this
        // element directly.
        UIMgr.DestoryUI("UI_StartPermissonPannel");
    }

    public static UI_RequestPermissionsElement Create( List<PermissionModel> models, Transform parent)
    {
        GameObject go = ResLoader.LoadAndCreat(PATH, parent);
       UI_RequestPermissionsElement popPanel=go.GetComponent<UI_RequestPermissionsElement>();
        popPanel.Init(models);
        return popPanel;
    }
}
