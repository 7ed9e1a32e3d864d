/*
 * Seeds the music_on and sound_on preferences to 1 on Awake, but only when absent, so saved
 * choices are never overwritten.
 */
using UnityEngine;

/// <summary>
/// Stores the initial PlayerPrefs
/// </summary>
public class InitialPlayerPrefs : MonoBehaviour
{
    void Awake()
    {
        if (!PlayerPrefs.HasKey("music_on"))
        {
            PlayerPrefs.SetInt("music_on", 1);
        }

        if (!PlayerPrefs.HasKey("sound_on"))
        {
            PlayerPrefs.SetInt("sound_on", 1);
        }
    }
}
