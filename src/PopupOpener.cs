using UnityEngine;
using Stores;


public class PopupOpener : MonoBehaviour
{
    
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
    /// Calls Open rather than PopupOpen, so this popup stays until its Close is called.
    /// </summary>
    public virtual void OpenPopup()
    {//MainExitPopup butonun scripti
        // Create a popup object
        GameObject popup = (GameObject)Instantiate(popupPrefab);
        popup.SetActive(true);

        // Tween-able scale setup
        popup.transform.localScale = Vector3.zero;

        // Add popup to the canvas
        popup.transform.SetParent(m_canvas.transform, false);

        // Open the popup
        popup.GetComponent<MainPopup>().Open();
    }
}
