/*
 * Uploads one local file to cloud storage and reports progress, completion, failure and
 * cancellation through four public callbacks, each raised on the main thread via MonoThreadAction.
 * StartUpload first fetches upload credentials from the app server, using a frame-log endpoint
 * when Extra is "frameLog" and otherwise one keyed by MineTypeString and Suffix. It caches them in
 * _uploadInfo and passes them to Upload, which runs the storage SDK's UploadFile and maps its
 * result code. The _uploading and _finishUpload flags make a repeated StartUpload ignore a running
 * upload and replay a finished one with the cached URL. CancelUpload swaps the SDK controller
 * delegate to abort.
 */
using System;
using UnityEngine.Networking;
using LitJson;
using BestHTTP;
using System.Security.Cryptography;
using UnityEngine;
using Qiniu.Storage;
using System.Collections.Generic;


public class UploadService
{

    public UploadMineType MineType;

    string _mineType;
    public string MineTypeString { get { return this._mineType; } }
    private string _extra;
    public string Extra { get { return this._extra; } }
    private string _suffix;
    public string Suffix { get { return this._suffix; } }
    private string _filePath;
    public string FilePath { get { return this._filePath; } }

    public Action<float, UploadService> ProgressHandler;
    public Action<string, UploadService> CompleteHandler;
    public Action<string, UploadService> FailedHandler;
    public Action<bool, UploadService> CancelHandler;

	Qiniu.Storage.PutExtra _putExtra;

    bool _uploading = false;
    bool _finishUpload = false;
    string _finalUrl;

	UploadInfo _uploadInfo;

    public UploadService(string filePath, UploadMineType mineType, string suffix, string extra = "")
    {
        _filePath = filePath;
        MineType = mineType;

        _mineType = GetMineTypeString(mineType);
        _suffix = suffix;
        _extra = extra;
 
        // The progress hook runs on the SDK's thread, so each update is moved to the main thread
        // and turned into a fraction, e.g. 262144 of 1048576 bytes gives 0.25.
        _putExtra = new PutExtra()
        {
            ProgressHandler = (long bytes, long totalBytes) =>
            {
                MonoThreadAction.Run((s) =>
                {
                    float p = bytes * 1.0f / totalBytes;
                    ProgressHandler?.Invoke(p, this);
                });
            }
        };
    }

    public void StartUpload()
    {
        if (_uploading)
        {
            return;
        }
        if (_finishUpload)
        {
            MonoThreadAction.Run((s) =>
            {
                ProgressHandler?.Invoke(1f, this);
                CompleteHandler?.Invoke(_finalUrl, this);
            }
            );
            return;
        }
        // Resetting the controller to Activated on every start keeps an earlier CancelUpload from
        // aborting the new attempt.
        _putExtra.UploadController = () =>
        {
            return UploadControllerAction.Activated;
        };
        _uploading = true;
        // Credentials are fetched only when none are cached; Upload stores whatever it receives,
        // including null after a failed fetch, so the next attempt fetches again.
        if (_uploadInfo == null)
        {
            if (Extra.IsNotNullAndEmpty() && Extra.Equals("frameLog"))
            {
                FetchFrameLogUploadInfo(Upload);
            }
            else
            {
                FetchUploadInfo(this.MineTypeString, this.Suffix, Upload);
            }
        }
        else
        {
            // With cached credentials Upload runs directly on the caller's thread, and UploadFile
            // returns its result synchronously.
            Upload(_uploadInfo);
        }
    }

    void Upload(UploadInfo info)
    {
        _uploadInfo = info;
        if (info != null && info.uploadInfoList != null)
        {
            // Only the first entry is used for key, token and final URL.
            UploadDetailInfo detailInfo = info.uploadInfoList[0];
            // Chunks are 256 KB, the put threshold is set to that same chunk size in bytes, and
            // failed requests are retried at most twice.
            Config config = new Config
            {
                Zone = Qiniu.Storage.Zone.ZONE_CN_East,
                UseHttps = true,
                UseCdnDomains = true,
                ChunkSize = ChunkUnit.U256K,
                MaxRetryTimes = 2,//最大重试次数
                PutThreshold = ResumeChunk.GetChunkSize(ChunkUnit.U256K)//分块文件依赖文件
            };

            var uploader = new Qiniu.Storage.UploadManager(config);
            try
            {
                var res = uploader.UploadFile(this._filePath, detailInfo.key, detailInfo.token, this._putExtra);
                if (res.Code == 200)
                {
                    UploadComplete(detailInfo.finalUrl);
                }
                else if (res.Code == -2)
                {
                    MonoThreadAction.Run((s) =>
                    {
                        CancelHandler?.Invoke(true, this);
                        _uploading = false;
                    });
                }
                else
                {
                    UploadError("上传失败");
                }
            }
            catch (Exception e)
            {
                UploadError("上传失败");
            }
        }
        else{
            UploadError("请求失败");
        }
    }

