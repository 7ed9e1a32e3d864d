// Stand-in for the full-screen ad component on "Main Camera" (an ad service, not rebuilt): it loads
// one ad when asked and shows it once.
using UnityEngine;

public class tamekranreklam : MonoBehaviour
{
    public bool loaded;

    public void RequestInterstitial()
    {
        loaded = true;
    }

    public void ShowInterstitial()
    {
        if (loaded) Debug.Log("ShowInterstitial");
        loaded = false;
    }
}
