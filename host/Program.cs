// The start: points the app at the server stand-in, builds the boot scene the code expects by name, runs frames and takes typed commands.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

static class Program
{
    // The app's classes are taken by name, so the host builds while some of them are still out of the build.
    static readonly Assembly Game = Assembly.Load("Game");
    static readonly BlockingCollection<string> Commands = new BlockingCollection<string>();
    static Transform uiRoot;

    static void Main(string[] args)
    {
        var opt = new Dictionary<string, string>
        {
            ["server"] = "127.0.0.1", ["http"] = "18080", ["game"] = "18081", ["newgame"] = "18082", ["kcp"] = "18083",
            ["data"] = Path.Combine(Path.GetTempPath(), "host-data"),
        };
        for (int i = 0; i + 1 < args.Length; i += 2) opt[args[i].TrimStart('-')] = args[i + 1];
        StandIn.DataFolder = Path.GetFullPath(opt["data"]);
        if (Directory.Exists("Resources")) StandIn.ResourcesFolder = Path.GetFullPath("Resources");

        // AppConfig.SetAppConfig keeps these when USE_CUSTOM is set.
        string server = opt["server"];
        var config = new Dictionary<string, object>
        {
            ["USE_CUSTOM"] = true, ["HTTP_SERVER_URL"] = "http://" + server + ":" + opt["http"] + "/",
            ["GameIp"] = server, ["GameSocketUrl"] = server, ["GamePort"] = int.Parse(opt["game"]),
            ["NewGameIp"] = server, ["NewGameHost"] = server, ["NewGamePort"] = int.Parse(opt["newgame"]),
            ["Game2Ip"] = server, ["Game2UrlHost"] = server, ["Game2Port"] = int.Parse(opt["kcp"]),
        };
        var appConfig = T("AppConfig");
        if (appConfig == null) Console.Error.WriteLine("host: class AppConfig is not in the build");
        else foreach (var kv in config) appConfig.GetField(kv.Key).SetValue(null, kv.Value);

        BuildBootScene();

        new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null) Commands.Add(line);
            Commands.Add("quit");
        }) { IsBackground = true }.Start();

        // About 60 frames a second of real time; commands run between frames, `wait` holds the later ones back.
        var clock = Stopwatch.StartNew();
        long frames = 0;
        double waitUntil = 0;
        while (true)
        {
            if (waitUntil > 0 && clock.Elapsed.TotalSeconds >= waitUntil) { Console.WriteLine("ok"); waitUntil = 0; }
            while (waitUntil == 0 && Commands.TryTake(out var line))
            {
                line = line.Trim();
                if (line == "" || line.StartsWith("#")) continue;
                if (line == "quit") { StandIn.Quit(); Console.WriteLine("ok"); return; }
                try
                {
                    string reply = Run(line, ref waitUntil, clock.Elapsed.TotalSeconds);
                    if (reply != null) Console.WriteLine(reply);
                }
                catch (Exception e)
                {
                    Console.WriteLine("error: " + (e.GetType() == typeof(Exception) ? "" : e.GetType().Name + ": ") + e.Message);
                }
            }
            StandIn.RunFrame(1f / 60f);
            frames++;
            double ahead = frames / 60.0 - clock.Elapsed.TotalSeconds;
            if (ahead > 0) Thread.Sleep(TimeSpan.FromSeconds(ahead));
        }
    }

    static string Run(string line, ref double waitUntil, double now)
    {
        string[] parts = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        string cmd = parts[0], path = parts.Length > 1 ? parts[1] : "";
        switch (cmd)
        {
            case "tree":
                Print(uiRoot, uiRoot.name);
                return "ok";
            case "back":
                StandIn.PressKey(KeyCode.Escape);
                return "ok";
            case "wait":
                waitUntil = now + float.Parse(path, System.Globalization.CultureInfo.InvariantCulture);
                return null;
            case "click":
                return PointerInput.Click(Find(path)) ? "ok" : "error: nothing at " + path + " takes a click";
            case "type":
                var input = Find(path).GetComponent<InputField>() ?? throw new Exception("no InputField at " + path);
                input.text = parts.Length > 2 ? parts[2] : "";
                input.onEndEdit.Invoke(input.text);
                return "ok";
            case "toggle":
                var toggle = Find(path).GetComponent<Toggle>() ?? throw new Exception("no Toggle at " + path);
                toggle.isOn = !toggle.isOn;
                return "ok";
        }
        return "error: unknown command " + cmd + " (tree, click PATH, type PATH TEXT, toggle PATH, back, wait SECONDS, quit)";
    }

    static GameObject Find(string path) => GameObject.Find(path) ?? throw new Exception("no active object " + path);

    // Each active, shown object (a hidden panel has CanvasGroup alpha 0) with its path and what it holds.
    static void Print(Transform t, string path)
    {
        if (!t.gameObject.activeInHierarchy) return;
        var group = t.GetComponent<CanvasGroup>();
        if (group != null && group.alpha == 0) return;
        string line = path;
        var text = t.GetComponent<Text>();
        if (text != null) line += " \"" + text.text.Replace("\n", "\\n") + "\"";
        var input = t.GetComponent<InputField>();
        if (input != null) line += " [input] \"" + input.text + "\"";
        var toggle = t.GetComponent<Toggle>();
        if (toggle != null) line += " [toggle " + (toggle.isOn ? "on" : "off") + "]";
        if (t.GetComponent<Button>() != null) line += " [button]";
        Console.WriteLine(line);
        for (int i = 0; i < t.childCount; i++) Print(t.GetChild(i), path + "/" + t.GetChild(i).name);
    }

    // The boot scene: roots are built inactive and switched on in scene order, so each Awake finds what it looks up.
    static void BuildBootScene()
    {
        var initObj = Root("InitObj", "APPInit");

        var ui = Root("UIRoot", "UIAdapter");
        uiRoot = ui.transform;
        var canvas = ui.AddComponent<Canvas>();
        var camera = Child(ui, "UICamera").AddComponent<Camera>();
        camera.gameObject.tag = "MainCamera";
        var fixedRoot = Child(ui, "FixedRoot");
        var interactive = Child(fixedRoot, "Interactive");
        var headers = Child(fixedRoot, "Headers");
        var adapter = T("UIAdapter") is Type adapterType ? ui.GetComponent(adapterType) : null;
        if (adapter != null)
        {
            var prefabs = new GameObject[7];
            prefabs[2] = Resources.Load<GameObject>("Prefab/Header/CommonHeader");
            prefabs[4] = Resources.Load<GameObject>("Prefab/Header/AlertHeader");
            prefabs[5] = Resources.Load<GameObject>("Prefab/Header/CommonHeader");
            prefabs[6] = Resources.Load<GameObject>("Prefab/Header/CommonHeader");
            Set(adapter, "headerPrefabs", prefabs);
            Set(adapter, "InteractiveTrans", interactive.transform);
            Set(adapter, "FixedTrans", headers.transform);
            Set(adapter, "fUICamera", camera);
            Set(adapter, "fCanvas", canvas);
        }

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
        Add(msgBox, "MsgBox");

        var createGame = Root("CreateGame", "CreateGame");
        var netDetector = Root("NetDetector", "NetDetector");
        var exceptionHandler = Root("ExceptionHandler", "ExceptionHandler");
        var eventSystem = Root("EventSystem");
        eventSystem.AddComponent<EventSystem>();

        // These three outlive the boot scene like the UI root (UIAdapter keeps itself) and InitObj (DontDestoryOnLoad).
        foreach (var go in new[] { netDetector, exceptionHandler, eventSystem }) UnityEngine.Object.DontDestroyOnLoad(go);
        foreach (var go in new[] { initObj, ui, createGame, netDetector, exceptionHandler, eventSystem }) go.SetActive(true);
    }

    static GameObject Root(string name, string component = null)
    {
        var go = new GameObject(name);
        go.SetActive(false);
        if (component != null) Add(go, component);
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
        var go = UnityEngine.Object.Instantiate(Resources.Load<GameObject>(path), parent.transform);
        go.name = name;
        go.SetActive(false);
    }

    static void Add(GameObject go, string component)
    {
        var type = T(component);
        if (type == null) Console.Error.WriteLine("host: class " + component + " is not in the build; " + go.name + " goes without it");
        else go.AddComponent(type);
    }

    static Type T(string name) => Game.GetType(name);

    static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
}
