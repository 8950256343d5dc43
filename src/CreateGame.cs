/*
 * Runs the startup sequence. If the privacy policy has not been agreed it shows the privacy panel
 * and waits for agreement; otherwise it continues at once. It then shows the loading panel,
 * requests the start config, starts the game scene loading in the background and schedules a
 * delayed step. The load coroutine, the config response and the delayed step all call
 * showNextPannel, which acts only when both hasHttpResponse and hasLoadedScene are set. It then
 * picks the login or gender page, releases scene activation, and sets hasDestoryUI so later calls
 * do nothing.
 */
using System;
using System.Collections;
using System.IO;
using LitJson;
using UnityEngine;
using UnityEngine.SceneManagement;

public class CreateGame : MonoBehaviour
{
    public static int DELAY_TIME = 1;
    /// <summary>
    /// Static, so it keeps its value when this component is created again; the loading sequence
    /// runs once per application run.
    /// </summary>
    private static bool IsFirstRun = true;//应用首次执行时能否执行该方法
    private bool hasLoadedScene = false;
    private bool hasHttpResponse = false;
    private bool hasDestoryUI = false;

    private void Start()
    {
        if (!ConstData.IsAgressPolicy())
        {
            UI_CommentUserPrivacyPanel privacyPanel = UIAdapter.JumpToPage("UI_CommentUserPrivacyPanel", true, null, false, true) as UI_CommentUserPrivacyPanel;
            // LoadGameScenes runs only after the user agrees in the privacy panel.
            privacyPanel.DidAgressCallback = this.LoadGameScenes;
        }
        else
        {
            this.LoadGameScenes();
        }
    }
    private void LoadGameScenes()
    {
        if (IsFirstRun)
        {
            // Existing pages are disposed before the loading panel is opened, so the loading panel
            // starts from a clean page stack.
            UIAdapter.Dispose();

            GameCache gameCache = MonoSingleton<GameCache>.Instance;
            UIAdapter.JumpToPage("UI_LoadingPanel", false, null, false, true);

            Debug.Log("CreateGame: start");
            // The delayed step and the request below run alongside the scene load; whichever sets
            // the last missing flag lets showNextPannel go on.
            delayToShowNextPannel();
            Singleton<UserModelCtrl>.Instance.StartConfig(OnResponse);
            StartCoroutine(Load(SceneName.Game));

            IsFirstRun = false;
        }
    }

    private AsyncOperation async;
    private System.Collections.IEnumerator Load(SceneName sceneName)
    {
        //asyn异步处理
        async = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(sceneName.ToString());
        // With activation held back, Unity keeps the operation short of done, so the lines after
        // the yields run only once showNextPannel sets allowSceneActivation to true.
        async.allowSceneActivation = false;
        yield return async;
        yield return new WaitUntil(() => async.isDone);
        hasLoadedScene = true;//加载状态
        // showNextPannel checks hasDestoryUI first, so this later call cannot show a page a second
        // time.
        showNextPannel();
    }

    /// <summary>
    /// After DELAY_TIME seconds, loads any start config cached on disk into the user model, then
    /// sets both flags itself. The next page therefore appears even if the response or the scene
    /// load has not finished.
    /// </summary>
    private void delayToShowNextPannel()
    {

        //加载屏延时1秒
        this.Delay(DELAY_TIME, () =>
        {
            // 也许是启动异常导致的，加个多点防御吧
            if (File.Exists(URLMap.StartCfgUrl))
            {
                try
                {
                    string jsonData = File.ReadAllText(URLMap.StartCfgUrl);
                    // A config read from disk replaces selfInfo whether or not the network
                    // response has already arrived.
                    Singleton<BaseModel>.Instance.selfInfo = JsonMapper.ToObject<StartConfigModel>(jsonData);
                }
                catch (Exception)
                {
                    // an unreadable cached config is left as is; the flags below are still set
                }
            }

            // These flags are set even when the file is missing or fails to parse.
            hasLoadedScene = true;
            hasHttpResponse = true;
            showNextPannel();
        });
    }

    /// <summary>
    /// The code is not checked, so a failed response also counts as a response.
    /// </summary>
    private void OnResponse(int code)
    {
        Debug.Log("CreateGame: hasHttpResponse = " + hasHttpResponse);
        hasHttpResponse = true;
        showNextPannel();
    }

    private void showNextPannel()
    {
        if (hasDestoryUI)
        {
            return;
        }

        // Both flags are needed; a call made with only one flag set does nothing and waits for the
        // other caller.
        if (hasHttpResponse && hasLoadedScene)
        {
            // An initialised user who is not blacklisted goes through login; everyone else lands
            // on the login panel.
            if (Singleton<UserModelCtrl>.Instance.IsInitUser && !Singleton<UserModelCtrl>.Instance.IsBlack())
            {
                Singleton<UserModelCtrl>.Instance.LoginSuccess((success) => {
                    // Only the exact string "false" sends the user to gender selection; any other
                    // value goes to the default page.
                    if ("false".Equals(success))
                    {
                        MessageBoxExtension.HideWaiting(this);
                        UIAdapter.JumpToPage("UI_GenderPanel", true, null, false, false);
                    }
                    else
                    {
                        Singleton<UserModelCtrl>.Instance.DefaultJumpPage();
                    }
                    // Activation is released only inside the login callback, after the target page
                    // is chosen.
                    async.allowSceneActivation = true;
                });
            }
            else
            {
                MsgMgr.SendMessage(UIEventID.ReceiveReviewStatus);

                UIAdapter.JumpToPage("UI_LoginPanel", true, null, false, true);
                async.allowSceneActivation = true;

                if (Singleton<UserModelCtrl>.Instance.IsBlack())
                {
                    // For a blacklisted user, the common dialog opens on top of the login panel.
                    UIAdapter.JumpToPage("UI_AppCommonDialog", false, null, false, true);
                }
            }
            // Set right after a page is chosen, so any later call returns at the guard above.
            hasDestoryUI = true;

            //检查是否拥有写入权限，如次操作是为解决由于用户主动点击“不再询问”按钮造成无响应问题
            //当前检测只针对是否有写入权限，如需检测其他权限可自行研究调用
            if (UnityCallOtherPlatform.hasWritePermission() == false)
            {
                UnityCallOtherPlatform.requestWritePermission();
            }
        }
    }

}
