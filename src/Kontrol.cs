using UnityEngine;


/// <summary>
/// On "Kodlar": shows the lock of each vehicle and map that is not bought yet.
/// </summary>
public class Kontrol : MonoBehaviour
{
    public bool anahtar = false;
    // kilitler: araba2 to araba9, harita2 to harita9, in that order
    public GameObject[] arabakilitleri;
    public GameObject[] haritakilitleri;

    void Start()
    {
        arabakontrol();
    }

    public void arabakontrol()
    {
        // Unset keys read as 0: not bought, so the lock shows.
        for (int i = 0; i < arabakilitleri.Length; i++)
        {
            arabakilitleri[i].SetActive(PlayerPrefs.GetInt("araba" + (i + 2)) == 0);
        }
        for (int i = 0; i < haritakilitleri.Length; i++)
        {
            haritakilitleri[i].SetActive(PlayerPrefs.GetInt("harita" + (i + 2)) == 0);
        }
    }
}
