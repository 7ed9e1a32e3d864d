using UnityEngine;

/// <summary>
/// This script automatically muted background music when a popup is open
/// </summary>
public class MuteBackgroundMusic : MonoBehaviour
{
    private BackgroundMusic m_bgMusic;

    /// <summary>
    /// Fades the music out when the popup is created. OnDestroy fades it back in, however the popup
    /// is removed.
    /// </summary>
    private void Awake()
    {
        GameObject musicObject = GameObject.Find("BackgroundMusic");
        // If the music object or its component is missing, m_bgMusic stays null and OnDestroy does
        // nothing.
        if (musicObject != null)
        {
            m_bgMusic = musicObject.GetComponent<BackgroundMusic>();
            if (m_bgMusic != null)
            {
                m_bgMusic.FadeOut();
            }
        }
    }

    private void OnDestroy()
    {
        if (m_bgMusic != null)
        {
            m_bgMusic.FadeIn();
        }
    }
}
