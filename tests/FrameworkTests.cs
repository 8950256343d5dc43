/*
 * Exercises the app's framework pieces the way the game classes use them. These are the MsgMgr
 * event bus fed by JungleModel callbacks, plain and MonoBehaviour singletons, frame-timed delays,
 * actions handed to the main thread, GameCache config loading, the effect ObjectPool, and the
 * transform and string extension helpers. Tests that build scene objects call StandIn.Reset at the
 * start and at the end.
 */
using System.Collections.Generic;
using System.IO;
using Game.Beast;
using UnityEngine;
using Xunit;

/// <summary>The app's own framework (src/Framework) as the app's classes use it.</summary>
public class FrameworkTests
{
    [Fact]
    public void GameModelMessagesReachListenersThroughMsgMgrUntilRemoved()
    {
        // Both listeners add to one list, so the order of the entries shows the order in which the
        // callbacks were delivered.
        var received = new List<EventMessage>();
        MsgMgr.EventListenerDelegate onDraw = msg => received.Add(msg);
        MsgMgr.EventListenerDelegate onReady = msg => received.Add(msg);
        MsgMgr.AddListener(UIEventID.JungleGameDraw, onDraw);
        MsgMgr.AddListener(UIEventID.GAME_READY, onReady);

        // GAME_DRAW arrives as JungleGameDraw with one empty-string parameter, while GAME_READY
        // keeps its own id and carries no parameters, as the asserts below check.
        Singleton<JungleModel>.Instance.CallbackHandle("GAME_DRAW", "{}");
        Singleton<JungleModel>.Instance.CallbackHandle("GAME_READY", "{}");

        MsgMgr.RemoveListener(UIEventID.JungleGameDraw, onDraw);
        MsgMgr.RemoveListener(UIEventID.GAME_READY, onReady);
        // Sent after both listeners are removed; the count of 2 below shows that it reached
        // nobody.
        Singleton<JungleModel>.Instance.CallbackHandle("GAME_DRAW", "{}");

        Assert.Equal(2, received.Count);
        Assert.Equal((int)UIEventID.JungleGameDraw, received[0].Type);
        Assert.Equal(new object[] { "" }, received[0].Params);
        Assert.Equal((int)UIEventID.GAME_READY, received[1].Type);
        Assert.Empty(received[1].Params);
    }

    [Fact]
    public void SingletonIsMadeThroughThePrivateConstructorAndRemadeOnceCleared()
    {
        // Instance builds the object on its first read and keeps it in the static instance field,
        // so the second read returns the same object.
        LoadSystemFile first = Singleton<LoadSystemFile>.Instance;
        Assert.Same(first, Singleton<LoadSystemFile>.Instance);

        // Clearing the field makes the next Instance read construct a fresh object.
        Singleton<LoadSystemFile>.instance = null;

        Assert.NotSame(first, Singleton<LoadSystemFile>.Instance);
    }

    [Fact]
    public void MonoSingletonDelayAndMainThreadActionsRunInFrames()
    {
        StandIn.Reset();
        // A new folder for each run keeps files from one run out of the next.
        StandIn.DataFolder = Path.Combine(Path.GetTempPath(), "game-tests", System.Guid.NewGuid().ToString("N"));
        new GameObject("InitObj").AddComponent<MonoThreadAction>();
        // The first Instance read creates a GameObject named after the type, and later reads
        // return that same component.
        LoadSceneHelper helper = MonoSingleton<LoadSceneHelper>.Instance;
        Assert.Equal("LoadSceneHelper", helper.gameObject.name);
        Assert.Same(helper, MonoSingleton<LoadSceneHelper>.Instance);

        int delayed = 0;
        string fromThread = null;
        // The delay adds up frame time. After one 0.1 s frame only 0.1 of the 0.25 has passed, so
        // nothing has run. After five frames 0.5 has passed and the action has run exactly once,
        // so it does not repeat.
        helper.Delay(0.25f, () => delayed++);
        var thread = new System.Threading.Thread(() => MonoThreadAction.Run(s => fromThread = s, "done"));
        thread.Start();
        // Join makes sure the action is queued before the frame below runs it.
        thread.Join();
        StandIn.RunFrame(0.1f);
        Assert.Equal("done", fromThread);
        Assert.Equal(0, delayed);
        for (int i = 0; i < 4; i++)
        {
            StandIn.RunFrame(0.1f);
        }
        Assert.Equal(1, delayed);
        StandIn.Reset();
    }

