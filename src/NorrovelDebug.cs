/*
 * Writes each message to the Unity console wrapped in a rich-text color tag, then forwards the
 * same untagged text to the native side through NativeLog. ErrorRed logs at error level,
 * WarningRed at warning level, and all other methods at info level.
 */
using UnityEngine;

public static class NorrovelDebug
{
    public static void InfoGreen(string str) {
        // The color tag is only for the Unity console; NativeLog gets the plain string, so native
        // output carries no markup.
        Debug.Log("<color=#008000ff>" + str + "</color>");

        NativeLog(str);
    }

    public static void InfoBlue(string str) {
        Debug.Log("<color=#0000ffff>" + str + "</color>");

        NativeLog(str);
    }

    public static void InfoGrey(string str) {
        Debug.Log("<color=#808080ff>" + str + "</color>");

        NativeLog(str);
    }

    public static void InfoPurple(string str) {
        Debug.Log("<color=#800080ff>" + str + "</color>");

        NativeLog(str);
    }

    public static void InfoLightblue(string str) {
        Debug.Log("<color=#add8e6ff>" + str + "</color>");

        NativeLog(str);
    }

    public static void InfoOlive(string str) {
        Debug.Log("<color=#808000ff>" + str + "</color>");

        NativeLog(str);
    }

    public static void InfoNavy(string str) {
        Debug.Log("<color=#000080ff>" + str + "</color>");

        NativeLog(str);
    }

    public static void InfoWhite(string str) {
        Debug.Log("<color=#ffffffff>" + str + "</color>");

        NativeLog(str);
    }

    public static void InfoRed(string str) {
        Debug.Log("<color=#ff0000ff>" + str + "</color>");

        NativeLog(str);
    }

    public static void ErrorRed(string str) {
        Debug.LogError("<color=#ff0000ff>" + str + "</color>");

        NativeLog(str);
    }
    public static void WarningRed(string str)
    {
        // This method uses a yellow tag, not red.
        Debug.LogWarning("<color=#ffff00ff>" + str + "</color>");

        NativeLog(str);
    }

    private static void NativeLog(string str) {
        // Every public method ends here, passing the message and a fixed "yoyo" argument.
        UnityCallOtherPlatform.NativeLog(str, "yoyo");
    }
}
