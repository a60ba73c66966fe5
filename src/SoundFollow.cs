using UnityEngine;

/// <summary>
/// Plays the AudioSource on this object. It stays silent while sound is off ("Sound" in
/// PlayerPrefs, as SoundManager keeps it: 0 is off).
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class SoundFollow : MonoBehaviour
{
    public void PlaySound()
    {
        if (PlayerPrefs.GetInt("Sound", 1) == 0)
        {
            return;
        }
        GetComponent<AudioSource>().Play();
    }

    public void StopSound()
    {
        GetComponent<AudioSource>().Stop();
    }
}
