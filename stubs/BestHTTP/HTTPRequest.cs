// Stand-in for BestHTTP (HTTPRequest, HTTPResponse and their delegates): written from the callers in src/; real HTTP through HttpClient off the main thread, callbacks on the main thread.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;

namespace BestHTTP
{
    /// <summary>
    /// This stub has only Get, Head and Post, while BestHTTP's HTTPMethods also has Put, Delete,
    /// Patch and other verbs.
    /// </summary>
    public enum HTTPMethods
    {
        Get,
        Head,
        Post    }

    /// <summary>Request states; everything below Finished means still under way.</summary>
    public enum HTTPRequestStates
    {
        Initial,
        Queued,
        Processing,
        Finished,
        Error,
        Aborted,
        /// <summary>
        /// This stub never sets ConnectionTimedOut. A failed connect within the handler's
        /// ConnectTimeout cancels the send, so the request ends as TimedOut, where BestHTTP would
        /// report ConnectionTimedOut.
        /// </summary>
        ConnectionTimedOut,
        TimedOut
    }

    public delegate void OnRequestFinishedDelegate(HTTPRequest originalRequest, HTTPResponse response);

    public delegate void OnDownloadProgressDelegate(HTTPRequest originalRequest, long downloaded, long downloadLength);

    public delegate void OnUploadProgressDelegate(HTTPRequest originalRequest, long uploaded, long uploadLength);

    public delegate void OnBeforeHeaderSendDelegate(HTTPRequest req);

    public delegate bool OnBeforeRedirectionDelegate(HTTPRequest originalRequest, HTTPResponse response, Uri redirectUri);

    public delegate void OnHeaderEnumerationDelegate(string header, List<string> values);

    public class HTTPProxy
    {
        public HTTPProxy(Uri address)
        {
            Address = address;
        }

        public Uri Address { get; private set; }
    }

    /// <summary>
    /// One HTTP request. Send runs it on the thread pool; Callback (and OnProgress) run on the main
    /// thread. With UseStreaming the body arrives in fragments of StreamFragmentSize bytes: Callback
    /// runs for each batch, response.GetStreamedFragments() hands the new ones, and the last call
    /// has response.IsStreamingFinished. On error, timeout or abort Callback gets a null response
    /// and State tells why.
    /// </summary>
    public class HTTPRequest
    {
        private static readonly CookieContainer Cookies = new CookieContainer();
        private static readonly Dictionary<string, HttpClient> Clients = new Dictionary<string, HttpClient>();

        private readonly List<KeyValuePair<string, string>> headers = new List<KeyValuePair<string, string>>();
        private readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        private readonly List<BinaryField> binaries = new List<BinaryField>();
        private CancellationTokenSource cancel;
        private int sendCount;

        public HTTPRequest(Uri uri) : this(uri, HTTPMethods.Get, true, null)
        {
        }

        public HTTPRequest(Uri uri, OnRequestFinishedDelegate callback) : this(uri, HTTPMethods.Get, true, callback)
        {
        }

        public HTTPRequest(Uri uri, HTTPMethods methodType, OnRequestFinishedDelegate callback) : this(uri, methodType, true, callback)
        {
        }

        public HTTPRequest(Uri uri, HTTPMethods methodType, bool isKeepAlive, OnRequestFinishedDelegate callback)
        {
            Uri = uri;
            MethodType = methodType;
            IsKeepAlive = isKeepAlive;
            Callback = callback;
        }

        public Uri Uri { get; private set; }
        private HTTPMethods MethodType { get; set; }
        private bool IsKeepAlive { get; set; }
        public OnRequestFinishedDelegate Callback { get; set; }
        public OnDownloadProgressDelegate OnProgress { get; set; }
        public byte[] RawData { get; set; }
        public TimeSpan Timeout { get; set; } = TimeSpan.FromSeconds(60);
        public bool DisableCache { get; set; }
        public bool UseStreaming { get; set; }
        public int StreamFragmentSize { get; set; } = 4 * 1024;
        public bool EnableTimoutForStreaming { get; set; }
        /// <summary>
        /// This stub stores Priority but never reads it, and runs every request at once. BestHTTP
        /// uses Priority to pick queued requests sooner.
        /// </summary>
        public int Priority { get; set; }
        public HTTPProxy Proxy { get; set; }
        public object Tag { get; set; }
        public HTTPRequestStates State { get; private set; }
        public Exception Exception { get; private set; }

