using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

// The engine stand-in and the app's singletons are process-wide: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Joins the app as the host does: a fresh engine, the server stand-in on free loopback ports,
/// and AppConfig pointed at it. Frames are run by the test.
/// </summary>
public sealed class TestApp : IDisposable
{
    public readonly StubServer.Server Server;

    public TestApp()
    {
        StandIn.Reset();
        // Singleton<T> instances outlive the engine's objects: start each test from new ones.
        foreach (var type in typeof(AppConfig).Assembly.GetTypes())
        {
            var b = type.BaseType;
            if (!type.ContainsGenericParameters && b != null && b.IsGenericType && b.GetGenericTypeDefinition() == typeof(Singleton<>))
            {
                b.GetField("instance").SetValue(null, null);
            }
        }
        StandIn.DataFolder = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        URLMap.Clear();
        Server = StubServer.Server.Start(new StubServer.ServerOptions { Verbose = false });
        AppConfig.USE_CUSTOM = true;
        AppConfig.HTTP_SERVER_URL = Server.HttpUrl;
        AppConfig.GameIp = AppConfig.NewGameIp = AppConfig.Game2Ip = "127.0.0.1";
        AppConfig.GamePort = Server.GamePort;
        AppConfig.NewGamePort = Server.NewGamePort;
        AppConfig.Game2Port = Server.KcpPort;
    }

    /// <summary>Runs frames in real time until done() holds; fails after the given seconds.</summary>
    public void RunUntil(Func<bool> done, double seconds = 10)
    {
        var clock = Stopwatch.StartNew();
        while (!done())
        {
            Assert.True(clock.Elapsed.TotalSeconds < seconds, "timed out waiting for the app");
            StandIn.RunFrame(1f / 60f);
            Thread.Sleep(2);
        }
    }

    public void Dispose()
    {
        StandIn.Reset();
        Server.Dispose();
    }
}
