// The start: points the app at the server stand-in, builds the boot scene (Boot.cs), runs frames and takes typed commands.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Program
{
    static readonly BlockingCollection<string> Commands = new BlockingCollection<string>();

    static void Main(string[] args)
    {
        // The phone keeps China time (UTC+8), as the app's clock code takes it (Util.ConvertIntDateTime).
        Environment.SetEnvironmentVariable("TZ", "Asia/Shanghai");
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
        AppConfig.USE_CUSTOM = true;
        AppConfig.HTTP_SERVER_URL = "http://" + server + ":" + opt["http"] + "/";
        AppConfig.GameIp = AppConfig.GameSocketUrl = server;
        AppConfig.NewGameIp = AppConfig.NewGameHost = server;
        AppConfig.Game2Ip = AppConfig.Game2UrlHost = server;
        AppConfig.GamePort = int.Parse(opt["game"]);
        AppConfig.NewGamePort = int.Parse(opt["newgame"]);
        AppConfig.Game2Port = int.Parse(opt["kcp"]);
        // On the phone the login page shows account login only when the environment page turns it on.
        AppConfig.ShowAccountLogin = true;

        Boot.Build();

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
                // as on the phone, the process ends with the app: threads the app started (its sockets) do not keep it
                if (line == "quit") { StandIn.Quit(); Console.WriteLine("ok"); Environment.Exit(0); }
                if (line.StartsWith("wait ") && double.TryParse(line.Substring(5), NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds))
                    waitUntil = clock.Elapsed.TotalSeconds + seconds;
                else
                    Console.WriteLine(Run(line));
            }
            StandIn.RunFrame(1f / 60f);
            frames++;
            double ahead = frames / 60.0 - clock.Elapsed.TotalSeconds;
            if (ahead > 0) Thread.Sleep(TimeSpan.FromSeconds(ahead));
        }
    }

    /// <summary>One typed command other than wait and quit (the tests type them too); returns ok or error: ...</summary>
    public static string Run(string line)
    {
        try
        {
            return Command(line);
        }
        catch (Exception e)
        {
            return "error: " + (e.GetType() == typeof(Exception) ? "" : e.GetType().Name + ": ") + e.Message;
        }
    }

    static string Command(string line)
    {
        string[] parts = line.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        string cmd = parts[0], rest = parts.Length > 1 ? parts[1] : "";
        string[] words = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (cmd)
        {
            case "tree":
                Print(UIAdapter.Instance.transform, UIAdapter.Instance.name);
                return "ok";
            case "back":
                StandIn.PressKey(KeyCode.Escape);
                return "ok";
            case "click":
                return PointerInput.Click(Find(rest)) ? "ok" : "error: nothing at " + rest + " takes a click";
            case "tap":
                // tap PATH X Y: the tap lands at screen point X, Y (pixels from the bottom left)
                if (words.Length < 3) throw new Exception("tap PATH X Y");
                var point = new Vector2(float.Parse(words[^2], CultureInfo.InvariantCulture), float.Parse(words[^1], CultureInfo.InvariantCulture));
                return PointerInput.Click(Find(string.Join(" ", words[..^2])), point) ? "ok" : "error: nothing at " + rest + " takes a click";
            case "slider":
                // slider PATH VALUE: a finger presses the Slider, drags it to VALUE and lets go
                if (words.Length < 2) throw new Exception("slider PATH VALUE");
                var knob = Find(string.Join(" ", words[..^1]));
                var slider = Get<Slider>(knob.transform) ?? throw new Exception("no Slider at " + knob.name);
                var finger = new PointerEventData(EventSystem.current) { pointerPress = knob, rawPointerPress = knob };
                ExecuteEvents.Execute(knob, finger, ExecuteEvents.pointerDownHandler);
                slider.value = float.Parse(words[^1], CultureInfo.InvariantCulture);
                ExecuteEvents.Execute(knob, finger, ExecuteEvents.pointerUpHandler);
                return "ok";
            case "type":
                // the path is the shortest start of the line that names an InputField (names may hold spaces)
                for (int i = rest.IndexOf(' '); ; i = rest.IndexOf(' ', i + 1))
                {
                    var go = FindOrNull(i < 0 ? rest : rest.Substring(0, i));
                    var input = go != null ? Get<InputField>(go.transform) : null;
                    if (input != null)
                    {
                        input.text = i < 0 ? "" : rest.Substring(i + 1);
                        input.onEndEdit.Invoke(input.text);
                        return "ok";
                    }
                    if (i < 0) throw new Exception("no InputField at the start of " + rest);
                }
            case "toggle":
                var toggle = Get<Toggle>(Find(rest).transform) ?? throw new Exception("no Toggle at " + rest);
                toggle.isOn = !toggle.isOn;
                return "ok";
            case "send":
                // UnitySendMessage from the phone's native side: always one string
                if (words.Length < 2) throw new Exception("send OBJECT METHOD [ARG...]");
                var target = GameObject.Find(words[0]) ?? throw new Exception("no active object " + words[0]);
                var arg = rest.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
                target.SendMessage(words[1], arg.Length > 2 ? arg[2] : "");
                return "ok";
            case "native":
                if (words.Length < 1) throw new Exception("native METHOD VALUE");
                StandIn.SetNative(words[0], words.Length > 1 ? rest.Split(' ', 2)[1] : "");
                return "ok";
            case "camera":
                // what the phone's camera sees from now on: an image file (PNG)
                StandIn.CameraImage = File.Exists(rest) ? Path.GetFullPath(rest) : throw new Exception("no file " + rest);
                return "ok";
            case "pause":
            case "resume":
                StandIn.Pause(cmd == "pause");
                return "ok";
            case "joystick":
                if (words.Length != 3) throw new Exception("joystick NAME X Y");
                var stick = (ETCAxisControl)ETCInput.GetControlJoystick(words[0]) ?? ETCInput.GetControlTouchPad(words[0]) ?? throw new Exception("no joystick " + words[0]);
                stick.Move(new Vector2(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture)));
                return "ok";
            case "drag":
                // a finger on the screen (pixels from the bottom left), moved from X1 Y1 to X2 Y2 over the next frames
                if (words.Length != 4) throw new Exception("drag X1 Y1 X2 Y2");
                var at = Array.ConvertAll(words, w => float.Parse(w, CultureInfo.InvariantCulture));
                StandIn.Drag(new Vector2(at[0], at[1]), new Vector2(at[2], at[3]));
                return "ok";
            case "press":
                var button = ETCInput.GetControlButton(rest);
                if (button != null) button.Press();
                else Press(Find(rest));
                return "ok";
            case "release":
                var control = (ETCBase)ETCInput.GetControlButton(rest) ?? (ETCBase)ETCInput.GetControlJoystick(rest) ?? ETCInput.GetControlTouchPad(rest);
                if (control is ETCButton b) b.Release();
                else if (control is ETCAxisControl a) a.Release();
                else Release(Find(rest));
                return "ok";
        }
        return "error: unknown command " + cmd + " (tree, click, tap, slider, type, toggle, back, send, native, camera, pause, resume, press, release, joystick, drag, wait, quit)";
    }

    static GameObject Find(string path) => FindOrNull(path) ?? throw new Exception("no shown object " + path);

    // A shown object (as `tree` lists it: a finger can reach it) by its path from a root; `Name[i]` is the i-th (from 0) shown child of that name.
    static GameObject FindOrNull(string path)
    {
        string[] names = path.Split('/');
        var t = GameObject.Find("/" + names[0])?.transform;
        for (int n = 1; n < names.Length && t != null; n++)
        {
            string name = names[n];
            int index = 0, open = name.LastIndexOf('[');
            if (name.EndsWith("]") && open > 0 && int.TryParse(name.Substring(open + 1, name.Length - open - 2), out index)) name = name.Substring(0, open);
            var parent = t;
            t = null;
            for (int i = 0; i < parent.childCount && t == null; i++)
            {
                var child = parent.GetChild(i);
                if (child.name == name && Shown(child) && index-- == 0) t = child;
            }
        }
        return t?.gameObject;
    }

    // Pointers held down by `press`, let go by `release` (up, then the click if it is still over the same object).
    static readonly Dictionary<GameObject, PointerEventData> Held = new Dictionary<GameObject, PointerEventData>();

    static void Press(GameObject go)
    {
        var data = new PointerEventData(EventSystem.current) { pointerEnter = go, rawPointerPress = go, eligibleForClick = true, clickCount = 1 };
        data.pointerCurrentRaycast = data.pointerPressRaycast = new RaycastResult { gameObject = go };
        for (var t = go.transform; t != null; t = t.parent)
            ExecuteEvents.Execute(t.gameObject, data, ExecuteEvents.pointerEnterHandler);
        data.pointerPress = ExecuteEvents.ExecuteHierarchy(go, data, ExecuteEvents.pointerDownHandler) ?? ExecuteEvents.GetEventHandler<IPointerClickHandler>(go);
        if (data.pointerPress == null) throw new Exception("nothing at " + go.name + " takes a press");
        Held[go] = data;
    }

    static void Release(GameObject go)
    {
        if (!Held.Remove(go, out var data)) throw new Exception(go.name + " is not pressed");
        ExecuteEvents.Execute(data.pointerPress, data, ExecuteEvents.pointerUpHandler);
        var clickHandler = ExecuteEvents.GetEventHandler<IPointerClickHandler>(go);
        if (clickHandler != null && clickHandler == data.pointerPress) ExecuteEvents.Execute(clickHandler, data, ExecuteEvents.pointerClickHandler);
        for (var t = go.transform; t != null; t = t.parent)
            ExecuteEvents.Execute(t.gameObject, data, ExecuteEvents.pointerExitHandler);
    }

    // What the object has (TryGetComponent: the blank-prefab rule adds nothing for it).
    static T Get<T>(Transform t) where T : Component => t.TryGetComponent(out T c) ? c : null;

    // Active and not a hidden panel (CanvasGroup alpha 0, which UIPanel.Hide also makes blind to a finger).
    static bool Shown(Transform t) => t.gameObject.activeInHierarchy && Get<CanvasGroup>(t)?.alpha != 0;

    // Each active, shown object with its path and what it holds.
    static void Print(Transform t, string path)
    {
        if (!Shown(t)) return;
        string line = path;
        var text = Get<Text>(t);
        if (text != null) line += " \"" + text.text.Replace("\n", "\\n") + "\"";
        var input = Get<InputField>(t);
        if (input != null) line += " [input] \"" + input.text + "\"";
        var toggle = Get<Toggle>(t);
        if (toggle != null) line += " [toggle " + (toggle.isOn ? "on" : "off") + "]";
        if (Get<Button>(t) != null) line += " [button]";
        Console.WriteLine(line);
        for (int i = 0; i < t.childCount; i++) Print(t.GetChild(i), path + "/" + t.GetChild(i).name);
    }
}
