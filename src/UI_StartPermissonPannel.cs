/*
 * Checks one runtime permission chosen by the panel data, then either asks for it or closes
 * itself. InitUI copies the type into _permissionType and calls CheckPermissions, which queries
 * UnityCallOtherPlatform for that permission. When it is missing, a request element built from the
 * matching PermissionModel request is placed under this panel. When it is granted, the panel
 * destroys itself through UIMgr by NAME.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UI_StartPermissonPannelData : UIPanelData
{
    /// <summary>
    /// Permission to check; when left unset it holds the enum's default value.
    /// </summary>
    public PermissionModel.PermissionType _permissionType;
}

public class UI_StartPermissonPannel : UIPanel
{
    /// <summary>
    ///     界面的名称，窗口管理器会使用此名称管理和获取此界面
    /// </summary>
    public const string NAME = "UI_StartPermissonPannel";

    /// <summary>
    /// Copy of the data's permission type, taken once in InitUI.
    /// </summary>
    PermissionModel.PermissionType _permissionType;
    protected override void InitUI(IUIData uiData = null)
    {
        mData = uiData as UI_StartPermissonPannelData ?? new UI_StartPermissonPannelData();
        // Reads the type from mData, so a null or other data type uses the same fallback.
        _permissionType = mData._permissionType;
        CheckPermissions(_permissionType);

    }

    /// <summary>
    /// The parameter shadows the field of the same name, and the switch reads the argument. Each
    /// case follows the same rule: if not granted, show a request element parented to this
    /// transform; if granted, destroy the panel.
    /// </summary>
    private void CheckPermissions(PermissionModel.PermissionType _permissionType)
    {
        switch (_permissionType)
        {
            case PermissionModel.PermissionType.WRITE_EXTERNAL_STORAGE:
                if (!UnityCallOtherPlatform.hasWritePermission())
                {
                    UI_RequestPermissionsElement.Create(
                        PermissionModel.Instance.RequestWritePermissions(), transform);
                }
                else
                {
                    // Already granted: the panel closes at once, so the user sees it only when a
                    // request is needed.
                    UIMgr.DestoryUI(NAME);
                }
                break;
            case PermissionModel.PermissionType.CAMERA:
                if (!UnityCallOtherPlatform.hasCameraPermission())
                {
                    UI_RequestPermissionsElement.Create(
                        PermissionModel.Instance.RequestCameraPermissions(), transform);
                }
                else
                {
                    UIMgr.DestoryUI(NAME);
                }
                break;
            case PermissionModel.PermissionType.RECORD:
                if (!UnityCallOtherPlatform.hasRecordPermission())
                {
                    UI_RequestPermissionsElement.Create(
                        PermissionModel.Instance.RequestRecordPermissions(), transform);
                }
                else
                {
                    UIMgr.DestoryUI(NAME);
                }
                break;
            case PermissionModel.PermissionType.ALBUM:
                if (!UnityCallOtherPlatform.hasAlbumPermission())
                {
                    UI_RequestPermissionsElement.Create(
                        PermissionModel.Instance.RequestAlbumPermissions(), transform);
                }
                else
                {
                    UIMgr.DestoryUI(NAME);
                }
                break;
            case PermissionModel.PermissionType.NOTIFICATION:
                if (!UnityCallOtherPlatform.hasNotificationPermission())
                {
                    UI_RequestPermissionsElement.Create(
                        PermissionModel.Instance.RequestNotificationPermissions(), transform);
                }
                else
                {
                    UIMgr.DestoryUI(NAME);
                }
                break;
            // Any other type creates nothing and does not destroy the panel, so it stays open.
            default:
                break;
        }
    }

    protected override void RegisterUIEvent()
    {
     
    }

    protected override void OnUpdate()
    {
    }

    /// <summary>
    ///     清理UI组件引用，方便被缓存池释放时减少对象引用，节约内存
    /// </summary>
    protected override void ClearUIComponents()
    {
    }

    private UI_StartPermissonPannelData mPrivateData = null;
    /// <summary>
    /// Created lazily on first read; the setter keeps the base mUIData in step.
    /// </summary>
    public UI_StartPermissonPannelData mData
    {
        get
        {
            return mPrivateData ?? (mPrivateData = new UI_StartPermissonPannelData());
        }
        set
        {
            this.mUIData = value;
            mPrivateData = value;
        }
    }
}