    [Fact]
    public void GameCacheReadsADownloadedConfigTable()
    {
        StandIn.Reset();
        string dir = Path.Combine(Path.GetTempPath(), "game-tests", System.Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        // The single row holds a float, a comma-separated string that must stay text, and a Note
        // column; loading must still give entry 1.
        File.WriteAllText(Path.Combine(dir, "SnowballFightConfig.json"), "[{\"id\":1,\"PlayerMoveSpeed\":3.5,\"CameraStartPos\":\"0,1,2\",\"Note\":\"x\"}]");
        GameCache cache = MonoSingleton<GameCache>.Instance;

        cache.DynamicLoadingData(new List<ConfigInfo> { new ConfigInfo(dir + "/", "SnowballFightConfig", cache.SnowballFightDataDic, typeof(SnowballFightConfig)) });
        // Loading finishes in the background, and 500 polls of 10 ms allow about 5 seconds before
        // the assert below fails.
        for (int i = 0; i < 500 && !cache.IsFinshLoadConfig(); i++)
        {
            System.Threading.Thread.Sleep(10);
        }

        Assert.True(cache.IsFinshLoadConfig());
        Assert.Equal(3.5f, cache.SnowballFightDataDic[1].PlayerMoveSpeed);
        Assert.Equal("0,1,2", cache.SnowballFightDataDic[1].CameraStartPos);
        StandIn.Reset();
    }

    [Fact]
    public void EffectPoolHandsOutAndTakesBackObjects()
    {
        StandIn.Reset();
        var root = new GameObject("PropRoot").transform;
        // The pool is a shared singleton, so it is cleaned first to drop objects left by earlier
        // tests.
        Singleton<ObjectPool>.Instance.Clean();
        // Only one object is made up front. The second Pop below shows that the pool makes another
        // on demand, and both count as shown.
        Singleton<ObjectPool>.Instance.Init(PoolObjectType.Fx_Coin_Ground, new GameObject("coin"), root, 1);

        GameObject a = Singleton<ObjectPool>.Instance.Pop(PoolObjectType.Fx_Coin_Ground);
        GameObject b = Singleton<ObjectPool>.Instance.Pop(PoolObjectType.Fx_Coin_Ground);
        Assert.NotSame(a, b);
        Assert.Equal(2, Singleton<ObjectPool>.Instance.GetTypeAllShowObject(PoolObjectType.Fx_Coin_Ground).Count);

        // Push hides the object, and the next Pop hands back that same object.
        Singleton<ObjectPool>.Instance.Push(PoolObjectType.Fx_Coin_Ground, a);
        Assert.False(a.activeSelf);
        Assert.Same(a, Singleton<ObjectPool>.Instance.Pop(PoolObjectType.Fx_Coin_Ground));
        Singleton<ObjectPool>.Instance.Clean();
        StandIn.Reset();
    }

    [Fact]
    public void ChainedHelpersSetWhatTheirNamesSay()
    {
        StandIn.Reset();
        var parent = new GameObject("parent").transform;
        var child = new GameObject("Bip001 Head").transform;
        child.SetParent(parent, false);
        // Each helper returns the transform, which lets the calls chain.
        parent.LocalScale(new Vector3(2, 2, 2)).LocalPosition(new Vector3(1, 0, 0)).Show();

        Assert.Same(child, parent.SeekTrans("Bip001 Head"));
        // The child's world scale includes the parent's scale of 2.
        Assert.Equal(new Vector3(2, 2, 2), child.GetWorldScale());
        child.Hide();
        Assert.False(child.gameObject.activeSelf);

        Assert.Equal(42, "42".ToInt());
        // A string that does not parse gives the supplied default, here -1.
        Assert.Equal(-1, "x".ToInt(-1));
        Assert.Equal(12345678901L, "12345678901".ToInt64());
        Assert.True("a".IsNotNullAndEmpty());
        Assert.True(((string)null).IsNullOrEmpty());
        Assert.Equal("Hi Bob, [N]", "Hi [N], [N]".ReplaceFirst("[N]", "Bob"));
        // Read as RRGGBBAA: FF gives red 1, and hex 80, which is 128, gives alpha 128/255.
        Color c = "FF000080".HexToColor();
        Assert.Equal(1f, c.r);
        Assert.Equal(128f / 255f, c.a, 3);
        StandIn.Reset();
    }
}
