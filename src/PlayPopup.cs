using UnityEngine;


/// <summary>
/// Level popup: opens, closes and backs itself as MainPopup does, and shows the stars obtained.
/// </summary>
public class PlayPopup : MainPopup
{
    public GameObject[] stars;

    /// <summary>
    /// Shows the first starsObtained star images and hides the rest.
    /// </summary>
    public void SetAchievedStars(int starsObtained)
    {
        for (int i = 0; i < stars.Length; i++)
        {
            stars[i].SetActive(i < starsObtained);
        }
    }
}
