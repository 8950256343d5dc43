/*
 * Subscribes to Unity's log stream while the component exists and shows an on-screen tip for every
 * error, exception or assert message; other log types are ignored.
 */
using UnityEngine;

public class ExceptionHandler : MonoBehaviour
{
    public bool IsHandler = true;
    public bool IsQuitWhenException = false; //遇到异常时退出程序
    private void Awake()
    {

        Application.logMessageReceived += Handler;
    }
    private void OnDestroy()
    {
        // Unsubscribing here stops the static event from calling into a destroyed component.
        Application.logMessageReceived -= Handler;
    }

    private void Handler(string logString, string stackTrace, LogType type)
    {
        switch (type)
        {
            case LogType.Error:
            case LogType.Exception:
            case LogType.Assert:
                MessageBoxExtension.ShowTip("错误捕捉：" + logString, 30, 3);
                break;
        }
    }
}