        /// <summary>Length of the body: the Content-Length, or the bytes received when there is none.</summary>
        public long DownloadLength { get; private set; }

        public void AddHeader(string name, string value)
        {
            headers.Add(new KeyValuePair<string, string>(name, value));
        }

        public void AddField(string fieldName, string value)
        {
            fields.Add(new KeyValuePair<string, string>(fieldName, value));
        }

        public void AddBinaryData(string fieldName, byte[] content, string fileName, string mimeType)
        {
            binaries.Add(new BinaryField { Name = fieldName, Data = content, FileName = fileName, MimeType = mimeType });
        }

        /// <summary>Forgets headers, fields, binary parts and the raw body.</summary>
        public void Clear()
        {
            headers.Clear();
            fields.Clear();
            binaries.Clear();
            RawData = null;
        }

        /// <summary>Starts (or starts again) the request.</summary>
        public HTTPRequest Send()
        {
            cancel?.Cancel();
            var cts = new CancellationTokenSource();
            cancel = cts;
            int id = Interlocked.Increment(ref sendCount);
            State = HTTPRequestStates.Processing;
            Exception = null;
            DownloadLength = 0;
            Task.Run(() => Run(id, cts));
            return this;
        }

        /// <summary>Stops the request; Callback runs with a null response and State Aborted.</summary>
        public void Abort()
        {
            if (State >= HTTPRequestStates.Finished)
            {
                return;
            }
            int id = Interlocked.Increment(ref sendCount);
            cancel?.Cancel();
            State = HTTPRequestStates.Aborted;
            Finish(id, null, HTTPRequestStates.Aborted, null);
        }

        private bool Current(int id)
        {
            return Volatile.Read(ref sendCount) == id;
        }

        private async Task Run(int id, CancellationTokenSource cts)
        {
            bool timed = !UseStreaming || EnableTimoutForStreaming;
            if (timed)
            {
                cts.CancelAfter(Timeout);
            }
            try
            {
                using (var message = BuildMessage())
                using (var response = await GetClient().SendAsync(message, HttpCompletionOption.ResponseHeadersRead, cts.Token))
                {
                    var resp = new HTTPResponse(response);
                    DownloadLength = response.Content.Headers.ContentLength ?? 0;
                    using (var body = await response.Content.ReadAsStreamAsync(cts.Token))
                    {
                        // Only a successful body streams; an error body comes whole, in one callback.
                        if (UseStreaming && resp.IsSuccess)
                        {
                            await Stream(id, resp, body, cts.Token);
                            return;
                        }
                        var all = new MemoryStream();
                        var buffer = new byte[64 * 1024];
                        int n;
                        while ((n = await body.ReadAsync(buffer, 0, buffer.Length, cts.Token)) > 0)
                        {
                            all.Write(buffer, 0, n);
                            Progress(id, all.Length);
                        }
                        resp.Data = all.ToArray();
                        if (DownloadLength == 0)
                        {
                            DownloadLength = resp.Data.Length;
                        }
                    }
                    Finish(id, resp, HTTPRequestStates.Finished, null);
                }
            }
            catch (OperationCanceledException e)
            {
                // An abort already reported itself; anything else cancelled is the timeout.
                Finish(id, null, HTTPRequestStates.TimedOut, e);
            }
            catch (Exception e)
            {
                Finish(id, null, HTTPRequestStates.Error, e);
            }
        }

        private async Task Stream(int id, HTTPResponse resp, Stream body, CancellationToken token)
        {
            int size = Math.Max(1, StreamFragmentSize);
            var fragment = new byte[size];
            int filled = 0;
            long total = 0;
            int n;
            while ((n = await body.ReadAsync(fragment, filled, size - filled, token)) > 0)
            {
                filled += n;
                total += n;
                if (filled == size)
                {
                    resp.AddFragment(fragment, filled);
                    fragment = new byte[size];
                    filled = 0;
                    Progress(id, total);
                    PostStream(id, resp);
                }
            }
            if (filled > 0)
            {
                resp.AddFragment(fragment, filled);
            }
            if (DownloadLength == 0)
            {
                DownloadLength = total;
            }
            Progress(id, total);
            resp.EndStream();
            if (Current(id))
            {
                State = HTTPRequestStates.Finished;
            }
            PostStream(id, resp);
        }

