using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays one of its clips through the AudioSource on its object.
/// </summary>
public class AudioPlayer : MonoBehaviour
{
    [SerializeField] List<AudioClip> clips = new List<AudioClip>();

    private AudioSource source;

    void Awake()
    {
        source = GetComponent<AudioSource>();
    }

    public void ClearAudioClips()
    {
        clips.Clear();
    }

    public void AddAudioClip(AudioClip clip)
    {
        clips.Add(clip);
    }

    /// <summary>
    /// A random clip when it holds several; nothing when it holds none.
    /// </summary>
    public void Play()
    {
        if (clips.Count == 0)
        {
            return;
        }
        source.clip = clips[TNRandom.RandBetweenInt(0, clips.Count - 1)];
        source.Play();
    }
}
