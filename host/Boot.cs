// The boot scene that the app's code expects by name, and the named objects of the scenes it loads; tests call Boot.Build() as the host does.
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Boot
{
    // Roots are built inactive and switched on in scene order, so each Awake finds what it looks up.
    public static void Build()
    {
        var initObj = Root("InitObj");
        initObj.AddComponent<APPInit>();

        var ui = Root("UIRoot");
        ui.AddComponent<RectTransform>();
        var adapter = ui.AddComponent<UIAdapter>();
        var canvas = ui.AddComponent<Canvas>();
        var camera = Child(ui, "UICamera").AddComponent<Camera>();
        camera.gameObject.tag = "MainCamera";
        canvas.worldCamera = camera;
        // the canvas is seen one unit a screen pixel, the screen's centre at its origin
        camera.orthographic = true;
        camera.orthographicSize = Screen.height / 2f;
        // the pages under the UI root itself (PlayGiftLogic finds "Interactive" there), the headers over them
        var interactive = Child(ui, "Interactive");
        var fixedRoot = Child(ui, "FixedRoot");
        var headers = Child(fixedRoot, "Headers");
        // at the indexes of UIPanelHeader
        adapter.headerPrefabs = new GameObject[7];
        adapter.headerPrefabs[2] = Resources.Load<GameObject>("Prefab/Header/CommonHeader");
        adapter.headerPrefabs[4] = Resources.Load<GameObject>("Prefab/Header/AlertHeader");
        adapter.headerPrefabs[5] = Resources.Load<GameObject>("Prefab/Header/CommonHeader");
        adapter.headerPrefabs[6] = Resources.Load<GameObject>("Prefab/Header/CommonHeader");
        Set(adapter, "InteractiveTrans", interactive.transform);
        Set(adapter, "FixedTrans", headers.transform);
        Set(adapter, "fUICamera", camera);
        Set(adapter, "fCanvas", canvas);

        var msgBox = Child(ui, "MsgBox");
        Child(msgBox, "AlertContainer");
        Child(msgBox, "TopContainer");
        Child(msgBox, "Waiting").SetActive(false);
        var avatarLoading = Child(msgBox, "AvatarLoading");
        Child(Child(avatarLoading, "AvatarLoadingTip"), "Text").AddComponent<Text>();
        avatarLoading.SetActive(false);
        Child(msgBox, "WaitingTips").SetActive(false);
        var tooltip = Child(msgBox, "Tooltip");
        tooltip.AddComponent<CanvasGroup>();
        var tipText = Child(tooltip, "Text");
        tipText.AddComponent<Text>();
        tipText.AddComponent<LayoutElement>();
        tooltip.SetActive(false);
        FromPrefab(msgBox, "Prefab/MsgBox/AdditionalTip", "AddtionalTip");
        FromPrefab(msgBox, "Prefab/MsgBox/SocketTips", "SocketTips");
        msgBox.AddComponent<MsgBox>();

        var createGame = Root("CreateGame");
        createGame.AddComponent<CreateGame>();
        var netDetector = Root("NetDetector");
        netDetector.AddComponent<NetDetector>();
        var exceptionHandler = Root("ExceptionHandler");
        exceptionHandler.AddComponent<ExceptionHandler>();
        var eventSystem = Root("EventSystem");
        eventSystem.AddComponent<EventSystem>();

        // These three outlive the boot scene like the UI root (UIAdapter keeps itself) and InitObj (DontDestoryOnLoad).
        foreach (var go in new[] { netDetector, exceptionHandler, eventSystem }) Object.DontDestroyOnLoad(go);
        foreach (var go in new[] { initObj, ui, createGame, netDetector, exceptionHandler, eventSystem }) go.SetActive(true);
        UnityEngine.SceneManagement.SceneManager.sceneLoaded += SceneLoaded;
    }

    // The objects of the game scenes that the code finds by name, made as each scene loads.
    static void SceneLoaded(UnityEngine.SceneManagement.Scene scene, UnityEngine.SceneManagement.LoadSceneMode mode)
    {
        switch (scene.name)
        {
            case "Billiard":
                new GameObject("Billiard Main Camera").AddComponent<Camera>();
                break;
            case "GameDuplicate":
                new GameObject("Game Duplicate Main Camera").AddComponent<Camera>();
                new GameObject("GameMap");
                break;
        }
    }

    static GameObject Root(string name)
    {
        var go = new GameObject(name);
        go.SetActive(false);
        return go;
    }

    static GameObject Child(GameObject parent, string name)
    {
        var go = new GameObject(name);
        go.AddComponent<RectTransform>();
        go.transform.SetParent(parent.transform, false);
        return go;
    }

    static void FromPrefab(GameObject parent, string path, string name)
    {
        var go = Object.Instantiate(Resources.Load<GameObject>(path), parent.transform);
        go.name = name;
        go.SetActive(false);
    }

    // UIAdapter's serialized private fields, filled as the scene file would.
    static void Set(UIAdapter adapter, string field, object value) =>
        typeof(UIAdapter).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(adapter, value);
}
