// The start: points the app at the server stand-in, builds the boot scene (Boot.cs), runs frames and takes typed commands.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

static class Program
{
    static readonly BlockingCollection<string> Commands = new BlockingCollection<string>();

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
                Print(UIAdapter.Instance.transform, UIAdapter.Instance.name);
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
                var input = Get<InputField>(Find(path).transform) ?? throw new Exception("no InputField at " + path);
                input.text = parts.Length > 2 ? parts[2] : "";
                input.onEndEdit.Invoke(input.text);
                return "ok";
            case "toggle":
                var toggle = Get<Toggle>(Find(path).transform) ?? throw new Exception("no Toggle at " + path);
                toggle.isOn = !toggle.isOn;
                return "ok";
        }
        return "error: unknown command " + cmd + " (tree, click PATH, type PATH TEXT, toggle PATH, back, wait SECONDS, quit)";
    }

    static GameObject Find(string path) => GameObject.Find(path) ?? throw new Exception("no active object " + path);

    // What the object has (TryGetComponent: the blank-prefab rule adds nothing for it).
    static T Get<T>(Transform t) where T : Component => t.TryGetComponent(out T c) ? c : null;

    // Each active, shown object (a hidden panel has CanvasGroup alpha 0) with its path and what it holds.
    static void Print(Transform t, string path)
    {
        if (!t.gameObject.activeInHierarchy) return;
        var group = Get<CanvasGroup>(t);
        if (group != null && group.alpha == 0) return;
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
