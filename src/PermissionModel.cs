/*
 * Builds lists of permission descriptors, each holding a display name, an icon resource path and a
 * PermissionType. Every Request method returns a new list filled with new PermissionModel
 * instances, so callers get descriptors separate from the Singleton instance, and nothing is
 * cached. RequestWritePermissions is the only method whose result depends on the platform. The
 * others each return exactly one entry.
 */
using System.Collections.Generic;

public class PermissionModel : Singleton<PermissionModel>
{
    /// <summary>
    /// Resources-style path of the icon shown next to the permission.
    /// </summary>
    public string IconPath;

    public string name;

    /// <summary>
    /// Tells which permission the descriptor stands for. Only descriptors created by the Request
    /// methods below have it set.
    /// </summary>
    public PermissionType _permissionType;

    public List<PermissionModel> RequestWritePermissions()
    {
        List<PermissionModel> list = new List<PermissionModel>();
        // On iOS the list holds the internet entry followed by the storage entry, 2 items. On
        // other platforms it holds only the storage entry.
        if (UnityCallOtherPlatform.isIos())
        {
            PermissionModel model_internet = new PermissionModel();
            model_internet.name = "使用网络";
            model_internet.IconPath = "UI/Page/PermissionType/Login_popup_icon001";
            model_internet._permissionType = PermissionType.INTERNET;
            list.Add(model_internet);
        }

        // The storage entry uses icon001, like the internet entry. All the other permission kinds
        // use icon002.
        PermissionModel model = new PermissionModel();
        model.name = "访问本地存储";
        model.IconPath = "UI/Page/PermissionType/Login_popup_icon001";
        model._permissionType = PermissionType.WRITE_EXTERNAL_STORAGE;
        list.Add(model);
        return list;
    }

    /// <summary>
    /// Returns one camera descriptor.
    /// </summary>
    public List<PermissionModel> RequestCameraPermissions()
    {
        List<PermissionModel> list = new List<PermissionModel>();
        PermissionModel model = new PermissionModel();
        model.name = "使用摄像头";
        model.IconPath = "UI/Page/PermissionType/Login_popup_icon002";
        model._permissionType = PermissionType.CAMERA;
        list.Add(model);
        return list;
    }

    /// <summary>
    /// Returns one microphone descriptor, typed RECORD.
    /// </summary>
    public List<PermissionModel> RequestRecordPermissions()
    {
        List<PermissionModel> list = new List<PermissionModel>();
        PermissionModel model = new PermissionModel();
        model.name = "使用麦克风";
        model.IconPath = "UI/Page/PermissionType/Login_popup_icon002";
        model._permissionType = PermissionType.RECORD;
        list.Add(model);
        return list;
    }

    /// <summary>
    /// Returns one photo album descriptor.
    /// </summary>
    public List<PermissionModel> RequestAlbumPermissions()
    {
        List<PermissionModel> list = new List<PermissionModel>();
        PermissionModel model = new PermissionModel();
        model.name = "使用本地相册";
        model.IconPath = "UI/Page/PermissionType/Login_popup_icon002";
        model._permissionType = PermissionType.ALBUM;
        list.Add(model);
        return list;
    }

    /// <summary>
    /// Returns one notification descriptor.
    /// </summary>
    public List<PermissionModel> RequestNotificationPermissions()
    {
        List<PermissionModel> list = new List<PermissionModel>();
        PermissionModel model = new PermissionModel();
        model.name = "使用通知";
        model.IconPath = "UI/Page/PermissionType/Login_popup_icon002";
        model._permissionType = PermissionType.NOTIFICATION;
        list.Add(model);
        return list;
    }

    /// <summary>
    /// Explicit values from 0 to 5, so the integer form of each kind stays fixed if members are
    /// reordered.
    /// </summary>
    public enum PermissionType
    {
        INTERNET = 0,
        WRITE_EXTERNAL_STORAGE = 1,
        CAMERA = 2,
        RECORD = 3,
        ALBUM = 4,
        NOTIFICATION = 5
    }
}
