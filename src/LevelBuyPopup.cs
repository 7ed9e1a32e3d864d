/*
 * Runs the purchase popup for a locked car or map. Open records the chosen item, fades in a
 * dimming background behind the popup and disables the Draggable slider. BuyButton spends coins
 * kept in PlayerPrefs under toplampara and sets the item's flag to 1. RunPopupDestroy then removes
 * the background and popup, calls arabakontrol and opens a follow-up popup through KodOpener.
 * Close instead plays the close animation, and CloseDestroy re-enables the slider.
 */
using UnityEngine;
using Stores;
using Chronos;
using UnityEngine.UI;
using System.Collections;
using MadLevelManager;


public class LevelBuyPopup : MonoBehaviour
{
    private GameObject m_background;
    /// <summary>
    /// Dark tint at 60% alpha, which AddBackground paints into a 1x1 texture stretched over the
    /// canvas.
    /// </summary>
    public Color backgroundColor = new Color(0.0392f, 0.0392f, 0.0392f, 0.6f);
    private MadDragStopDraggable slider;
    private KodOpener popup;
    private Kontrol kontroler;
    private Text cointext;
    /// <summary>
    /// Set by Open: 2 to 9 select araba2 to araba9, and 10 to 17 select harita2 to harita9; any
    /// other value matches no purchase branch.
    /// </summary>
    private int levelno;

    /// <summary>
    /// Start runs before this object's first frame, after MainPopupOpener has already called Open,
    /// so Open must not use these cached references; BuyButton, clicked later, can.
    /// </summary>
    private void Start()
    {
        
        popup = GameObject.Find("Kodlar").GetComponent<KodOpener>();
        kontroler = GameObject.Find("Kodlar").GetComponent<Kontrol>();
        cointext= GameObject.Find("InfoText").GetComponent<Text>();

    }

    /// <summary>
    /// Called by MainPopupOpener after the popup is parented to the Canvas, which AddBackground
    /// relies on for sibling ordering.
    /// </summary>
    public void Open(int gelen)
    {
        
        levelno = gelen;
        // Add background for fading effect
        AddBackground();

        // The slider stays disabled until CloseDestroy re-enables it, or, after BuyButton, until
        // the popup opened by KodOpener re-enables the Draggable slider three seconds later.
        slider = GameObject.Find("Draggable").GetComponent<MadDragStopDraggable>();
        slider.enabled = false;

    }


