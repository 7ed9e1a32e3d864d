using UnityEngine;
using Stores;
using Chronos;
using UnityEngine.UI;
using System.Collections;
using MadLevelManager;


/// <summary>
/// Used both by the exit popup (opened with Open, removed by Close) and by the purchase
/// confirmation (opened with PopupOpen, which removes itself).
/// </summary>
public class MainPopup : MonoBehaviour
{
    private GameObject m_background;
    public Color backgroundColor = new Color(0.0392f, 0.0392f, 0.0392f, 0.6f);
    private MadDragStopDraggable slider;
    private Kontrol kontroler;

    private void Start()
    {
        kontroler = GameObject.Find("Kodlar").GetComponent<Kontrol>();
    }

    /// <summary>
    /// Application.Quit has no effect in the Unity editor.
    /// </summary>
    public void exitgame()
    {
        Application.Quit();
       
    }


    public void Open()
    {
        // Add background for fading effect
        AddBackground();

        // No slider is looked up in "LevelSec". RunPopupDestroy checks the same scene name, so it
        // never touches an unset slider.
        if (Application.loadedLevelName != "LevelSec")
        {
            slider = GameObject.Find("Draggable").GetComponent<MadDragStopDraggable>();
            slider.enabled = false;
        }
    }


    /// <summary>
    /// Adds no backdrop. After 3 s the popup is destroyed without a close animation.
    /// </summary>
    public void PopupOpen()
    {
        slider = GameObject.Find("Draggable").GetComponent<MadDragStopDraggable>();
        slider.enabled = false;
        StartCoroutine(RunPopupsil());
    }


    public void Close()
    {
        // Close popup
        Animator anim = GetComponent<Animator>();

        if (anim.GetCurrentAnimatorStateInfo(0).IsName("Open"))
        {
            anim.Play("Close");
        }

        StartCoroutine(RunPopupDestroy());
    }

    /// <summary>
    /// The 0.5 s wait lets the close animation finish before the backdrop and popup are destroyed.
    /// </summary>
    IEnumerator RunPopupDestroy()
    {
        yield return new WaitForSeconds(0.5f);
        Destroy(m_background.GetComponent<Image>().sprite.texture);
        Destroy(m_background.GetComponent<Image>().sprite);
        Destroy(m_background);
        Destroy(gameObject);

        // Must mirror the scene check in Open, because the slider is only assigned outside
        // "LevelSec".
        if (Application.loadedLevelName != "LevelSec") { 
            slider.enabled = true;
            kontroler.anahtar = false;
        }


    }

    IEnumerator RunPopupsil()
    {
        yield return new WaitForSeconds(3f);
        Destroy(gameObject);
        slider.enabled = true;
        kontroler.anahtar = false;
    }

    /*  ================================================================================================   */
    /*  Private Methods   ==============================================================================   */

    // This function adds an image that covers the whole screen,inspired by UI Tools package from Unity
    private void AddBackground()
    {
        // Render a 1x1 texture
        Texture2D tex = new Texture2D(1, 1);
        tex.SetPixel(0, 0, backgroundColor);
        tex.Apply();

        // Create a temporary game object for the background
        m_background = new GameObject("PopupBackground");

        // Add image component
        Image image = m_background.AddComponent<Image>();

        // Create a sprite out of the generated 1x1 texture
        Rect rect = new Rect(0, 0, tex.width, tex.height);
        Sprite sprite = Sprite.Create(tex, rect, new Vector2(0.5f, 0.5f), 1f);

        // Apply texture and sprite to image component
        image.material.mainTexture = tex;
        image.sprite = sprite;

        // Cache for easy access 
        Color c = image.color;
        image.color = c;
        image.canvasRenderer.SetAlpha(0.0f); // Start from Alpha 0
        image.CrossFadeAlpha(1f, 0.4f, false); // Tween Alpha to 1

        // The background must be under other layered objects inside the canvas (foreground)
        GameObject parentCanvas = GameObject.Find("Canvas");
        m_background.transform.localScale = Vector3.one;
        m_background.GetComponent<RectTransform>().sizeDelta = parentCanvas.GetComponent<RectTransform>().sizeDelta;

        // Make the canvas the parent
        m_background.transform.SetParent(parentCanvas.transform, false);

        // ... also make it come before this popup ONLY. Other layered objects must stay on top of the background.
        m_background.transform.SetSiblingIndex(transform.GetSiblingIndex());
    }

    private void RemoveBackground()
    {
        // Fade out image
        Image image = m_background.GetComponent<Image>();

        if (image != null)
            image.CrossFadeAlpha(0.0f, 0.2f, false);
    }
}
