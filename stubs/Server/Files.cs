// Stand-in for the cloud storage (Qiniu) and the image endpoints: files kept in memory, served back by URL.
using System;
using System.IO;
using System.Linq;
using System.Net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace StubServer
{
    public sealed partial class Server
    {
        /// <summary>Keeps a file; returns its URL (HttpUrl + "files/" + key).</summary>
        public string StoreFile(string key, string contentType, byte[] data)
        {
            key = key.TrimStart('/');
            State.Files[key] = new StoredFile { Key = key, ContentType = contentType ?? "application/octet-stream", Data = data };
            Log($"stored file {key} ({data.Length} bytes)");
            return HttpUrl + "files/" + key;
        }

        // POST /upload: multipart (field "key", any file part) or a raw body with ?key=
        private void HandleUpload(HttpListenerContext ctx)
        {
            byte[] raw;
            using (var ms = new MemoryStream())
            {
                ctx.Request.InputStream.CopyTo(ms);
                raw = ms.ToArray();
            }
            string key = ctx.Request.QueryString["key"];
            byte[] data = raw;
            string type = ctx.Request.ContentType;
            if (type != null && type.StartsWith("multipart/form-data"))
            {
                data = null;
                // Qiniu's form upload rejects a request that has no upload token field, but this
                // stub never looks for a token: it takes any part with a file name, or the part
                // named "file", as the data, and a part named "key" as the key.
                foreach (var p in Multipart.Parse(raw, type))
                {
                    if (p.FileName != null || p.Name == "file")
                    {
                        data = p.Data;
                        type = p.ContentType;
                        if (key == null && p.FileName != null) key = p.FileName;
                    }
                    else if (p.Name == "key") key = System.Text.Encoding.UTF8.GetString(p.Data);
                }
            }
            if (data == null)
            {
                WriteText(ctx, 400, "application/json", "{\"error\":\"no file\"}");
                return;
            }
            if (string.IsNullOrEmpty(key)) key = "upload-" + State.Now;
            string url;
            lock (State) url = StoreFile(key, type, data);
            WriteText(ctx, 200, "application/json; charset=utf-8", new JObject { ["key"] = key, ["url"] = url }.ToString(Formatting.None));
        }

        private void HandleFile(HttpListenerContext ctx, string key)
        {
            StoredFile f;
            lock (State) State.Files.TryGetValue(Uri.UnescapeDataString(key), out f);
            if (f == null)
            {
                WriteText(ctx, 404, "text/plain", "not found");
                return;
            }
            WriteBytes(ctx, 200, f.ContentType, f.Data);
        }
    }
}
