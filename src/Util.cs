/*
 * Static helpers for a Unity client: MD5 hashing of strings and files, weighted and crypto-seeded
 * random picks, Vector3 text conversion, world-to-UI mapping, compact number display,
 * pointer-over-UI tests, keyboard height, readable texture copies, width-aware string trimming,
 * view-angle checks, millisecond timestamps and chat-style time labels. The methods share no
 * mutable state; the only static field is a read-only table of weekday names. A few methods build
 * on one another: GetRandomIndex and GetRandomMaxRepetitionValue draw from GetRandom,
 * StrToVector3List parses each part with StrToVector3, and FormatTimestamp goes through
 * ConvertIntDateTime, FormatDateTime and GetAmOrPm.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine.Video;

public static class Util
{
    #region 加密

    /// <summary>
    /// Returns the lowercase hex of the MD5 of the UTF-8 bytes; empty or null input gives an empty
    /// string instead of a hash.
    /// </summary>
    public static string md5(string source)
    {
        if (string.IsNullOrEmpty(source))
        {
            return string.Empty;
        }
        MD5CryptoServiceProvider md5Hasher = new MD5CryptoServiceProvider();
        byte[] data = md5Hasher.ComputeHash(Encoding.UTF8.GetBytes(source), 0, Encoding.UTF8.GetByteCount(source));
        md5Hasher.Clear();
        string md5Str = "";
        for (int i = 0; i < data.Length; i++)
        {
            // Each byte becomes two hex digits, so the 16-byte digest yields 32 characters, e.g.
            // byte 0x0a becomes "0a".
            md5Str = md5Str + Convert.ToString(data[i], 16).PadLeft(2, '0');
        }
        md5Str = md5Str.PadLeft(32, '0');
        return md5Str;
    }

    // 读取文件并返回MD5值
    public static string md5file(string file)
    {
        // Any failure, such as a missing file, is rethrown as a plain Exception that carries only
        // the original message.
        try
        {
            FileStream fs = new FileStream(file, FileMode.Open);
            System.Security.Cryptography.MD5 md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
            byte[] retVal = md5.ComputeHash(fs);
            fs.Close();

            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < retVal.Length; i++)
            {
                sb.Append(retVal[i].ToString("x2"));
            }
            return sb.ToString();
        }
        catch (Exception ex)
        {
            throw new Exception("md5file() fail, error:" + ex.Message);
        }
    }

    #endregion

    #region 随机数相关

    /// <summary>
    /// Half-open range [min, max) that one weight covers on the roll line.
    /// </summary>
    private struct MinAndMax
    {
        public int min;
        public int max;

        public MinAndMax(int min, int max)
        {
            this.min = min;
            this.max = max;
        }
    }

    /// <summary>
    /// Returns a slot index chosen with odds set by its weight. Each slot i gets the range [sum of
    /// earlier weights, that sum plus its own weight). With no weights at all, reading the last
    /// range throws.
    /// </summary>
    public static int GetRandomIndex(params int[] muls)
    {
        int index;
        List<MinAndMax> minAndMaxList = new List<MinAndMax>(muls.Length);
        for (int i = 0; i < muls.Length; i++)
        {
            int start = 0;
            int end = 0;
            for (int j = 0; j < i; j++)
            {
                start += muls[j];
            }

            end = start + muls[i];
            minAndMaxList.Add(new MinAndMax(start, end));
        }

        // Picks a roll in 0..total-1, since GetRandom's upper bound is exclusive. With weights 2,3
        // the ranges are [0,2) and [2,5), and a roll of 0 or 1 gives index 0 while 2, 3 or 4 gives
        // index 1.
        index = GetRandom(0, minAndMaxList[minAndMaxList.Count - 1].max);
        foreach (MinAndMax item in minAndMaxList)
        {
            if (index >= item.min && index < item.max)
            {
                return minAndMaxList.IndexOf(item);
            }
        }

        // Reached when every weight is zero: GetRandom(0, 0) returns 0, and no range [0,0) can
        // contain it.
        return -1;
    }

    /// <summary>
    /// The end bound is exclusive. Each call seeds a fresh System.Random from four bytes of
    /// RNGCryptoServiceProvider, so calls made close together do not repeat the same time-based
    /// seed.
    /// </summary>
    public static int GetRandom(int start, int end)
    {
        byte[] buffer = new byte[4];
        new RNGCryptoServiceProvider().GetBytes(buffer);
        return new System.Random(BitConverter.ToInt32(buffer, 0)).Next(start, end);
    }

    /// <summary>
    /// Returns a random element; a null or empty list yields 0, which cannot be told apart from a
    /// real element equal to 0.
    /// </summary>
    public static int GetRandomInList(List<int> list)
    {
        int index;
        if (list == null || list.Count == 0)
        {
            return 0;
        }

        index = UnityEngine.Random.Range(0, list.Count);
        if (index >= list.Count)
        {
            return list[0];
        }
        return list[index];
    }
    
    /// <summary>
    /// 根据集合 返回 随机从集合里 index
    /// </summary>
    public static int GetRandomIndex(List<int> list)
    {
        // The integer Range excludes the upper bound, so the result is a valid index; an empty
        // list gives 0, which is not a valid index.
        return UnityEngine.Random.Range( 0 , list.Count );
    }

    /// <summary> [num:产生随机数的次数,值的开始编号,值的结束编号].
    /// 返回随机数最大重复次数的值执行num次随机，值的结束边界会根据情况减小，(start end)
    /// </summary>
    public static int GetRandomMaxRepetitionValue(int num, int start, int end)
    {
        // Counts how often each value was rolled over num draws from [start, end).
        Dictionary<int, int> dic = new Dictionary<int, int>();
        for (int i = 0; i < num; i++)
        {
            int value = GetRandom(start, end);
            if (dic.ContainsKey(value))
                dic[value]++;
            else
                dic.Add(value, 1);

        }
        int maxNum = 0;
        bool hasFirst = false;
        // Keeps the key with the highest count; on a tie the key met first in enumeration stays.
        // With num 0 the dictionary is empty and 0 is returned.
        foreach (int i in dic.Keys)
        {
            if (!hasFirst)
            {
                hasFirst = true;
                maxNum = i;
                continue;
            }
            if (dic[i] > dic[maxNum])
                maxNum = i;
        }
        return maxNum;
    }

    #endregion

    #region Vector3相关

    /// <summary>
    /// Expects "x,y,z", e.g. "1,2.5,3" gives (1, 2.5, 3); float.Parse follows the current culture,
    /// and fewer than three parts throws.
    /// </summary>
    public static Vector3 StrToVector3(this string str)
    {
        string[] arr = str.Split(',');
        return new Vector3(float.Parse(arr[0]), float.Parse(arr[1]), float.Parse(arr[2]));
    }

    /// <summary>
    /// Strips the parentheses from Vector3.ToString output, so "(1.0, 2.0, 3.0)" becomes "1.0, 2.0,
    /// 3.0", which StrToVector3 can read back because float.Parse accepts the surrounding spaces.
    /// </summary>
    public static string Vector3ToStr(string src)
    {
        src = src.Replace("(", "");
        src = src.Replace(")", "");
        return src;
    }

    public static List<float> Vector3ToList(this Vector3 v3)
    {
        return new List<float>() { v3.x, v3.y, v3.z, };
    }

    public static List<Vector3> StrToVector3List(string str)
    {
        List<Vector3> v3s = new List<Vector3>();
        // Vectors are separated by '|', e.g. "1,2,3|4,5,6" gives two vectors.
        string[] arr = str.Split('|');
        for (int i = 0; i < arr.Length; i++)
        {
            v3s.Add(StrToVector3(arr[i]));
        }
        return v3s;
    }
    public static Vector3 ListToVector3(this List<float> list)
    {
        return new Vector3(list[0], list[1], list[2]);
    }

    #endregion

    #region World和UI相关

    /// <summary>
    /// Projects through Camera.main to screen space, then back out through the canvas's own camera;
    /// z is taken from the canvas's anchored position instead of the projection.
    /// </summary>
    public static Vector3 WorldToUIPoint(Canvas canvas, Vector3 position)
    {
        Vector3 pos = Camera.main.WorldToScreenPoint(position);
        pos = canvas.worldCamera.ScreenToWorldPoint(pos);
        return new Vector3( pos.x, pos.y, ( canvas.GetComponent<RectTransform>()).anchoredPosition3D.z );
    }

    public static float UIVerticalDistanceByWorld(Vector3 position1, Vector3 position2)
    {
        float disY;
        // Both world points are passed through AppUtils.InverseRectTransformPoint against the root
        // canvas rect, and only their y difference is returned; it is positive when the first
        // point is higher.
        Vector3 newPos1 = (Vector3)AppUtils.InverseRectTransformPoint(position1, (UIAdapter.RootCanvas).rectTransform());
        Vector3 newPos2 = (Vector3)AppUtils.InverseRectTransformPoint(position2, (UIAdapter.RootCanvas).rectTransform());
        disY = newPos1.y - newPos2.y;
        return disY;
    }

    #endregion

    #region 显示相关

    public static string UnitConversionUp(double number)
    {
        var quanlity = 0;
        double value = number;

        // Each pass divides by 1000 and moves up one suffix while the value exceeds 1000.
        // 1,500,000 becomes 1500 with "k", then 1.5 with "m", giving "1.5m". Exactly 1000 stays
        // "1000" because the test is strict.
        for (var i = 0; i < 20; i++)
        {
            if (value > 1000)
            {
                quanlity++;
                // Rounds to two decimals at every step, so the shown value never has more than two
                // decimal places.
                value = Math.Round((double)(value / 1000), 2);
            }
        }
        string[] unitList = new[] { "", "k", "m", "b", "t", "aa", "ab", "ac", "ad", "ae", "af", "ag", "ah", "AA", "AB", "AC", "AD", "AE", "AF", "AG", "AH" };
        var list = value.ToString().Split('.');
        if (list.Length > 1)
        {
            // Forces two decimals only when a fractional part already has two digits; 2.5 stays
            // "2.5".
            if (list[1].Length >= 2)
            {
                return value.ToString("0.00") + unitList[quanlity];
            }
            return value.ToString() + unitList[quanlity];
        }
        return value.ToString() + unitList[quanlity];
    }

    #endregion

    #region 清理内存 

    public static void ClearMemory()
    {
        // Collects managed garbage first, then asks Unity to unload assets that nothing references
        // any more.
        GC.Collect(); Resources.UnloadUnusedAssets();
    }

    public static bool NewAvailable
    {
        // True when any connection is reported, carrier or local network.
        get { return Application.internetReachability != NetworkReachability.NotReachable; }
    }

    /// <summary>
    /// 是否是无线
    /// </summary>
    public static bool IsWifi
    {
        get { return Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork; }
    }

    #endregion

    #region 点击

    public static bool IsOnClickUI()
    {
        bool isOnUI = false;

        // On mobile only the first touch is tested, by its fingerId; with no touches the result is
        // false. Elsewhere the mouse pointer is tested. Both branches need an EventSystem in the
        // scene.
        if (Application.isMobilePlatform)
        {
            if (Input.touchCount > 0)
            {
                if (UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId))//isPointerOverGameObject
                {
                    isOnUI = true;
                }
            }
        }
        else
        {
            if (UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject())
            {
                isOnUI = true;
            }
        }

        return isOnUI;
    }

    public static bool IsOnClickObject(Transform target)
    {
        // Casts the mouse into world space at the target's screen depth and tests it against the
        // collider's axis-aligned bounds, not its true shape. The target must have a Collider.
        Vector3 posSave = Camera.main.WorldToScreenPoint(target.position);
        Vector3 worldPos = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, posSave.z));
        if (target.GetComponent<Collider>().bounds.Contains(worldPos))
        {
            return true;
        }
        return false;
    }

    #endregion

    #region 获取欧拉角

    public static Vector3 GetLocalEulerAngles(Transform targetTra)
    {
        object rotationOrder;
        var t = targetTra.GetType();
        // Reads a non-public Transform property and method by reflection; if the engine lacks
        // either member, the lookup returns null and the call throws.
        rotationOrder = t.GetProperty("rotationOrder", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(targetTra, null);
        return (Vector3)t.GetMethod("GetLocalEulerAngles", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(targetTra, new[] { rotationOrder });
    }

    #endregion

    #region 键盘高度


    public static float KeyBoardHeight()
    {
        float height;
        // Builds a reference height: 1334 below a 1920-pixel screen height, otherwise scaled, e.g.
        // 2340 gives 2340*1334/1920 ≈ 1625.8.
        if (Screen.currentResolution.height < 1920)
        {
            height = 1334;
        }
        else
        {
            height = (Screen.currentResolution.height * 1334) / 1920f;
        }

        if (Application.platform == RuntimePlatform.Android)
        {
            Debug.Log("AndroidGetKeyboardHeight=" + height + "Screen.height =" + Screen.height);
            // Maps the native keyboard height in pixels into the reference height. Platforms other
            // than Android and iOS get a fixed 300.
            return (AndroidGetKeyboardHeight() * height) / Screen.height;
        }
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            return (IOSGetKeyboardHeight() * height) / Screen.height;
        }
        return 300;
    }

    private static int AndroidGetKeyboardHeight()
    {
        using (var unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            var view = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity").Get<AndroidJavaObject>("mUnityPlayer").Call<AndroidJavaObject>("getView");
            using (var rect = new AndroidJavaObject("android.graphics.Rect"))
            {
                view.Call("getWindowVisibleDisplayFrame", rect);
                // The keyboard height is taken as the part of the screen outside the visible
                // window frame.
                return Screen.height - rect.Call<int>("height");
            }
        }
    }

    private static float IOSGetKeyboardHeight()
    {
        return TouchScreenKeyboard.area.height;
    }

    #endregion

    #region 截图

    public static Texture2D DuplicateTexture(Texture2D source)
    {
        // Copies a texture that may not be readable: blit to a temporary ARGB32 render texture,
        // then read the pixels back into a new Texture2D.
        RenderTexture renderTex = RenderTexture.GetTemporary(
                    source.width,
                    source.height,
                    0,
                    RenderTextureFormat.ARGB32,
                    RenderTextureReadWrite.Linear);

        Graphics.Blit(source, renderTex);
        RenderTexture previous = RenderTexture.active;
        // ReadPixels reads from the active render texture, so it must be set here. The previous
        // one is restored before the temporary is released.
        RenderTexture.active = renderTex;
        Texture2D readableText = new Texture2D(source.width, source.height);
        readableText.ReadPixels(new Rect(0, 0, renderTex.width, renderTex.height), 0, 0);
        readableText.Apply();
        RenderTexture.active = previous;
        RenderTexture.ReleaseTemporary(renderTex);
        return readableText;
    }

    #endregion

    #region UGUI ScrollView滚动到顶部

    public static void UpdateScrollView(RectTransform scrollContent)
    {
        UnityEngine.UI.LayoutRebuilder.ForceRebuildLayoutImmediate(scrollContent);
        Canvas.ForceUpdateCanvases();
    }

    public static void UpdaeScrollViewPosation(MonoBehaviour self, RectTransform scrollContent, ScrollRect scrollView, float pos)
    {
        // The caller supplies the MonoBehaviour, because a static class cannot run a coroutine
        // itself.
        self.StartCoroutine(SetScrollViewPos(scrollContent, scrollView, pos));
    }

    private static IEnumerator SetScrollViewPos(RectTransform scrollContent, ScrollRect scrollView, float pos)
    {
        // Waits one frame so that content added this frame is laid out before the rebuild and the
        // scroll. A pos of 1 shows the top and 0 the bottom.
        yield return null;
        Util.UpdateScrollView(scrollContent);
        scrollView.verticalNormalizedPosition = pos;
    }

    #endregion

    #region 截取指定长度的字符串

    public static string CutOutString(string sourceStr, int pos )
    {
        string result = "";
        // Keeps the first pos characters; a negative pos gives an empty string.
        int n = sourceStr.Length > pos ? pos : sourceStr.Length;
        for (int i = 0; i < n; i++)
        {
            result += sourceStr[i];
        }
        return result;
    }

    /// <summary>
    /// 获取字符串长度
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    public static int getStringCount(string str)
    {
        if (str == null) return 0;

        int count = 0;

        for (int i = 0; i < str.Length; i++)
        {
            // Characters above code 255, such as CJK, count as width 2 and all others as 1, so
            // "ab中" measures 4.
            if (str[i] > 255)
            {
                count += 2;
            }
            else
            {
                count += 1;
            }
        }
        return count;

    }

    /// <summary>
    /// 按照unicode编码方式裁剪字符串
    /// </summary>
    /// <param name="str"></param>
    /// <param name="len"></param>
    /// <returns></returns>
    public static string SubUnistr(this string str, int len = 8)
    {
        if (str == null) return "";
        int length = 0;
        string result = "";
        for (int i = 0; i < str.Length; i++)
        {
            if (str[i] > 255)
            {
                length += 2;
            }
            else
            {
                length += 1;
            }

            // Stops before the character that would go past len: "ab中文" with len 4 gives "ab中",
            // because 文 would bring the width to 6.
            if (length > len)
            {
                return result;
            }
            result += str[i];
        }
        return result;
    }

    public static bool IsGreaterMaxLength(this string str, int len)
    {
        if (str == null) return false;
        int length = 0;
        for (int i = 0; i < str.Length; i++)
        {
            if (str[i] > 255)
            {
                length += 2;
            }
            else
            {
                length += 1;
            }

            // Returns as soon as the running width passes len, without scanning the rest.
            if (length > len)
            {
                return true;
            }

        }
        return false;
    }

    /// <summary>
    /// 获取汉字及特殊字符的长度按照unicode编码
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    public static int UnistrLenth(string str)
    {
        if (str == null)
            return 0;
        int length = 0;
        for (int i = 0; i < str.Length; i++)
        {
            if (str[i] > 255)
            {
                length += 2;
            }
            else
            {
                length += 1;
            }
        }
        return length;
    }

    #endregion

    #region 计算夹角

    public static bool IsCanAttack(Transform traA, Transform traB, float radius, float attackAngle, bool isCheckFront = true)
    {
        float angle;
        Vector3 dirAToB;
        if (Vector3.Distance(traA.position, traB.position) <= radius)
        {
            // A negative dot product means B is behind A, which is rejected before any angle is
            // computed.
            if (isCheckFront && Vector3.Dot(traA.forward, traB.position - traA.position) < 0)
            {
                return false;
            }

            dirAToB = traA.rotation * Vector3.forward;
            Vector3 forwardDir = dirAToB.normalized;
            dirAToB = traB.position - traA.position;
            // attackAngle is measured from A's forward in any direction, so 45 allows a 90-degree
            // cone. If B sits exactly at A, the zero direction gives a dot of 0 and an angle of
            // 90.
            angle = Mathf.Acos(Vector3.Dot(forwardDir, dirAToB.normalized)) * Mathf.Rad2Deg;
            Debug.Log("~~~~~ 夹角 = " + angle);
            if (angle <= attackAngle)
            {
                return true;
            }
        }

        return false;
    }

    #endregion

    #region 时间相关

    public static long ConvertDateTimeInt(DateTime time)
    {
        var start = TimeZoneInfo.ConvertTime(new System.DateTime(1970, 1, 1, 8, 0, 0), TimeZoneInfo.Local);
        // Ticks are 100-nanosecond units, so dividing by 10000 gives milliseconds since the
        // reference time built above.
        return (time.Ticks - start.Ticks) / 10000;
    }

    /// <summary>
    /// 根据毫秒时间戳得到时间
    /// </summary>
    /// <param name="d">毫秒时间戳</param>
    /// <returns></returns>
    public static DateTime ConvertIntDateTime(double d)
    {
        DateTime time = DateTime.MinValue;
        DateTime startTime = TimeZoneInfo.ConvertTime(new System.DateTime(1970, 1, 1, 8, 0, 0), TimeZoneInfo.Local);
        // Mirrors ConvertDateTimeInt by adding the milliseconds to the same reference time.
        time = startTime.AddMilliseconds(d);
        return time;
    }

    public static long DiffTimeMS(long d)
    {
        // Milliseconds elapsed since the Unix epoch in UTC, minus the given stamp.
        TimeSpan ts = DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0);
        return Convert.ToInt64(ts.TotalMilliseconds) - d;
    }

    #endregion

    #region 文件与文件夹大小

    public static long GetDirectoryLength(string dirPath)
    {
        // Sums the file sizes in bytes, recursing into every subfolder; a missing folder counts as
        // 0.
        if (!Directory.Exists(dirPath))
            return 0;
        long len = 0;
        DirectoryInfo di = new DirectoryInfo(dirPath);
        foreach (FileInfo fi in di.GetFiles())
        {
            len += fi.Length;
        }
        DirectoryInfo[] dis = di.GetDirectories();
        if (dis.Length > 0)
        {
            for (int i = 0; i < dis.Length; i++)
            {
                len += GetDirectoryLength(dis[i].FullName);
            }
        }
        return len;
    }

    #endregion

    #region 获取Uri参数

    public static Dictionary<string, string> GetSchemeParams(this string scheme)
    {
        return Regex.Matches(scheme, @"[\?&](([^&=]+)=([^&=#]*))", RegexOptions.Compiled).Cast<Match>().ToDictionary(m => Uri.UnescapeDataString(m.Groups[2].Value), m => Uri.UnescapeDataString(m.Groups[3].Value));
    }

    #endregion

    #region Math相关

    public static double RoundTo(float v, int decimals)
    {
        int power = (int)(Math.Pow(10, decimals));
        // Truncates toward zero rather than rounding: 1.239 to 2 decimals becomes 123/100 = 1.23.
        return (double)((long)(v * power)) / power;
    }

    #endregion

    #region 时间格式化

    /// <summary>
    /// Weekday names indexed by DayOfWeek, where Sunday is 0.
    /// </summary>
    private static readonly string[] StringDay = new string[] { "星期日", "星期一", "星期二", "星期三", "星期四", "星期五", "星期六" };

    public static string FormatTimestamp(long timestamp)
    {
        return FormatDateTime(ConvertIntDateTime(timestamp));
    }

    public static string FormatTimeByDateTime(DateTime dateTime)
    {
        // Only minutes and seconds are zero-padded: 9:05:07 on day 3 of month 4 shows the date as
        // "-4-3" and the time as "9:05:07".
        return dateTime.Year + "-" + dateTime.Month + "-" + dateTime.Day + " " + dateTime.Hour + ":"
            + (dateTime.Minute > 9 ? "" : "0") + dateTime.Minute + ":"
            + (dateTime.Second > 9 ? "" : "0") + dateTime.Second;
    }

    public static string FormatDateTime(DateTime dateTime)
    {
        if (dateTime.Date == DateTime.Now.Date)
        {
            return GetAmOrPm(dateTime);
        }
        if (dateTime.Date == DateTime.Now.AddDays(-1).Date)
        {
            return "昨天 " + GetAmOrPm(dateTime);
        }

        // The weekday label is used only inside the current week: Sunday is mapped to 7 so the
        // week starts on Monday. On a Wednesday (3), a date 2.5 days back shows its weekday, while
        // one 4 days back shows the full date.
        double totalDays = (DateTime.Now - dateTime).TotalDays;
        int dayOfWeek = Convert.ToInt32(DateTime.Now.DayOfWeek);
        if (dayOfWeek == 0)
        {
            dayOfWeek = 7;
        }

        if (totalDays < 7 && totalDays < dayOfWeek)
        {
            return StringDay[(int)dateTime.DayOfWeek] + GetAmOrPm(dateTime);
        }
        return dateTime.Year.ToString() + "年" + dateTime.Month.ToString() + "月" + dateTime.Day.ToString() + "日 " + GetAmOrPm(dateTime);
    }

    private static string GetAmOrPm(DateTime dateTime)
    {
        int minute = dateTime.Minute;
        string minuteStr = minute.ToString();
        if (minute < 10)
        {
            minuteStr = "0" + minuteStr;
        }

        // Hours up to and including 12 are labelled 上午, so 12:30 shows as 上午 12:30 and 13:05 as 下午
        // 1:05; midnight shows as hour 0.
        if (dateTime.Hour <= 12)
        {
            return "上午 " + dateTime.Hour.ToString() + ":" + minuteStr;
        }
        return "下午 " + (dateTime.Hour - 12).ToString() + ":" + minuteStr;
    }

    #endregion

}