    /// <summary>
    /// The abort only takes effect at the SDK's next controller check, and CancelHandler fires from
    /// Upload when the result comes back; the upload counts as running until then.
    /// </summary>
    public void CancelUpload()
    {
        _putExtra.UploadController = () =>
        {
            return UploadControllerAction.Aborted;
        };
    }

    /// <summary>
    /// The final URL is stored so later StartUpload calls replay completion without uploading
    /// again.
    /// </summary>
    void UploadComplete(string finalUrl)
    {
        MonoThreadAction.Run((s) =>
        {


            CompleteHandler?.Invoke(finalUrl, this);
            _uploading = false;
            _finishUpload = true;
            _finalUrl = finalUrl;
        }
        );
    }

    void UploadError(string reason)
    {
        MonoThreadAction.Run((s) =>
        {
            FailedHandler?.Invoke(reason, this);
            // Clearing the flag lets a later StartUpload retry.
            _uploading = false;
        }
        );
    }

    /// <summary>
    /// On code 0 with JSON, the response is mapped to UploadInfo and the callback runs inside an
    /// AsyncTask, so the blocking upload does not run in the network callback; any other result
    /// passes null, which Upload reports as a request failure.
    /// </summary>
    public static void FetchUploadInfo(string mimeType, string suffixes, Action<UploadInfo> callback)
    {
        var body = UserMsgFactory.UploadInfo("",mimeType, suffixes);

        var url = AppConfig.HTTP_SERVER_URL + NetCfg.HTTP_FETCH_UPLOAD_INFO;
        MonoSingleton<NetMain>.Instance.Send(body, url,
            (JsonData json, int code) =>
            {
                if (code == 0 && json != null)
                {
                    UploadInfo uploadInfo = JsonMapper.ToObject<UploadInfo>(json.ToJson());
                    (new AsyncTask(() =>
                    {
                        callback?.Invoke(uploadInfo);
                    })).Start();
                }
                else
                {
                    callback?.Invoke(null);
                }
            },
            HTTPMethods.Post, true, 20);
    }
	
	public static void FetchFrameLogUploadInfo(Action<UploadInfo> callback)
    {
        var body = UserMsgFactory.FrameLogUploadInfo();

        var url = AppConfig.HTTP_SERVER_URL + NetCfg.HTTP_FETCH_FRAME_LOG_UPLOAD_INFO;
        MonoSingleton<NetMain>.Instance.Send(body, url,
            (JsonData json, int code) =>
            {
                if (code == 0 && json != null)
                {
                    // The frame-log endpoint returns a single UploadDetailInfo, which is wrapped
                    // below in a one-item list to match what Upload reads.
                    UploadDetailInfo detailInfo = JsonMapper.ToObject<UploadDetailInfo>(json.ToJson());
                    (new AsyncTask(() =>
                    {
                        UploadInfo uploadInfo = new UploadInfo();
                        List<UploadDetailInfo> infoList = new List<UploadDetailInfo>();
                        infoList.Add(detailInfo);
                        uploadInfo.uploadInfoList = infoList;
                        callback?.Invoke(uploadInfo);
                    })).Start();
                }
                else
                {
                    callback?.Invoke(null);
                }
            },
            HTTPMethods.Post, true, 20);
    }

    /// <summary>
    /// Any value other than image or video maps to "text".
    /// </summary>
    string GetMineTypeString(UploadMineType type)
    {
        string res = "";
        switch (type)
        {
            case UploadMineType.image:
                res = "image";
                break;
            case UploadMineType.video:
                res = "video";
                break;
            default:
                res = "text";
                break;
        }
        return res;
    }

}
