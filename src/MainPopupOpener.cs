using UnityEngine;
using Stores;

/// <summary>
/// Opens the level buy popup for the selected level.
/// </summary>
public class MainPopupOpener : MonoBehaviour
{
    //PopupOpenermainMenu butonun scripti
    public GameObject popupPrefab;

    /// <summary>
    /// Quick references
    /// </summary>
    protected Canvas m_canvas;

    // Use this for initialization
    protected void Start()
    {
        // Cache
        m_canvas = GameObject.Find("Canvas").GetComponent<Canvas>();
    }

    /// <summary>
    /// gelen becomes the item number in LevelBuyPopup.Open: 2 to 9 for vehicles, 10 to 17 for maps.
    /// The prefab must carry LevelBuyPopup.
    /// </summary>
    public virtual void OpenPopup(int gelen)
    {
        // Create a popup object
        GameObject popup = (GameObject)Instantiate(popupPrefab);
        popup.SetActive(true);

        // Tween-able scale setup
        popup.transform.localScale = Vector3.zero;

        // Add popup to the canvas
        popup.transform.SetParent(m_canvas.transform, false);

        // Open the popup
        popup.GetComponent<LevelBuyPopup>().Open(gelen);
    }
}
