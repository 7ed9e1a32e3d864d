using UnityEngine;
using System.Collections;


/// <summary>
/// On "BackgroundMusic": plays the music unless music_on is 0, and fades it for popups
/// (MuteBackgroundMusic).
/// </summary>
public class BackgroundMusic : MonoBehaviour
{
    private AudioSource m_audio;
    // Each fade takes a new number; an older fade stops when a newer one starts.
    private int m_fade;

    private void Awake()
    {
        m_audio = GetComponent<AudioSource>();
    }

    private void Start()
    {
        if (PlayerPrefs.GetInt("music_on", 1) != 0)
        {
            m_audio.Play();
        }
    }

    public void FadeOut()
    {
        StartCoroutine(Fade(0f));
    }

    public void FadeIn()
    {
        StartCoroutine(Fade(1f));
    }

    // Moves the volume a tenth every 0.05 s: half a second from full to silent.
    IEnumerator Fade(float volume)
    {
        int fade = ++m_fade;
        while (fade == m_fade && m_audio.volume != volume)
        {
            m_audio.volume = Mathf.MoveTowards(m_audio.volume, volume, 0.1f);
            yield return new WaitForSeconds(0.05f);
        }
    }
}