    public void BuyButton()
    {

        kontroler.anahtar = false;

        // Only the branch whose number equals levelno can match, and only while its flag is 0;
        // GetInt returns 0 for a missing key, so an unsaved item counts as not owned. Example:
        // toplampara 2500 with levelno 2 leaves 500 coins and araba2 set to 1, while levelno 3
        // fails the 4000 price and changes nothing.
        if (PlayerPrefs.GetInt("araba2") == 0 && levelno == 2)
        {
            // With too few coins nothing is saved, but the popup is still torn down and the
            // follow-up popup still opened at the end.
            if (PlayerPrefs.GetInt("toplampara") >= 2000)
            {
                PlayerPrefs.SetInt("toplampara", (PlayerPrefs.GetInt("toplampara") - 2000));
                PlayerPrefs.SetInt("araba2", 1);
                cointext.text = PlayerPrefs.GetInt("toplampara").ToString();
            }
           
        }

        // araba3 costs 4000 and araba4 costs 6000; the other cars cost 2000.
        if (PlayerPrefs.GetInt("araba3") == 0 && levelno == 3 )
        {
            if (PlayerPrefs.GetInt("toplampara") >= 4000)
            {
                PlayerPrefs.SetInt("toplampara", (PlayerPrefs.GetInt("toplampara") - 4000));
                PlayerPrefs.SetInt("araba3", 1);
                cointext.text = PlayerPrefs.GetInt("toplampara").ToString();
            }

        }

        if (PlayerPrefs.GetInt("araba4") == 0 && levelno == 4)
        {
            if (PlayerPrefs.GetInt("toplampara") >= 6000)
            {
                PlayerPrefs.SetInt("toplampara", (PlayerPrefs.GetInt("toplampara") - 6000));
                PlayerPrefs.SetInt("araba4", 1);
                cointext.text = PlayerPrefs.GetInt("toplampara").ToString();
            }

        }

        if (PlayerPrefs.GetInt("araba5") == 0 && levelno == 5)
        {
            if (PlayerPrefs.GetInt("toplampara") >= 2000)
            {
                PlayerPrefs.SetInt("toplampara", (PlayerPrefs.GetInt("toplampara") - 2000));
                PlayerPrefs.SetInt("araba5", 1);
                cointext.text = PlayerPrefs.GetInt("toplampara").ToString();
            }

        }

        if (PlayerPrefs.GetInt("araba6") == 0 && levelno == 6)
        {
            if (PlayerPrefs.GetInt("toplampara") >= 2000)
            {
                PlayerPrefs.SetInt("toplampara", (PlayerPrefs.GetInt("toplampara") - 2000));
                PlayerPrefs.SetInt("araba6", 1);
                cointext.text = PlayerPrefs.GetInt("toplampara").ToString();
            }

        }

        if (PlayerPrefs.GetInt("araba7") == 0 && levelno == 7)
        {
            if (PlayerPrefs.GetInt("toplampara") >= 2000)
            {
                PlayerPrefs.SetInt("toplampara", (PlayerPrefs.GetInt("toplampara") - 2000));
                PlayerPrefs.SetInt("araba7", 1);
                cointext.text = PlayerPrefs.GetInt("toplampara").ToString();
            }

        }

        if (PlayerPrefs.GetInt("araba8") == 0 && levelno == 8)
        {
            if (PlayerPrefs.GetInt("toplampara") >= 2000)
            {
                PlayerPrefs.SetInt("toplampara", (PlayerPrefs.GetInt("toplampara") - 2000));
                PlayerPrefs.SetInt("araba8", 1);
                cointext.text = PlayerPrefs.GetInt("toplampara").ToString();
            }

        }

        if (PlayerPrefs.GetInt("araba9") == 0 && levelno == 9)
        {
            if (PlayerPrefs.GetInt("toplampara") >= 2000)
            {
                PlayerPrefs.SetInt("toplampara", (PlayerPrefs.GetInt("toplampara") - 2000));
                PlayerPrefs.SetInt("araba9", 1);
                cointext.text = PlayerPrefs.GetInt("toplampara").ToString();
            }

        }


        // Maps follow the same pattern with levelno offset by 8: level 10 buys harita2 for 2000,
        // 11 harita3 for 4000, 12 harita4 for 6000.
        if (PlayerPrefs.GetInt("harita2") == 0 && levelno == 10)
        {
            if (PlayerPrefs.GetInt("toplampara") >= 2000)
            {
                PlayerPrefs.SetInt("toplampara", (PlayerPrefs.GetInt("toplampara") - 2000));
                PlayerPrefs.SetInt("harita2", 1);
                cointext.text = PlayerPrefs.GetInt("toplampara").ToString();
            }

        }

        if (PlayerPrefs.GetInt("harita3") == 0 && levelno == 11)
        {
            if (PlayerPrefs.GetInt("toplampara") >= 4000)
            {
                PlayerPrefs.SetInt("toplampara", (PlayerPrefs.GetInt("toplampara") - 4000));
                PlayerPrefs.SetInt("harita3", 1);
                cointext.text = PlayerPrefs.GetInt("toplampara").ToString();
            }

        }

        if (PlayerPrefs.GetInt("harita4") == 0 && levelno == 12)
        {
            if (PlayerPrefs.GetInt("toplampara") >= 6000)
            {
                PlayerPrefs.SetInt("toplampara", (PlayerPrefs.GetInt("toplampara") - 6000));
                PlayerPrefs.SetInt("harita4", 1);
                cointext.text = PlayerPrefs.GetInt("toplampara").ToString();
            }

        }

        // harita5 and harita6 cost 200; harita7 to harita9 cost 2000.
        if (PlayerPrefs.GetInt("harita5") == 0 && levelno == 13)
        {
            if (PlayerPrefs.GetInt("toplampara") >= 200)
            {
                PlayerPrefs.SetInt("toplampara", (PlayerPrefs.GetInt("toplampara") - 200));
                PlayerPrefs.SetInt("harita5", 1);
                cointext.text = PlayerPrefs.GetInt("toplampara").ToString();
            }

        }

        if (PlayerPrefs.GetInt("harita6") == 0 && levelno == 14)
        {
            if (PlayerPrefs.GetInt("toplampara") >= 200)
            {
                PlayerPrefs.SetInt("toplampara", (PlayerPrefs.GetInt("toplampara") - 200));
                PlayerPrefs.SetInt("harita6", 1);
                cointext.text = PlayerPrefs.GetInt("toplampara").ToString();
            }

        }

        if (PlayerPrefs.GetInt("harita7") == 0 && levelno == 15)
        {
            if (PlayerPrefs.GetInt("toplampara") >= 2000)
            {
                PlayerPrefs.SetInt("toplampara", (PlayerPrefs.GetInt("toplampara") - 2000));
                PlayerPrefs.SetInt("harita7", 1);
                cointext.text = PlayerPrefs.GetInt("toplampara").ToString();
            }

        }

        if (PlayerPrefs.GetInt("harita8") == 0 && levelno == 16)
        {
            if (PlayerPrefs.GetInt("toplampara") >= 2000)
            {
                PlayerPrefs.SetInt("toplampara", (PlayerPrefs.GetInt("toplampara") - 2000));
                PlayerPrefs.SetInt("harita8", 1);
                cointext.text = PlayerPrefs.GetInt("toplampara").ToString();
            }

        }

        if (PlayerPrefs.GetInt("harita9") == 0 && levelno == 17)
        {
            if (PlayerPrefs.GetInt("toplampara") >= 2000)
            {
                PlayerPrefs.SetInt("toplampara", (PlayerPrefs.GetInt("toplampara") - 2000));
                PlayerPrefs.SetInt("harita9", 1);
                cointext.text = PlayerPrefs.GetInt("toplampara").ToString();
            }

        }

        StartCoroutine(RunPopupDestroy());
    }

