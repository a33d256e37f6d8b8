// Stands in for Unity's engine: AudioClip and AudioSource (playing logs "audio: <clip name>").
namespace UnityEngine
{
    /// <summary>
    /// Audio is only logged and never heard here: playing writes the clip's name to the host log,
    /// and Create's channels and stream and PlayOneShot's volumeScale are ignored, unlike Unity.
    /// </summary>
    public sealed class AudioClip : Object
    {
        [SerializeField] int m_Samples;
        [SerializeField] int m_Frequency;

        public float length => m_Frequency > 0 ? (float)m_Samples / m_Frequency : 0f;

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, m_Samples = lengthSamples, m_Frequency = frequency };
        }
    }

    public sealed class AudioSource : Behaviour
    {
        AudioClip m_Clip;
        float m_Volume = 1f;
        [System.NonSerialized] bool m_Playing;
        [System.NonSerialized] double m_Started;

        public AudioClip clip
        {
            get { return m_Clip; }
            set { m_Clip = value; }
        }

        public float volume
        {
            get { return m_Volume; }
            set { m_Volume = Mathf.Clamp01(value); }
        }

        // Playing until the clip's length has passed (audio runs in real time).
        public bool isPlaying => m_Playing && m_Clip != null && isActiveAndEnabled && Time.s_Unscaled - m_Started < m_Clip.length;

        public void Play()
        {
            if (!isActiveAndEnabled)
            {
                Debug.LogWarning("Can not play a disabled audio source");
                return;
            }
            m_Playing = m_Clip != null;
            m_Started = Time.s_Unscaled;
            if (m_Clip != null)
            {
                EngineHost.Log("audio: " + m_Clip.name);
            }
        }

        public void PlayOneShot(AudioClip clip) => PlayOneShot(clip, 1f);

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (!isActiveAndEnabled)
            {
                Debug.LogWarning("Can not play a disabled audio source");
                return;
            }
            if (clip != null)
            {
                EngineHost.Log("audio: " + clip.name);
            }
        }

        public void Stop() => m_Playing = false;
    }
}
