using UnityEngine;

/// <summary>
/// Uses popupPrefab and m_canvas inherited from PopupOpener.
/// </summary>
public class PlayPopupOpener : PopupOpener
{
    public int starsObtained = 0; // temporary

    /// <summary>
    /// Opens the popup with our custom function
    /// </summary>
    public override void OpenPopup()
    {
        GameObject popup = (GameObject)Instantiate(popupPrefab);
        popup.SetActive(true);

        // Tween-able scale setup
        popup.transform.localScale = Vector3.zero;

        // Add popup to the canvas
        popup.transform.SetParent(m_canvas.transform, false);

        // Open the popup and update score
        PlayPopup popupScript = popup.GetComponent<PlayPopup>();
        popupScript.Open();
        // Stars are applied after Open, from the inspector value of starsObtained (0 by default).
        popupScript.SetAchievedStars(starsObtained);
    }
}