    public void Close()
    {    
        // Close popup
        Animator anim = GetComponent<Animator>();

        // The Close animation plays only when the Animator is in its Open state; otherwise the
        // popup is still destroyed after the delay.
        if (anim.GetCurrentAnimatorStateInfo(0).IsName("Open"))
        {
            anim.Play("Close");
        }

        if (Application.loadedLevelName == "Test")
        {

            // In the Test scene the Chronos Root clock is set back to a time scale of 1 when the
            // popup closes.
            Clock clock = Chronos.Timekeeper.instance.Clock("Root");
            clock.localTimeScale = 1f;

        }

        StartCoroutine(CloseDestroy());
    }

    /// <summary>
    /// Unlike CloseDestroy, this does not re-enable the slider, leaving that to the popup that
    /// KodOpener.OpenPopup opens.
    /// </summary>
    IEnumerator RunPopupDestroy()
    {
        yield return new WaitForSeconds(0.5f);
        // The texture and sprite were created at runtime by AddBackground, so they are destroyed
        // explicitly; the texture is reached through the sprite, so it must be destroyed first.
        Destroy(m_background.GetComponent<Image>().sprite.texture);
        Destroy(m_background.GetComponent<Image>().sprite);
        Destroy(m_background);
        // Destroy takes effect at the end of the frame, so the lines after it still run in this
        // coroutine step.
        Destroy(gameObject);
        kontroler.arabakontrol();
        popup.OpenPopup();
        kontroler.anahtar = false;
    }

    IEnumerator CloseDestroy()
    {
        // The 0.5 s wait gives the Close animation started in Close time to play before the
        // objects are destroyed.
        yield return new WaitForSeconds(0.5f);
        Destroy(m_background.GetComponent<Image>().sprite.texture);
        Destroy(m_background.GetComponent<Image>().sprite);
        Destroy(m_background);
        Destroy(gameObject);
        // Undoes the slider disabling done in Open.
        slider.enabled = true;
        kontroler.anahtar = false;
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
        // The Image stretches this 1x1 sprite to the RectTransform size set below.
        Sprite sprite = Sprite.Create(tex, rect, new Vector2(0.5f, 0.5f), 1f);

        // Apply texture and sprite to image component
        image.material.mainTexture = tex;
        image.sprite = sprite;

        // Cache for easy access 
        Color c = image.color;
        image.color = c;
        // The renderer alpha multiplies the 0.6 alpha of backgroundColor, so the tint fades from
        // invisible to 60% over 0.4 s.
        image.canvasRenderer.SetAlpha(0.0f); // Start from Alpha 0
        image.CrossFadeAlpha(1f, 0.4f, false); // Tween Alpha to 1

        // The background must be under other layered objects inside the canvas (foreground)
        GameObject parentCanvas = GameObject.Find("Canvas");
        m_background.transform.localScale = Vector3.one;
        // Copying the Canvas sizeDelta makes the background cover the canvas area.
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
