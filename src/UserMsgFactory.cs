/*
 * Builds request bodies for the user and login endpoints. Most methods splice their arguments into
 * a JSON string by hand and quote each text value. Three others fill a Hashtable and serialise it
 * with LitJson, and UploadFacePhotoWithBytes returns form fields instead of JSON. Several bodies
 * add the shared materialAccuracyList from HttpUtils. StartConfig and FrameLogUploadInfo also read
 * stored or global state, not only their arguments.
 */
using System.Collections;
using System.Collections.Generic;
using LitJson;
using Newtonsoft.Json;
using UnityEngine;
/// <summary>
/// 网络请求封装类
/// </summary>
public class UserMsgFactory
{
    /// <summary>
    /// 手机登录，发送验证码
    /// </summary>
    /// <param name="telNum">手机号码</param>
    /// <returns></returns>
    public static string SendIdentifyCode(string telNum)
    {
        return "{\"telNum\":\"" + telNum + "\"}";
    }

    /// <summary>
    /// 检查是否可以使用该手机号
    /// </summary>
    /// <param name="telNum">手机号码</param>
    /// <returns></returns>
    public static string CheckSendIdentifyCode(string telNum, LoginPlatform loginPlatform)
    {
        // The platform enum's integer is written inside quotes, so it goes out as a JSON string;
        // for example, value 2 becomes the string "2".
        return "{\"telNum\":\"" + telNum + "\",\"platform\":\"" + (int)loginPlatform + "\"}";
    }

    /// <summary>
    /// 连接到登录账号接口
    /// </summary>
    /// <param name="telNum">手机号码</param>
    /// <param name="identifyCode">验证码</param>
    /// <returns></returns>
    public static string MobileLinkIn(string telNum, string identifyCode)
    {
        // materialAccuracyList is spliced in without quotes, so
        // HttpUtils.DefaultModelRequestValueJosnStr must already be valid JSON text.
        return "{\"telNum\":\"" + telNum + "\",\"identifyCode\":\"" + identifyCode + "\",\"materialAccuracyList\":" + HttpUtils.DefaultModelRequestValueJosnStr + "}";
    }

    public static string MobileBind(string telNum, string identifyCode,string userSign,int platform)
    {
        // The platform number is quoted here, unlike in PlatformLinkIn, and userSign comes last,
        // after the material list.
        return "{\"telNum\":\"" + telNum + "\",\"identifyCode\":\"" + identifyCode +"\",\"platform\":\"" +platform+"\",\"materialAccuracyList\":" + HttpUtils.DefaultModelRequestValueJosnStr + ",\"userSign\":\"" +userSign+ "\"}";
    }
    
    public static string AccountLogin(string userSign,string passWord)
    {
        return "{\"userSign\":\"" + userSign + "\",\"passWord\":\"" + passWord + "\",\"materialAccuracyList\":" + HttpUtils.DefaultModelRequestValueJosnStr + "}";
    }
    
    public static string AccountFullInfo(string nickName)
    {
        return "{\"nickName\":\"" + nickName + "\"}";
    }
    


    /// <summary>
    /// 三方账户号登陆登录账号
    /// </summary>
    /// <param name="userSign">token</param>
    /// <returns></returns>
    public static string PlatformLinkIn(int platform, string userSign)
    {
        // platform is written without quotes here, as a JSON number.
        return "{\"platform\":" + platform + ",\"userSign\":\"" + userSign + "\",\"materialAccuracyList\":" + HttpUtils.DefaultModelRequestValueJosnStr + "}";
    }

    /// <summary>
    /// 启动检查
    /// </summary>
    /// <returns></returns>
    public static string StartConfig()
    {
        string jcnuserid = PlayerPrefs.GetString("jcnuserid");
        // i is 1 when PlayerPrefs holds no jcnuserid or an empty one, and 0 otherwise. verCode is
        // written unquoted as a number.
        var str = "{\"i\":" + (jcnuserid.IsNullOrEmpty() ? 1 : 0) + ",\"verCode\":" + UnityCallOtherPlatform.getAppVersionCode() +
                  ",\"materialAccuracyList\":" + HttpUtils.DefaultModelRequestValueJosnStr + "}";
        Debug.Log("StartConfig = " + str);
        return str;
    }

    /// <summary>
    /// 获取声网Token
    /// </summary>
    /// <param name="channelName"></param>
    /// <param name="userAccount"></param>
    /// <returns></returns>
    public static string FetchAgoraToken(string channelName , string userAccount)
    {
        // Both values are quoted as JSON strings.
        return "{\"channelName\":\""+ channelName+ "\",\"userAccount\":\""+ userAccount+"\"}";
    }

    public static string UploadFacePhoto(int photoSourceType, string filePath, string faceParams, int gender, string deviceParam)
    {
        
        Hashtable hastable = new Hashtable();
        // ImageUtils turns the image into a Base64 string that is embedded in the JSON body; only
        // its length is logged.
        var stream = ImageUtils.ImgToBase64String(filePath);
        NorrovelDebug.InfoWhite("base64:" + stream.Length);
        hastable.Add("photoFile", stream);
        hastable.Add("photoSourceType", photoSourceType);
        hastable.Add("faceParams", faceParams);
        hastable.Add("gender", gender);
        hastable.Add("deviceParam", deviceParam);
        // This method passes the structured DefaultModelRequestValue to LitJson rather than using
        // the prebuilt JSON string the other methods splice in.
        hastable.Add("materialAccuracyList", HttpUtils.DefaultModelRequestValue);
        return JsonMapper.ToJson(hastable);
    }
    
    public static Dictionary<string, string> UploadFacePhotoWithBytes(int photoSourceType, string filePath, string faceParams, int gender, string deviceParam)
    {
        // Numbers are converted with ToString because the result is a string-to-string map of form
        // fields.
        var fields = new Dictionary<string, string>
        {
            { "photoSourceType", photoSourceType.ToString() },
            { "faceParams", faceParams },
            { "gender", gender.ToString() },
            { "deviceParam", deviceParam }
        };
        
        return fields;
    }
    
    /// <summary>
    /// 获取阿里云OSS文件上传凭证
    /// </summary>
    /// <returns>The info.</returns>
    /// <param name="keys">Keys.</param>
    /// <param name="mimeType">Mime type.</param>
    /// <param name="suffixes">Suffixes.</param>
    public static string UploadInfo(string keys, string mimeType, string suffixes)
    {
        Hashtable hastable = new Hashtable() { { "keys", keys }, { "mimeType", mimeType }, { "suffixes", suffixes } };
        return JsonMapper.ToJson(hastable);
    }

    /// <summary>
    /// 获取阿里云OSS日志文件上传凭证
    /// </summary>
    /// <returns></returns>
    public static string FrameLogUploadInfo()
    {
        // Values are read from the current game config and the BaseModel singleton at call time,
        // so the game config must exist when this is called; ext is always log.
        Hashtable hastable = new Hashtable()
            {
                {"ext","log"},
                {"index",ModelHandle.GetInstance().GetCurrentGameConfig().index},
                {"roomId",Singleton<BaseModel>.Instance.roomId},
                {"userId",Singleton<BaseModel>.Instance.userId},
                {"gid",Singleton<BaseModel>.Instance.gameId}
            };
        return JsonMapper.ToJson(hastable);
    }

    /// <summary>
    /// 记录Imei
    /// </summary>
    /// <returns></returns>
    public static string ImeiRecord(string getuiCid)
    {
        // The push client id is the only field, quoted as a string.
        return "{\"getuiCid\":\"" + getuiCid + "\"}";
    }
}