        private void PostStream(int id, HTTPResponse resp)
        {
            StandIn.Post(() =>
            {
                if (!Current(id) || !resp.TakeFragments())
                {
                    return;
                }
                Callback?.Invoke(this, resp);
            });
        }

        private void Progress(int id, long downloaded)
        {
            long length = DownloadLength > 0 ? DownloadLength : downloaded;
            StandIn.Post(() =>
            {
                if (Current(id))
                {
                    OnProgress?.Invoke(this, downloaded, length);
                }
            });
        }

        private void Finish(int id, HTTPResponse resp, HTTPRequestStates state, Exception e)
        {
            if (!Current(id))
            {
                return;
            }
            State = state;
            Exception = e;
            StandIn.Post(() =>
            {
                if (Current(id))
                {
                    Callback?.Invoke(this, resp);
                }
            });
        }

        private HttpRequestMessage BuildMessage()
        {
            var message = new HttpRequestMessage(new HttpMethod(MethodType.ToString().ToUpperInvariant()), Uri);
            HttpContent content = null;
            if (RawData != null)
            {
                content = new ByteArrayContent(RawData);
            }
            else if (binaries.Count > 0)
            {
                var form = new MultipartFormDataContent();
                foreach (var f in fields)
                {
                    form.Add(new StringContent(f.Value ?? "", Encoding.UTF8), f.Key);
                }
                foreach (var b in binaries)
                {
                    var part = new ByteArrayContent(b.Data ?? new byte[0]);
                    if (!string.IsNullOrEmpty(b.MimeType))
                    {
                        part.Headers.TryAddWithoutValidation("Content-Type", b.MimeType);
                    }
                    form.Add(part, b.Name, string.IsNullOrEmpty(b.FileName) ? b.Name : b.FileName);
                }
                content = form;
            }
            else if (fields.Count > 0)
            {
                content = new FormUrlEncodedContent(fields);
            }
            foreach (var h in headers)
            {
                if (string.Equals(h.Key, "Host", StringComparison.OrdinalIgnoreCase))
                {
                    // The app names the original domain here while sending to the IP; the same host adds nothing.
                    if (!string.Equals(h.Value, Uri.Host, StringComparison.OrdinalIgnoreCase) && !string.IsNullOrEmpty(h.Value))
                    {
                        message.Headers.Host = Uri.IsDefaultPort || h.Value.Contains(":") ? h.Value : h.Value + ":" + Uri.Port;
                    }
                }
                else if (!message.Headers.TryAddWithoutValidation(h.Key, h.Value))
                {
                    if (content == null)
                    {
                        content = new ByteArrayContent(new byte[0]);
                    }
                    content.Headers.Remove(h.Key);
                    content.Headers.TryAddWithoutValidation(h.Key, h.Value);
                }
            }
            if (DisableCache)
            {
                message.Headers.CacheControl = new System.Net.Http.Headers.CacheControlHeaderValue { NoCache = true };
            }
            if (!IsKeepAlive)
            {
                message.Headers.ConnectionClose = true;
            }
            message.Content = content;
            return message;
        }

        private HttpClient GetClient()
        {
            string key = Proxy?.Address?.ToString() ?? "";
            lock (Clients)
            {
                if (!Clients.TryGetValue(key, out var client))
                {
                    var handler = new SocketsHttpHandler
                    {
                        CookieContainer = Cookies,
                        UseCookies = true,
                        ConnectTimeout = TimeSpan.FromSeconds(20),
                        UseProxy = Proxy != null,
                        Proxy = Proxy != null ? new WebProxy(Proxy.Address) : null,
                        AutomaticDecompression = DecompressionMethods.All
                    };
                    client = new HttpClient(handler) { Timeout = System.Threading.Timeout.InfiniteTimeSpan };
                    Clients[key] = client;
                }
                return client;
            }
        }

        private class BinaryField
        {
            public string Name;
            public byte[] Data;
            public string FileName;
            public string MimeType;
        }
    }
}
