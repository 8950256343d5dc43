// Stand-in for the Qiniu cloud storage SDK (Qiniu.Storage, Qiniu.Util, Qiniu.Http): written from the callers in src/; uploads go to the server stand-in (at the base URL the NIM stand-in takes from AppConfig).
using System;
using System.IO;
using System.Net.Http;

namespace Qiniu.Http
{
    /// <summary>Result of an upload: Code 200 ok, -2 aborted by the upload controller, else the HTTP status (or -1).</summary>
    public class HttpResult
    {
        public int Code { get; set; }
        public string Text { get; set; }
    }
}

namespace Qiniu.Util
{
    public static class StringHelper
    {
        /// <summary>A byte count as text: 512B, 1.50KB, 12.34MB, 1.02GB.</summary>
        public static string GetString(long bytes)
        {
            if (bytes < 1024)
            {
                return bytes + "B";
            }
            string[] units = { "KB", "MB", "GB", "TB" };
            double v = bytes;
            int i = -1;
            while (v >= 1024 && i < units.Length - 1)
            {
                v /= 1024;
                i++;
            }
            return v.ToString("0.##") + units[i];
        }
    }
}

namespace Qiniu.Storage
{
    using Qiniu.Http;

    public enum ChunkUnit
    {
        U256K = 2    }

    public enum UploadControllerAction
    {
        Activated,
        Suspended,
        Aborted
    }

    public delegate UploadControllerAction UploadController();

    public delegate void UploadProgressHandler(long uploadedBytes, long totalBytes);

    public class Zone
    {
        public static readonly Zone ZONE_CN_East = new Zone();
    }

    public class Config
    {
        public Zone Zone { get; set; }
        public bool UseHttps { get; set; }
        public bool UseCdnDomains { get; set; }
        public ChunkUnit ChunkSize { get; set; }
        public int MaxRetryTimes { get; set; }
        public long PutThreshold { get; set; }
    }

    public static class ResumeChunk
    {
        public static int GetChunkSize(ChunkUnit unit)
        {
            return (int)unit * 128 * 1024;
        }
    }

    public class PutExtra
    {
        public UploadProgressHandler ProgressHandler { get; set; }
        public UploadController UploadController { get; set; }
    }

    /// <summary>
    /// Uploads a file (blocking, on the caller's thread) as a multipart form POST to
    /// {server}/upload with the fields token, key and file; the reply is {"key":..,"url":..}.
    /// </summary>
    public class UploadManager
    {
        private static readonly HttpClient Client = new HttpClient();
        private readonly Config config;

        public UploadManager(Config config)
        {
            this.config = config;
        }

        public HttpResult UploadFile(string localFile, string key, string token, PutExtra extra)
        {
            var data = File.ReadAllBytes(localFile);
            int tries = Math.Max(0, config?.MaxRetryTimes ?? 0) + 1;
            HttpResult result = new HttpResult { Code = -1 };
            for (int i = 0; i < tries; i++)
            {
                if (extra?.UploadController != null && extra.UploadController() == UploadControllerAction.Aborted)
                {
                    return new HttpResult { Code = -2, Text = "aborted" };
                }
                extra?.ProgressHandler?.Invoke(0, data.Length);
                try
                {
                    using (var form = new MultipartFormDataContent())
                    {
                        form.Add(new StringContent(token ?? ""), "token");
                        form.Add(new StringContent(key ?? ""), "key");
                        form.Add(new ByteArrayContent(data), "file", Path.GetFileName(localFile));
                        using (var response = Client.PostAsync(NIM.StandInServer.BaseUrl + "upload", form).GetAwaiter().GetResult())
                        {
                            result = new HttpResult { Code = (int)response.StatusCode, Text = response.Content.ReadAsStringAsync().GetAwaiter().GetResult() };
                        }
                    }
                }
                catch (HttpRequestException e)
                {
                    result = new HttpResult { Code = -1, Text = e.Message };
                }
                if (result.Code == 200)
                {
                    extra?.ProgressHandler?.Invoke(data.Length, data.Length);
                    break;
                }
            }
            return result;
        }
    }
}
