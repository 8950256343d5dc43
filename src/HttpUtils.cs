/*
 * Checks how a BestHTTP request ended, logs the outcome and shows a tip, and resends a failed
 * request a limited number of times. It also holds shared error codes and timeouts, and the
 * device-level values sent when requesting models. The model-level properties ask the platform for
 * the device level and turn it into lowercase strings. The first level they resolve is recorded
 * for the memory counter. HttpFormatHead wraps the bizStatus/bizMessage/data envelope of a LitJson
 * response and fills in defaults for missing keys.
 */
using LitJson;
using System;
using System.Collections.Generic;
using UnityEngine;
using BestHTTP;
using CodeStage.AdvancedFPSCounter.CountersData; 
/// <summary>
/// http 工具类
/// </summary>
public class HttpUtils
{

    /// <summary>
    /// Returns false for a null request and for every state except Finished, so a true result only
    /// comes from a finished request.
    /// </summary>
    public static bool NetPhyTip(HTTPRequest req)
    {
        if (req == null)
        {
            return false;
        }

        switch (req.State)
        {
            case HTTPRequestStates.Finished:
                Debug.Log("[ HTTP ] 请求成功");
                return true;
            case HTTPRequestStates.Error:
                Debug.Log("[ HTTP ] 请求出现异常 ," + (req.Exception != null ? (req.Exception.Message + "\n" + req.Exception.StackTrace) : "No Exception"));
                
                // 优化 如果出现异常自动重试
                int reqTag = req.Tag == null ? 0 : (int)req.Tag;
                // The retry count is kept in req.Tag and starts at 0 when unset. The comparison
                // uses the value before the increment, so tags 0, 1, 2 and 3 pass and resend,
                // storing 1 to 4. A request whose tag is already 4 fails 4 <= 3 and shows the
                // network error instead.
                if (reqTag++ <= MaxRetry)
                {
                    MessageBoxExtension.ShowTip("请求出现异常，尝试重新请求", AssetDefaultTimeOut, 1.5f);
                    req.Tag = reqTag;
                    // Send is called again on the same request object, which keeps the updated
                    // Tag.
                    req.Send();
                }
                else
                {
                    MessageBoxExtension.ShowTip("网络连接错误", AssetDefaultTimeOut, 1.5f);
                    Debug.LogError("[ HTTP ] 请求出现异常 ," + (req.Exception != null ? (req.Exception.Message + "\n" + req.Exception.StackTrace) : "No Exception"));
                }
                // Returns false even when a resend has just been started.
                return false;

            case HTTPRequestStates.Aborted:
                Debug.Log("[ HTTP ] 请求被终止");
                MessageBoxExtension.ShowTip("请求被终止(Aborted)，请返回重试", AssetDefaultTimeOut, 1.5f);
                return false;
            case HTTPRequestStates.ConnectionTimedOut:
                MessageBoxExtension.ShowTip("无法连接到服务器", AssetDefaultTimeOut, 1.5f);
                Debug.Log("[ HTTP ] 无法连接到服务器");
                return false;
            case HTTPRequestStates.TimedOut:
                MessageBoxExtension.ShowTip("请求超时", AssetDefaultTimeOut, 1.5f);
                Debug.Log("[ HTTP ] 请求超时");
                return false;
            // Any state not listed here counts as failure.
            default:
                return false;
        }
    }
    // 物理请求错误
    public const int PhyErrorCode = -100;
    // 返回null
    public const int NullErrorCode = -50;
    // 服务器错误
    public const int ServerErrorCode = 500;
    // 业务处理错误
    public const int ClientErrorCode = 400;
    /// <summary>
    /// 最大重试
    /// </summary>
    private const int MaxRetry = 3;
    #region Thumb 超时时长约定
    // 默认超时时长
    public const int DefaultTimeOut = 20;
    // 每个资源对应的超时时长 （统一）
    public const int PerFileTimeOut = 20;
    // AB请求超时
    public const int AssetDefaultTimeOut = 30;
    #endregion

