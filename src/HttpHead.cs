using UnityEngine;
using LitJson;

/// <summary>
/// Http请求头
/// </summary>
public class HttpHead : Singleton<HttpHead>
{
    /// <summary>
    /// 应用（android，ios）
    /// </summary>
    private string _app = string.Empty;
    /// <summary>
    /// Computed on first read and cached; an empty value is recomputed on the next read.
    /// </summary>
    public string app
    {
        get
        {  
            if (string.IsNullOrEmpty(_app))
            {
                _app = Application.platform.ToString();
            }

            return _app;
        }
    }

    /// <summary>
    /// 设备牌子，如huawei
    /// </summary>
    private string _deviceBrand = string.Empty;
    public string deviceBrand
    {
        get
        {                        
            if (string.IsNullOrEmpty(_deviceBrand))
            {
                _deviceBrand = SystemInfo.deviceName;
            }

            return _deviceBrand;
        }
    }

    /// <summary>
    /// 设备型号，如HONOR PLK-TL00H 
    /// </summary>
    private string _deviceModel = string.Empty;
    public string deviceModel
    {
        get
        {
            if (string.IsNullOrEmpty(_deviceModel))
            {
                _deviceModel = SystemInfo.deviceModel;                
            }

            return _deviceModel;
        }
    }

    /// <summary>
    /// 应用ID（产品线标识）
    /// </summary>
    public string jcnappid = "";

    /// <summary>
    /// 用户ID
    /// </summary>
    public string jcnuserid = string.Empty;

    /// <summary>
    /// 经纬度
    /// </summary>
    public double latitude;
    public double longitude;
    
    /// <summary>
    /// 网络类型4G，wifi
    /// </summary>
    private string _net;
    public string net
    {      
        get
        {
            if (string.IsNullOrEmpty(_net))
            {
                // Anything other than a LAN connection, including no connection at all, is
                // reported as "4G". The value is cached, so a later network change is not seen.
                if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
                    _net = "wifi";
                else
                    _net = "4G";
            }

            return _net;
        }
    }

    /// <summary>
    /// 操作系统，如android
    /// </summary>
    private string _system = string.Empty;
    public string system
    {
        get
        {
            if (string.IsNullOrEmpty(_system))
            {
                // In the Windows and macOS editors the system is reported as "android".
                if (Application.platform == RuntimePlatform.OSXEditor ||
                    Application.platform == RuntimePlatform.WindowsEditor)
                    _system = "android";
                else
                    _system = SystemInfo.operatingSystem;
            }

            return _system;
        }
    }

    /// <summary>
    /// 操作系统版本，如4.4.2
    /// </summary>
    private string _systemVersion = string.Empty;
    public string systemVersion
    {       
        get
        {
            if (string.IsNullOrEmpty(_systemVersion))
            {
                // This is the OS family name, not a version number.
                _systemVersion = SystemInfo.operatingSystemFamily.ToString();                
            }
            return _systemVersion;
        }
    }

    /// <summary>
    /// 应用版本，从配置信息中获取
    /// </summary>
    public string v;

    /// <summary>
    /// The version is read once here, so a later change in BaseModel is not picked up by this
    /// singleton.
    /// </summary>
    public HttpHead()
    {        
        //从BaseModel里读得应用版本
        v = Singleton<BaseModel>.Instance.version;
    }

    /// <summary>
    /// Built by concatenation, so no field may contain a quote. The user id is read live from
    /// BaseModel rather than from jcnuserid. The latitude and longitude text uses the invariant
    /// culture, so the decimal separator is always a point. testSwitch is 0 when the preference is
    /// unset.
    /// </summary>
    public string GetCommonHeaderJson()
    {          
        return "{\"app\":\"" + app + "\"," +
                "\"deviceBrand\":\"" + deviceBrand + "\"," +
                "\"deviceModel\":\"" + deviceModel + "\"," +
                "\"jcnappid\":\"" + jcnappid + "\"," +
                "\"jcnuserid\":\"" +Singleton<BaseModel>.Instance.norrovelUserId + "\"," +
                "\"net\":\"" + net + "\"" + " ," +
                "\"system\":\"" + system + "\"" + "  ," +
                "\"systemVersion\":\"" + systemVersion + "\"," +
                "\"v\":\"" + v + "\"," +
                "\"latitude\":" + latitude.ToString(System.Globalization.CultureInfo.InvariantCulture) + " ," +
                "\"longitude\":" + longitude.ToString(System.Globalization.CultureInfo.InvariantCulture) + "," +
                "\"marketChannel\":\"" + UnityCallOtherPlatform.GetMarketName() + "\"," +
                "\"testSwitch\":" + PlayerPrefs.GetInt("TestResources").ToString()+
                "}";    
    }

    /// <summary>
    /// Adds the common header.
    /// </summary>
    /// <returns>The common header.</returns>
    /// <param name="requestData">网络请求的数据.</param>
    public string AddCommonHeader(string requestData){
		JSONObject jsonObj = new JSONObject(requestData);
        // An existing clientEnv is never replaced, so requests that already carry one pass through
        // unchanged.
        if (jsonObj.HasField("clientEnv"))
        {
            return jsonObj.ToString();
        }
        else {
			jsonObj.AddField ("clientEnv", new JSONObject (GetCommonHeaderJson ()));
			return jsonObj.ToString ();
		}
    }
}
