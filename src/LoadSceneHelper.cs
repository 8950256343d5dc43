/*
 * Switches scenes behind a loading page: LoadScene starts an async load with activation held back,
 * then Update reports a progress value each frame and advances it until 1, where the scene
 * activates and the callback runs. With isLoadFile, the final step also waits for the config
 * cache, and isAddNet holds activation until ChangeNetState clears it. The string Load overload
 * loads without the progress page.
 */
using System;
using System.Collections;
using UnityEngine;
using XLua;
using UnityEngine.SceneManagement;

public class LoadSceneHelper : MonoSingleton<LoadSceneHelper>
{
    private bool isLoading = false;
    private bool isLoadFile = false;
    private bool isAddNet = false;//在大厅中需要等网络监测开启关闭
    private float process = 0f;
    private float delayHideLoad = 0f;
    private Action callBack = null;
    AsyncOperation async = null;

    void Update()
    {
        if (isLoading)
        {
            MsgMgr.SendMessage(UIEventID.Load_Process, process);
            if (isLoadFile)
            {
                LoadFile();
            }
            else
            {
                LoadScene();
            }
        }
    }

    void LoadFile()
    {
        process += Time.deltaTime;

        if (!(MonoSingleton<GameCache>.Instance.IsFinshLoadConfig()))
        {
            return;
        }
        LoadScene();
    }

    void LoadScene()
    {
        // Below 0.8 the shown value only follows the load upward; past it, frame time fills the
        // rest, e.g. from 0.8 at 60 fps it takes about 12 frames to reach 1.
        if (async.progress < 0.8f)
        {
            if (process < async.progress)
            {
                process = async.progress;
            }
        }
        else
        {
            process += Time.deltaTime;
        }

        if (process >= 1)
        {
            process = 1;

            // While isAddNet stays set, process sits at 1 and this block is retried every frame.
            if (!isAddNet)
            {
                this.Delay(delayHideLoad, null);
                async.allowSceneActivation = true;
                // Must run before ResetData, which nulls callBack.
                callBack.InvokeGracefully();
                ResetData();
            }
        }
    }

    /// <summary>
    /// 异步加载Loading场景
    /// </summary>
    public void LoadScene(SceneName sceneName, Action callBack = null, bool isLoadFile = false, float delayHideLoad = 0f, bool isAddNet = false)
    {
        UIAdapter.JumpToPage("UI_LoadingPanel");
        ResetData();
        this.isLoadFile = isLoadFile;
        this.callBack = callBack;
        this.isAddNet = isAddNet;
        this.delayHideLoad = delayHideLoad;
        isLoading = true;

        // StartCoroutine runs Load to its first yield at once, so async is set before Update reads
        // it.
        StartCoroutine(Load(sceneName));
    }

    public void ChangeNetState()
    {
        isAddNet = false;
    }

    /// <summary>
    /// 加载Scene
    /// </summary>
    private IEnumerator Load(SceneName sceneName)
    {
        async = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(sceneName.ToString());
        // Holding activation keeps the current scene until process reaches 1.
        async.allowSceneActivation = false;

        yield return async;
    }

    /// <summary>
    /// 数据重置
    /// </summary>
    void ResetData()
    {
        callBack = null;
        isLoading = false;
        delayHideLoad = 0;
        process = 0;
    }

    public void Load(SceneName sceneName, Action action = null)
    {
        StartCoroutine(Load(sceneName.ToString(), action));
    }

    /// <summary>
    /// 加载Scene
    /// </summary>
    public IEnumerator Load(string sceneName, Action action = null)
    {
        var asyncOperation = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(sceneName);

        yield return asyncOperation;
        yield return new WaitUntil(() => asyncOperation.isDone);
        // The action runs one second after the load is done.
        yield return new WaitForSeconds(1);
        action.InvokeGracefully();
    }
}
