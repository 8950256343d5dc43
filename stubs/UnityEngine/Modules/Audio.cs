// Stand-in for UnityEngine (audio: clips hold their samples, sources keep their clip and settings; no sound): written from the callers in src/.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum AudioType { MPEG = 13, AUDIOQUEUE = 24 }

    public sealed class AudioClip : Object
    {
        float[] m_Data = new float[0];
        public int samples { get; private set; }
        public int channels { get; private set; } = 1;
        public int frequency { get; private set; } = 44100;

        public delegate void PCMReaderCallback(float[] data);
        public delegate void PCMSetPositionCallback(int position);

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
            => Create(name, lengthSamples, channels, frequency, stream, null, null);
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream, PCMReaderCallback pcmreadercallback, PCMSetPositionCallback pcmsetpositioncallback)
        {
            var c = new AudioClip { name = name, samples = lengthSamples, channels = Math.Max(1, channels), frequency = frequency };
            c.m_Data = new float[Math.Max(0, lengthSamples) * c.channels];
            pcmreadercallback?.Invoke(c.m_Data);
            return c;
        }
    }

    public class AudioSource : Behaviour
    {
        AudioClip m_Clip;
        public bool loop;
        public bool mute;

        public AudioClip clip { get => m_Clip; set { if (m_Clip != value) Stop(); m_Clip = value; } }

        /// <summary>
        /// Play, PlayOneShot and Stop do nothing in this stub, so no sound ever plays. Unity starts
        /// or stops the source's audio output.
        /// </summary>
        public void Play() { }
        public void PlayOneShot(AudioClip clip) { }
        public void Stop() { }
    }
}