    #region Tips 资源/模型 预请求
    // 模型等级
    public const DeviceLevel RewriteDeviceLevel = DeviceLevel.Unknown;
    public const string ModelLodRequestKey = "materialAccuracyList";
    /// <summary>
    /// An Unknown device level falls back to High, so Unknown gives "high". The level is recorded
    /// through SetModelLevelTip before the one-element array is returned.
    /// </summary>
    public static string[] DefaultModelRequestValue
    {
        get
        {
            var deviceLevel = UnityCallOtherPlatform.JudgeDeviceLevel();
            if (deviceLevel == DeviceLevel.Unknown)
            {
                deviceLevel = DeviceLevel.High;
            }

            SetModelLevelTip(deviceLevel);
            return new string[] { deviceLevel.ToString().ToLower() };
        }
    }
    /// <summary>
    /// The platform overrides the detected level. On Android, Low becomes Low2 and every other
    /// level becomes Low; on iOS it is always Low. The Unknown → Middle fallback is therefore
    /// reached only on other platforms.
    /// </summary>
    public static string[] DefaultGameModelRequestValue
    {
        get
        {
            var deviceLevel = UnityCallOtherPlatform.JudgeDeviceLevel();
            if (UnityCallOtherPlatform.isAndroid())
            {
                if (deviceLevel == DeviceLevel.Low)
                {
                    deviceLevel = DeviceLevel.Low2;
                }
                else
                {
                    deviceLevel = DeviceLevel.Low;
                }
            }
            else if (UnityCallOtherPlatform.isIos())
            {
                deviceLevel = DeviceLevel.Low;
            }


            if (deviceLevel == DeviceLevel.Unknown)
            {
                deviceLevel = DeviceLevel.Middle;
            }
            return new string[] { deviceLevel.ToString().ToLower() };
        }
    }
    /// <summary>
    /// Only the first level written is kept: once _avatarLevel holds a value, later calls leave it
    /// unchanged.
    /// </summary>
    private static void SetModelLevelTip(DeviceLevel deviceLevel)
    {
        if (string.IsNullOrEmpty(MemoryCounterData._avatarLevel))
        {
            MemoryCounterData._avatarLevel = deviceLevel.ToString();
        }
    }
    /// <summary>
    /// Uses the same level choice as DefaultModelRequestValue, already written as a JSON array
    /// string, e.g. High gives ["high"].
    /// </summary>
    public static string DefaultModelRequestValueJosnStr
    {
        get
        {
            var deviceLevel = UnityCallOtherPlatform.JudgeDeviceLevel();
            if (deviceLevel == DeviceLevel.Unknown)
            {
                deviceLevel = DeviceLevel.High;
            }

            SetModelLevelTip(deviceLevel);
            return "[\"" + deviceLevel.ToString().ToLower() + "\"]"; 
        }
    }

    /// <summary>
    /// Maps each level to its lowercase name in the given order and turns Unknown into "high".
    /// Duplicates are kept, and calling with no arguments gives an empty array.
    /// </summary>
    public static string[] CustomModelRequestValue(params DeviceLevel[] allLevels)
    {
        List<string> tmpArray = new List<string>();
        foreach (var item in allLevels)
        {
            if (item == DeviceLevel.Unknown)
            {
                tmpArray.Add("high");
            }
            else
            {
                tmpArray.Add(item.ToString().ToLower());
            }
        }

        return tmpArray.ToArray();
    }

    [Serializable]
    public class HttpFormatHead
    {
        public int bizStatus;
        public string bizMessage;
        public JsonData data;

        /// <summary>
        /// Missing keys get defaults: bizStatus -1, bizMessage empty and data null. bizStatus is
        /// read by parsing the string form of the JSON value.
        /// </summary>
        public HttpFormatHead(JsonData json)
        {
            if (json.Keys.Contains("bizStatus"))
                this.bizStatus = int.Parse(json["bizStatus"].ToString());
            else
                this.bizStatus = -1;

            if (json.Keys.Contains("bizMessage"))
            {
                // A bizMessage key that is present but null is also stored as empty, so this
                // constructor never leaves bizMessage null.
                if (json["bizMessage"] != null)
                {
                    this.bizMessage = json["bizMessage"].ToString();
                }
                else
                {
                    this.bizMessage = string.Empty;
                }

            }
            else
                this.bizMessage = string.Empty;

            if (json.Keys.Contains("data"))
                this.data = json["data"];
            else
                this.data = null;
        }

        /// <summary>
        /// Rebuilds the three-key envelope from the current field values.
        /// </summary>
        public JsonData ToJson()
        {
            JsonData json = new JsonData();
            json["bizStatus"] = this.bizStatus;
            json["bizMessage"] = this.bizMessage;
            json["data"] = this.data;
            return json;
        }
    }

    #endregion
}
