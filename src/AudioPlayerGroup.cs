using UnityEngine;

/// <summary>
/// A set of named sounds: each child AudioPlayer is found by its GameObject name.
/// </summary>
public class AudioPlayerGroup : MonoBehaviour
{
    /// <summary>
    /// An unknown or empty key plays nothing.
    /// </summary>
    public void Play(string key)
    {
        AudioPlayer player = GetAudioPlayer(key);
        if (player != null)
        {
            player.Play();
        }
    }

    public AudioPlayer GetAudioPlayer(string key)
    {
        foreach (AudioPlayer player in GetComponentsInChildren<AudioPlayer>())
        {
            if (player.name == key)
            {
                return player;
            }
        }
        return null;
    }
}
