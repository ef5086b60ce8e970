using UnityEngine;

/// <summary>
/// Keeps the song's AudioSource at the volume set in the main menu while enabled.
/// </summary>
public class MusicVolume : MonoBehaviour
{
    public float volume = 1f;
    AudioSource song;

    void Start()
    {
        song = GetComponent<AudioSource>();
        if (PlayerPrefs.HasKey("MusicVolume"))
        {
            volume = PlayerPrefs.GetFloat("MusicVolume");
        }
    }
    void Update()
    {
        song.volume = volume;
    }
}
