// Stand-in for BestHTTP's HTTPResponse: written from the callers in src/.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using UnityEngine;

namespace BestHTTP
{
    public class HTTPResponse : IDisposable
    {
        private readonly List<byte[]> pending = new List<byte[]>();
        private List<byte[]> handed = new List<byte[]>();
        private bool streamEnded;
        private bool finishedHanded;
        private Texture2D texture;
        private string text;

        internal HTTPResponse(HttpResponseMessage response)
        {
            StatusCode = (int)response.StatusCode;
            Message = response.ReasonPhrase ?? "";
            Headers = new Dictionary<string, List<string>>();
            foreach (var h in response.Headers)
            {
                AddHeaders(h.Key, h.Value);
            }
            foreach (var h in response.Content.Headers)
            {
                AddHeaders(h.Key, h.Value);
            }
        }

        private void AddHeaders(string name, IEnumerable<string> values)
        {
            name = name.ToLowerInvariant();
            if (!Headers.TryGetValue(name, out var list))
            {
                list = new List<string>();
                Headers[name] = list;
            }
            list.AddRange(values);
        }

        public int StatusCode { get; private set; }
        public string Message { get; private set; }

        /// <summary>Status 2xx, or 304 Not Modified.</summary>
        public bool IsSuccess
        {
            get { return (StatusCode >= 200 && StatusCode < 300) || StatusCode == 304; }
        }

        /// <summary>Header values by lower-case name.</summary>
        public Dictionary<string, List<string>> Headers { get; private set; }

        public byte[] Data { get; internal set; }

        public string DataAsText
        {
            get
            {
                if (text == null && Data != null)
                {
                    text = Encoding.UTF8.GetString(Data);
                }
                return text;
            }
        }

        public Texture2D DataAsTexture2D
        {
            get
            {
                if (texture == null && Data != null)
                {
                    texture = new Texture2D(0, 0);
                    texture.LoadImage(Data);
                }
                return texture;
            }
        }

        public string GetFirstHeaderValue(string name)
        {
            return Headers.TryGetValue(name.ToLowerInvariant(), out var list) && list.Count > 0 ? list[0] : null;
        }

        /// <summary>True in the last streaming callback.</summary>
        public bool IsStreamingFinished { get; private set; }

        /// <summary>The fragments that arrived since the last callback.</summary>
        public List<byte[]> GetStreamedFragments()
        {
            // After the first call in a callback, a second call returns an empty list here.
            // BestHTTP returns null when no fragments are waiting.
            var r = handed;
            handed = new List<byte[]>();
            return r;
        }

        internal void AddFragment(byte[] buffer, int count)
        {
            var fragment = new byte[count];
            Buffer.BlockCopy(buffer, 0, fragment, 0, count);
            lock (pending)
            {
                pending.Add(fragment);
            }
        }

        internal void EndStream()
        {
            lock (pending)
            {
                streamEnded = true;
            }
        }

        /// <summary>Moves the waiting fragments to the callback; false when there is nothing to report.</summary>
        internal bool TakeFragments()
        {
            lock (pending)
            {
                if (finishedHanded)
                {
                    return false;
                }
                handed = new List<byte[]>(pending);
                pending.Clear();
                IsStreamingFinished = streamEnded;
                finishedHanded = streamEnded;
                return handed.Count > 0 || streamEnded;
            }
        }

        /// <summary>
        /// This Dispose is empty, while BestHTTP's frees the response's resources.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
