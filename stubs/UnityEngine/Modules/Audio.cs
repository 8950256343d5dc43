// Stand-in for UnityEngine (audio: sources keep their state, isPlaying follows Play/Pause/Stop and the clip's length; no sound): written from the callers in src/.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum AudioType { UNKNOWN = 0, ACC = 1, AIFF = 2, IT = 10, MOD = 12, MPEG = 13, OGGVORBIS = 14, S3M = 17, WAV = 20, XM = 21, XMA = 22, VAG = 23, AUDIOQUEUE = 24 }
    public enum AudioDataLoadState { Unloaded = 0, Loading = 1, Loaded = 2, Failed = 3 }
    public enum AudioClipLoadType { DecompressOnLoad = 0, CompressedInMemory = 1, Streaming = 2 }
    public enum AudioRolloffMode { Logarithmic = 0, Linear = 1, Custom = 2 }
    public enum AudioSpeakerMode { Mono = 1, Stereo = 2, Quad = 3, Surround = 4, Mode5point1 = 5, Mode7point1 = 6, Prologic = 7 }

    public sealed class AudioClip : Object
    {
        float[] m_Data = new float[0];
        public int samples { get; private set; }
        public int channels { get; private set; } = 1;
        public int frequency { get; private set; } = 44100;
        public float length => frequency > 0 ? (float)samples / frequency : 0f;
        public bool preloadAudioData => true;
        public bool loadInBackground => false;
        public AudioClipLoadType loadType => AudioClipLoadType.DecompressOnLoad;
        public AudioDataLoadState loadState => AudioDataLoadState.Loaded;
        public bool ambisonic => false;

        public delegate void PCMReaderCallback(float[] data);
        public delegate void PCMSetPositionCallback(int position);

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
            => Create(name, lengthSamples, channels, frequency, stream, null, null);
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream, PCMReaderCallback pcmreadercallback)
            => Create(name, lengthSamples, channels, frequency, stream, pcmreadercallback, null);
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream, PCMReaderCallback pcmreadercallback, PCMSetPositionCallback pcmsetpositioncallback)
        {
            var c = new AudioClip { name = name, samples = lengthSamples, channels = Math.Max(1, channels), frequency = frequency };
            c.m_Data = new float[Math.Max(0, lengthSamples) * c.channels];
            pcmreadercallback?.Invoke(c.m_Data);
            return c;
        }

        public bool GetData(float[] data, int offsetSamples)
        {
            int start = offsetSamples * channels;
            for (int i = 0; i < data.Length; i++) data[i] = m_Data.Length > 0 ? m_Data[(start + i) % m_Data.Length] : 0f;
            return true;
        }
        public bool SetData(float[] data, int offsetSamples)
        {
            int start = offsetSamples * channels;
            for (int i = 0; i < data.Length && m_Data.Length > 0; i++) m_Data[(start + i) % m_Data.Length] = data[i];
            return true;
        }
        public bool LoadAudioData() => true;
        public bool UnloadAudioData() => true;
    }

    public class AudioSource : Behaviour
    {
        AudioClip m_Clip;
        float playStartedAt = -1f, pausedAt = -1f, timeAtStart;
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop;
        public bool mute;
        public bool playOnAwake = true;
        public bool ignoreListenerPause, ignoreListenerVolume, bypassEffects, bypassListenerEffects, bypassReverbZones;
        public float spatialBlend;
        public float panStereo;
        public float dopplerLevel = 1f;
        public float spread;
        public int priority = 128;
        public float minDistance = 1f, maxDistance = 500f;
        public AudioRolloffMode rolloffMode;
        public Audio.AudioMixerGroup outputAudioMixerGroup;

        public AudioClip clip { get => m_Clip; set { if (m_Clip != value) Stop(); m_Clip = value; } }

        float Elapsed => playStartedAt < 0f ? 0f : ((pausedAt >= 0f ? pausedAt : Time.time) - playStartedAt) * Math.Abs(pitch) + timeAtStart;

        public bool isPlaying
        {
            get
            {
                if (playStartedAt < 0f || pausedAt >= 0f) return false;
                if (!loop && (m_Clip == null || Elapsed >= m_Clip.length)) { playStartedAt = -1f; return false; }
                return true;
            }
        }
        public float time
        {
            get
            {
                if (m_Clip == null || playStartedAt < 0f) return timeAtStart;
                float len = m_Clip.length;
                float t = Elapsed;
                return len > 0f ? (loop ? t % len : Math.Min(t, len)) : 0f;
            }
            set
            {
                timeAtStart = value;
                if (playStartedAt >= 0f) { playStartedAt = pausedAt >= 0f ? pausedAt : Time.time; }
            }
        }
        public int timeSamples { get => m_Clip != null ? (int)(time * m_Clip.frequency) : 0; set => time = m_Clip != null && m_Clip.frequency > 0 ? (float)value / m_Clip.frequency : 0f; }

        public void Play() { timeAtStart = 0f; playStartedAt = Time.time; pausedAt = -1f; }
        public void Play(ulong delay) => Play();
        public void PlayDelayed(float delay) => Play();
        public void PlayScheduled(double time) => Play();
        public void PlayOneShot(AudioClip clip) { }
        public void PlayOneShot(AudioClip clip, float volumeScale) { }
        public void Pause() { if (playStartedAt >= 0f && pausedAt < 0f) pausedAt = Time.time; }
        public void UnPause()
        {
            if (pausedAt < 0f) return;
            timeAtStart = Elapsed;
            playStartedAt = Time.time;
            pausedAt = -1f;
        }
        public void Stop() { playStartedAt = -1f; pausedAt = -1f; timeAtStart = 0f; }
        public void GetOutputData(float[] samples, int channel) => Array.Clear(samples, 0, samples.Length);
        public void GetSpectrumData(float[] samples, int channel, FFTWindow window) => Array.Clear(samples, 0, samples.Length);

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { }
    }

    public enum FFTWindow { Rectangular = 0, Triangle = 1, Hamming = 2, Hanning = 3, Blackman = 4, BlackmanHarris = 5 }

    public class AudioListener : Behaviour
    {
        public static float volume = 1f;
        public static bool pause;
        public static void GetOutputData(float[] samples, int channel) => Array.Clear(samples, 0, samples.Length);
        public static void GetSpectrumData(float[] samples, int channel, FFTWindow window) => Array.Clear(samples, 0, samples.Length);
    }

    // no microphone here: Start gives a silent clip of the length asked for
    public static class Microphone
    {
        static readonly Dictionary<string, (AudioClip clip, float startedAt, bool loop)> recording = new Dictionary<string, (AudioClip, float, bool)>();
        public static string[] devices => new[] { "Default Microphone" };

        public static AudioClip Start(string deviceName, bool loop, int lengthSec, int frequency)
        {
            var clip = AudioClip.Create("Microphone", Math.Max(1, lengthSec) * frequency, 1, frequency, false);
            recording[deviceName ?? ""] = (clip, Time.realtimeSinceStartup, loop);
            return clip;
        }
        public static void End(string deviceName) => recording.Remove(deviceName ?? "");
        public static bool IsRecording(string deviceName)
        {
            if (!recording.TryGetValue(deviceName ?? "", out var r)) return false;
            if (!r.loop && Time.realtimeSinceStartup - r.startedAt >= r.clip.length) { recording.Remove(deviceName ?? ""); return false; }
            return true;
        }
        public static int GetPosition(string deviceName)
        {
            if (!recording.TryGetValue(deviceName ?? "", out var r)) return 0;
            int pos = (int)((Time.realtimeSinceStartup - r.startedAt) * r.clip.frequency);
            return r.clip.samples > 0 ? (r.loop ? pos % r.clip.samples : Math.Min(pos, r.clip.samples)) : 0;
        }
        public static void GetDeviceCaps(string deviceName, out int minFreq, out int maxFreq) { minFreq = 0; maxFreq = 0; }
    }

    public struct AudioConfiguration
    {
        public AudioSpeakerMode speakerMode;
        public int dspBufferSize, sampleRate, numRealVoices, numVirtualVoices;
    }

    public static class AudioSettings
    {
        static AudioConfiguration config = new AudioConfiguration { speakerMode = AudioSpeakerMode.Stereo, dspBufferSize = 1024, sampleRate = 44100, numRealVoices = 32, numVirtualVoices = 512 };
        public static int outputSampleRate => config.sampleRate;
        public static AudioSpeakerMode driverCapabilities => AudioSpeakerMode.Stereo;
        public static AudioSpeakerMode speakerMode { get => config.speakerMode; set => config.speakerMode = value; }
        public static double dspTime => Time.realtimeSinceStartup;
        public static AudioConfiguration GetConfiguration() => config;
        public static bool Reset(AudioConfiguration c) { config = c; return true; }
        public static void GetDSPBufferSize(out int bufferLength, out int numBuffers) { bufferLength = config.dspBufferSize; numBuffers = 4; }
        public delegate void AudioConfigurationChangeHandler(bool deviceWasChanged);
        public static event AudioConfigurationChangeHandler OnAudioConfigurationChanged;
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> values = new Dictionary<string, float>();
        public bool SetFloat(string name, float value) { values[name] = value; return true; }
        public bool GetFloat(string name, out float value) => values.TryGetValue(name, out value);
        public AudioMixerGroup[] FindMatchingGroups(string subPath) => new AudioMixerGroup[0];
    }
    public class AudioMixerGroup : Object
    {
        public AudioMixer audioMixer { get; internal set; }
    }
}
