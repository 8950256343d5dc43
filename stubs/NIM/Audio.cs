// Stand-in for the NetEase IM SDK's audio module (NIMAudio): written from the callers in src/; no microphone, so a capture is a silent AMR file as long as the capture lasted.
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace NIMAudio
{
    public enum NIMAudioType
    {
        kNIMAudioAMR = 1
    }

    public delegate void StatusCallbackDelegate(int resCode);

    public delegate void PlayCallbackDelegate(int resCode, string filePath);

    public delegate void StopCaptureCallbackDelegate(int resCode, string filePath, string fileExt, int fileSize, int audioDuration);

    public delegate void CaptureVolumeCallbackDelegate(int volume);

    public delegate void GetCaptureDevicesCallbackDelegate(int resCode, string devicesJson);

    /// <summary>Record and play voice clips; callbacks run on the main thread with code 200 for success.</summary>
    public static class AudioAPI
    {
        private static readonly byte[] AmrHeader = { (byte)'#', (byte)'!', (byte)'A', (byte)'M', (byte)'R', (byte)'\n' };
        private const byte AmrNoData = 0x7C; // one 20 ms frame without speech

        private static string folder;
        private static StatusCallbackDelegate startCaptureCb;
        private static StopCaptureCallbackDelegate stopCaptureCb;
        private static StatusCallbackDelegate cancelCaptureCb;
        private static PlayCallbackDelegate startPlayCb;
        private static PlayCallbackDelegate playEndCb;
        private static DateTime captureStart;
        private static bool capturing;
        private static CancellationTokenSource playing;

        public static bool InitModule(string userDataPath)
        {
            folder = Path.Combine(string.IsNullOrEmpty(userDataPath) ? Path.GetTempPath() : userDataPath, "audio");
            return true;
        }

        public static bool UninitModule()
        {
            StopPlayAudio();
            capturing = false;
            return true;
        }

        public static void RegStartCaptureCb(StatusCallbackDelegate cb) { startCaptureCb = cb; }

        public static void RegStopCaptureCb(StopCaptureCallbackDelegate cb) { stopCaptureCb = cb; }

        public static void RegCancelCaptureCb(StatusCallbackDelegate cb) { cancelCaptureCb = cb; }

        public static void RegStartPlayCb(PlayCallbackDelegate cb) { startPlayCb = cb; }

        public static void RegPlayEndCb(PlayCallbackDelegate cb) { playEndCb = cb; }

        /// <summary>
        /// StartCapture ignores all four arguments and reads no device. It only notes the start
        /// time and posts code 200. The SDK, by contrast, records from the chosen capture device in
        /// the requested format.
        /// </summary>
        public static bool StartCapture(int audioFormat, int volume, int loudness, string captureDevice)
        {
            capturing = true;
            captureStart = DateTime.UtcNow;
            UnityEngine.StandIn.Post(() => startCaptureCb?.Invoke(200));
            return true;
        }

        /// <summary>Writes the clip (silent AMR frames for the time since StartCapture) and reports its path, size and length in ms.</summary>
        public static bool StopCapture()
        {
            if (!capturing)
            {
                return false;
            }
            capturing = false;
            int duration = (int)(DateTime.UtcNow - captureStart).TotalMilliseconds;
            Directory.CreateDirectory(folder ?? (folder = Path.Combine(Path.GetTempPath(), "audio")));
            string path = Path.Combine(folder, Guid.NewGuid().ToString("N") + ".amr");
            var data = new byte[AmrHeader.Length + duration / 20];
            Buffer.BlockCopy(AmrHeader, 0, data, 0, AmrHeader.Length);
            for (int i = AmrHeader.Length; i < data.Length; i++)
            {
                data[i] = AmrNoData;
            }
            File.WriteAllBytes(path, data);
            UnityEngine.StandIn.Post(() => stopCaptureCb?.Invoke(200, path, ".amr", data.Length, duration));
            return true;
        }

        public static bool CancelCapture()
        {
            capturing = false;
            UnityEngine.StandIn.Post(() => cancelCaptureCb?.Invoke(200));
            return true;
        }

        /// <summary>"Plays" the clip for its length (20 ms per AMR frame), then reports the end.</summary>
        public static bool PlayAudio(string filePath, NIMAudioType audioFormat)
        {
            StopPlayAudio();
            if (!File.Exists(filePath))
            {
                UnityEngine.StandIn.Post(() => playEndCb?.Invoke(404, filePath));
                return false;
            }
            long frames = Math.Max(0, new FileInfo(filePath).Length - AmrHeader.Length);
            var cts = new CancellationTokenSource();
            playing = cts;
            UnityEngine.StandIn.Post(() => startPlayCb?.Invoke(200, filePath));
            Task.Delay(TimeSpan.FromMilliseconds(frames * 20), cts.Token).ContinueWith(t =>
            {
                if (!t.IsCanceled)
                {
                    UnityEngine.StandIn.Post(() => playEndCb?.Invoke(200, filePath));
                }
            });
            return true;
        }

        public static bool StopPlayAudio()
        {
            playing?.Cancel();
            playing = null;
            return true;
        }
    }
}
