// Stand-in for UnityEngine.Video (VideoPlayer: nothing is decoded; preparing, playing, pausing and the clip's end run on the game clock): written from the callers in src/.
using System;
using System.IO;

namespace UnityEngine.Video
{
    /// <summary>
    /// Plays no video: Prepare posts its completion, Play advances a time counter by the game clock
    /// times playbackSpeed, and loopPointReached fires once that time passes the length. The length
    /// comes from the VideoClip, from a local MP4's movie header, or is 10 s for web URLs and
    /// headerless files.
    /// </summary>
    public enum VideoSource { VideoClip = 0, Url = 1 }
    public enum VideoRenderMode { RenderTexture = 2, MaterialOverride = 3}
    public enum VideoAspectRatio { FitHorizontally = 2}
    public enum VideoAudioOutputMode { None = 0}

    public sealed class VideoClip : Object
    {
        /// <summary>
        /// Every clip is 10 s long here unless set from inside this assembly, whereas in Unity the
        /// length comes from the imported video.
        /// </summary>
        public double length { get; internal set; } = 10.0;
    }

    public sealed class VideoPlayer : Behaviour
    {
        public delegate void EventHandler(VideoPlayer source);
        public delegate void ErrorEventHandler(VideoPlayer source, string message);

        public event EventHandler prepareCompleted;
        public event EventHandler started;
        public event EventHandler loopPointReached;
        public event ErrorEventHandler errorReceived;

        public VideoSource source;
        public string url = "";
        public VideoClip clip;
        public VideoRenderMode renderMode = VideoRenderMode.MaterialOverride;
        public RenderTexture targetTexture;
        public VideoAspectRatio aspectRatio = VideoAspectRatio.FitHorizontally;
        public VideoAudioOutputMode audioOutputMode;
        public bool isLooping;
        public bool skipOnDrop = true;
        public bool waitForFirstFrame = true;
        public float playbackSpeed = 1f;

        bool prepared, preparing, playing, paused;
        string preparedUrl;
        VideoClip preparedClip;
        double m_Time, m_Length;
        bool ticking;

        public bool isPrepared => prepared;
        public bool isPaused => paused || (prepared && !playing);

        public void Prepare()
        {
            if (preparing) return;
            if (prepared && SameSource()) { StandIn.Post(() => prepareCompleted?.Invoke(this)); return; }
            preparing = true;
            prepared = false;
            StandIn.Post(FinishPrepare);
        }

        bool SameSource() => source == VideoSource.Url || (clip == null && !string.IsNullOrEmpty(url)) ? preparedUrl == url : preparedClip == clip;

        void FinishPrepare()
        {
            preparing = false;
            if (!this) return;
            bool useUrl = source == VideoSource.Url || (clip == null && !string.IsNullOrEmpty(url));
            if (!useUrl && clip != null)
            {
                m_Length = clip.length;
            }
            else if (!string.IsNullOrEmpty(url))
            {
                string path = url.StartsWith("file://") ? new Uri(url).LocalPath : url;
                bool web = url.StartsWith("http://") || url.StartsWith("https://");
                if (!web && !File.Exists(path))
                {
                    errorReceived?.Invoke(this, "Cannot read file " + url);
                    return;
                }
                // the length from a local MP4's movie header; 10 s otherwise
                m_Length = !web ? Mp4Duration(path) : 10.0;
            }
            else
            {
                errorReceived?.Invoke(this, "No video source");
                return;
            }
            preparedUrl = url;
            preparedClip = clip;
            prepared = true;
            m_Time = 0.0;
            prepareCompleted?.Invoke(this);
        }

        public void Play()
        {
            if (!prepared)
            {
                EventHandler onPrepared = null;
                onPrepared = s => { prepareCompleted -= onPrepared; Play(); };
                prepareCompleted += onPrepared;
                Prepare();
                return;
            }
            if (playing && !paused) return;
            bool starting = !playing;
            playing = true;
            paused = false;
            EnsureTicking();
            if (starting) started?.Invoke(this);
        }
        public void Pause()
        {
            if (!prepared) return;
            if (!playing) playing = true;
            paused = true;
        }
        public void Stop()
        {
            playing = false;
            paused = false;
            prepared = false;
            m_Time = 0.0;
        }

        void EnsureTicking()
        {
            if (ticking) return;
            ticking = true;
            ModuleTicker.Add(() =>
            {
                if (!this || !playing) { ticking = false; return true; }
                if (paused || !isActiveAndEnabled) return false;
                m_Time += Time.deltaTime * playbackSpeed;
                if (m_Length > 0 && m_Time >= m_Length)
                {
                    if (isLooping) m_Time %= m_Length;
                    else { m_Time = m_Length; playing = false; }
                    loopPointReached?.Invoke(this);
                    if (!playing) { ticking = false; return true; }
                }
                return false;
            });
        }

        static double Mp4Duration(string path)
        {
            try
            {
                var data = File.ReadAllBytes(path);
                for (int i = 4; i + 24 < data.Length; i++)
                {
                    if (data[i] != 'm' || data[i + 1] != 'v' || data[i + 2] != 'h' || data[i + 3] != 'd') continue;
                    int v = data[i + 4];
                    int p = i + 8;
                    uint BE32(int o) => (uint)(data[o] << 24 | data[o + 1] << 16 | data[o + 2] << 8 | data[o + 3]);
                    if (v == 1)
                    {
                        uint scale1 = BE32(p + 16);
                        ulong dur1 = (ulong)BE32(p + 20) << 32 | BE32(p + 24);
                        return scale1 > 0 ? dur1 / (double)scale1 : 10.0;
                    }
                    uint scale = BE32(p + 8), dur = BE32(p + 12);
                    return scale > 0 ? dur / (double)scale : 10.0;
                }
            }
            catch (IOException) { }
            return 10.0;
        }
    }
}
